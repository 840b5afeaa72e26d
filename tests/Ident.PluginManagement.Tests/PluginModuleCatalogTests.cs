/*
 * Integration tests of PluginModuleCatalog. Each case writes a configuration file with one Plugin
 * entry, fills a catalog in a new application domain that reads that file, and returns the entries
 * as strings along with the message of any QiagenException. A matching sample plugin must give one
 * entry, a disabled section none, and a wrong name, version, token or file must give its message
 * key.
 */
using System;
using System.IO;
using System.Linq;
using Ident.PluginManagement.Resources.ErrorMessages;
using Ident.Sample.Resources;
using Qiagen.ApplicationFramework.Foundation.Exceptions;
using Xunit;

namespace Ident.PluginManagement.Tests
{
    public class PluginModuleCatalogTests
    {
        /// <summary>
        /// Passed as the publicToken attribute. Any other token makes the catalog fail with
        /// AssemblyNameInfoDoesntMatch.
        /// </summary>
        private const string SampleToken = "c218ffbf6dc6a6e0";

        /// <summary>
        /// The placeholders are {0} the enabled flag, {1} the name, {2} the full assembly path, {3}
        /// the version and {4} the public token, while applicationMode stays Closed. Doubled quotes
        /// are single quotes in this verbatim string.
        /// </summary>
        private const string ConfigTemplate = @"<configuration>
  <configSections>
    <sectionGroup name=""ApplicationFramework"">
      <section name=""Plugins"" type=""Ident.PluginManagement.Configuration.PluginConfigurationSection, Ident.PluginManagement"" />
    </sectionGroup>
  </configSections>
  <ApplicationFramework>
    <Plugins enabled=""{0}"">
      <Plugins>
        <Plugin name=""{1}"" assemblyFile=""{2}"" version=""{3}"" publicToken=""{4}"" applicationMode=""Closed"" />
      </Plugins>
    </Plugins>
  </ApplicationFramework>
</configuration>";

        /// <summary>
        /// Fills a catalog in the application domain that it is created in.
        /// </summary>
        public class CatalogRunner : MarshalByRefObject
        {
            /// <summary>
            /// Returns the catalog's entries as "name|type|initialization mode|depends on", and the message of the exception it threw.
            /// </summary>
            public string[] AddModules(out string error)
            {
                // This runs inside the created domain. The caller holds only a proxy, so just the
                // strings and the error come back.
                PluginModuleCatalog catalog = new PluginModuleCatalog();
                error = null;
                try
                {
                    catalog.AddModulesToContainerCatalog();
                }
                catch (QiagenException ex)
                {
                    error = ex.Message;
                }

                // Entries are returned even after a caught exception, which lets the failure cases
                // assert that none were added.
                return catalog.Items.Select(entry => string.Join("|", entry.ModuleName, entry.ModuleType, entry.InitializationMode,
                    string.Join(",", entry.DependsOn))).ToArray();
            }
        }

        /// <summary>
        /// Writes the plugin configuration of one plugin and fills a catalog from it, in an application domain
        /// that reads that file as a host reads its own (Mono's ConfigurationManager.RefreshSection reads no file again).
        /// </summary>
        private static string[] CatalogFor(string enabled, string name, string assemblyFile, string version, string publicToken, out string error)
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string configFile = Path.GetTempFileName();
            File.WriteAllText(configFile,
                string.Format(ConfigTemplate, enabled, name, Path.Combine(baseDirectory, assemblyFile), version, publicToken));
            // The new domain keeps the test's base directory, so it can load this assembly and the
            // plugin assembly, and it reads the temp file as its configuration.
            AppDomain domain = AppDomain.CreateDomain("Catalog", null,
                new AppDomainSetup { ApplicationBase = baseDirectory, ConfigurationFile = configFile });
            try
            {
                CatalogRunner runner = (CatalogRunner)domain.CreateInstanceAndUnwrap(
                    typeof(CatalogRunner).Assembly.FullName, typeof(CatalogRunner).FullName);
                return runner.AddModules(out error);
            }
            finally
            {
                // The domain is unloaded and the temp file deleted even when the runner throws.
                AppDomain.Unload(domain);
                File.Delete(configFile);
            }
        }

        [Fact]
        public void SamplePlugin_AddsEntryOfItsModuleClass()
        {
            string error;
            string[] entries = CatalogFor("true", "Sample", "Ident.Sample.Resources.dll", "1.2.0", SampleToken, out error);

            Assert.Null(error);
            // The module name and the dependency match SampleModule's Module and ModuleDependency
            // attributes, and the type is its assembly-qualified name.
            string expected = "SamplePluginModule|" + typeof(SampleModule).AssemblyQualifiedName + "|WhenAvailable|PluginManagementModule";
            Assert.Equal(new[] { expected }, entries);
        }

        [Fact]
        public void DisabledSection_AddsNoEntry()
        {
            string error;
            // With the section disabled, no entry is added and no error is raised, although this
            // plugin entry passes when the section is enabled.
            Assert.Empty(CatalogFor("false", "Sample", "Ident.Sample.Resources.dll", "1.2.0", SampleToken, out error));
            Assert.Null(error);
        }

        /// <summary>
        /// A name, version or token that differs from what passes in the sample case, such as 1.3.0
        /// instead of 1.2.0, gives AssemblyNameInfoDoesntMatch. A file that does not exist gives
        /// LoadingPluginAssemblyFailed.
        /// </summary>
        [Theory]
        [InlineData("Other", "Ident.Sample.Resources.dll", "1.2.0", SampleToken, MessageKeys.PluginModuleCatalog_AssemblyNameInfoDoesntMatch)]
        [InlineData("Sample", "Ident.Sample.Resources.dll", "1.3.0", SampleToken, MessageKeys.PluginModuleCatalog_AssemblyNameInfoDoesntMatch)]
        [InlineData("Sample", "Ident.Sample.Resources.dll", "1.2.0", "0000000000000000", MessageKeys.PluginModuleCatalog_AssemblyNameInfoDoesntMatch)]
        [InlineData("Sample", "Missing.dll", "1.2.0", SampleToken, MessageKeys.AssemblyHelper_LoadingPluginAssemblyFailed)]
        public void PluginThatFailsItsCheck_Throws(string name, string assemblyFile, string version, string publicToken, string messageKey)
        {
            string error;
            Assert.Empty(CatalogFor("true", name, assemblyFile, version, publicToken, out error));
            Assert.Equal(messageKey, error);
        }
    }
}
