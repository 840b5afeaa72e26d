/*
 * Builds the module catalog from the plugin assemblies listed in the
 * "ApplicationFramework/Plugins" configuration section. AddModulesToContainerCatalog is the entry
 * point: it reads the section and stops if plugins are off or none are listed. It then builds a
 * list of assembly names from the configured files, checking each file's identity against its
 * configuration entry. After that it loads each assembly and adds one ModuleInfo to Items for
 * every exported concrete IModule type. The name list must exist before LoadAssemblies runs, and
 * any failure reaches the caller as a QiagenException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Modularity;
using Qiagen.ApplicationFramework.Foundation.Exceptions;
using Qiagen.ApplicationFramework.Internationalization;
using Ident.PluginManagement.Configuration;
using Ident.PluginManagement.Resources.ErrorMessages;
using System.Reflection;

namespace Ident.PluginManagement
{
    /// <summary>
    /// This class manages the PluginCatalog, which containers all requires informations to instanciate and invoke the IModule classes
    /// </summary>
    public class PluginModuleCatalog : ModuleCatalog
    {
        /// <summary>
        /// A list of assemblies that will be loaded as plugin modules
        /// </summary>
        private List<AssemblyName> _assemblyNames;

        /// <summary>
        /// The plugin configuration section
        /// </summary>
        private PluginConfigurationSection _pluginConfigurationSection;

        /// <summary>
        /// Adds the module classes to the module catalog of plugin
        /// </summary>
        public void AddModulesToContainerCatalog()
        {
            // The "as" cast gives null when the section is missing or has another type, and
            // CanLoadPlugins treats null as disabled.
            _pluginConfigurationSection = ConfigurationManager.GetSection("ApplicationFramework/Plugins") as PluginConfigurationSection;
            if (!CanLoadPlugins())
            {
                // Returning here leaves Items untouched, so a missing, disabled or empty plugin
                // section adds no modules and raises no error.
                return;
            }
            GenerateAssemblyNameList();
            LoadAssemblies();
        }
        private bool CanLoadPlugins()
        {
            return _pluginConfigurationSection != null &&
                   _pluginConfigurationSection.Enabled &&
                   _pluginConfigurationSection.Plugins != null &&
                   _pluginConfigurationSection.Plugins.Count > 0;
        }

        private void GenerateAssemblyNameList()
        {
            // The list is built only once per instance; later calls reuse it even though the
            // configuration section is read again.
            if (_assemblyNames != null)
                return;
            _assemblyNames = new List<AssemblyName>();
            try
            {
                foreach (PluginElement pluginElement in _pluginConfigurationSection.Plugins)
                {
                    // GetAssemblyName reads identity metadata from the file without loading it,
                    // and throws for a missing file or a file that is not an assembly; the general
                    // catch below wraps that.
                    AssemblyName assemblyName = AssemblyName.GetAssemblyName(pluginElement.AssemblyFile);
                    if (!CompareAssemblyNameToPluginElementConfig(assemblyName, pluginElement))
                    {
                        throw new QiagenException(new QiagenMessage(MessageKeys.PluginModuleCatalog_AssemblyNameInfoDoesntMatch));
                    }

                    _assemblyNames.Add(assemblyName);
                }
                
            }
            catch (QiagenException qiaEx)
            {
                // QiagenException is caught first so a mismatch keeps its own message instead of
                // being wrapped as a generic loading failure.
                throw qiaEx;
            }
            catch (Exception ex)
            {
                throw new QiagenException(new QiagenMessage(MessageKeys.AssemblyHelper_LoadingPluginAssemblyFailed), ex);
            }
        }

        /// <summary>
        /// The assembly name must equal "Ident." + Name + ".Resources"; config Name "Foo" needs
        /// assembly "Ident.Foo.Resources". Only major and minor are compared, so config "2.1"
        /// accepts assembly version 2.1.7.0. A malformed version string throws, and the caller
        /// reports it as a loading failure.
        /// </summary>
        private bool CompareAssemblyNameToPluginElementConfig(AssemblyName assemblyName, PluginElement pluginElement)
        {
            // compare name without filename ext
            if (assemblyName.Name != ("Ident." + pluginElement.Name + ".Resources"))
                return false;

            // compare version
            Version confVersion = new Version(pluginElement.Version);
            if (assemblyName.Version.Major != confVersion.Major || assemblyName.Version.Minor != confVersion.Minor)
                return false;

            // compare public token
            string publicToken = TransformPublicKeyTokenToString(assemblyName.GetPublicKeyToken());
            // This is an ordinal, case-sensitive comparison, so the configured token must be
            // written in lowercase hex to match.
            if (pluginElement.PublicToken != publicToken)
                return false;

            return true;
        }

        /// <summary>
        /// Each byte becomes two lowercase hex digits, so the bytes 0x0A and 0xFF give "0aff". A
        /// null token gives null.
        /// </summary>
        private static string TransformPublicKeyTokenToString(byte[] publicKey)
        {
            if (publicKey == null)
            {
                return null;
            }

            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < publicKey.Length; i++)
            {
                stringBuilder.AppendFormat("{0:x2}", publicKey[i]);
            }
            return stringBuilder.ToString();
        }

        private void LoadAssemblies()
        {
            try
            {
                foreach (AssemblyName assemblyName in _assemblyNames)
                {
                    // The assembly is loaded by the full display name read from the file, so the
                    // runtime resolves it by identity rather than by the configured path.
                    Assembly assembly = Assembly.Load(assemblyName.FullName);
                    AddModuleClassesToCatalog(assembly);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one raised while building module infos, becomes a single
                // loading failure. Later assemblies are then skipped, but modules already added to
                // Items stay there.
                throw new QiagenException(new QiagenMessage(MessageKeys.AssemblyHelper_LoadingPluginAssemblyFailed), ex);
            }
        }

        private void AddModuleClassesToCatalog(Assembly assembly)
        {
            Type imoduleType = typeof(IModule);

            // This lazy query runs when AddRange enumerates it. It keeps public types assignable
            // to IModule that are neither the interface itself nor abstract.
            IEnumerable<ModuleInfo> moduleInfosToAdd =
                assembly.GetExportedTypes()
                        .Where(imoduleType.IsAssignableFrom)
                        .Where(t => t != imoduleType)
                        .Where(t => !t.IsAbstract)
                        .Select(type => CreateModuleInfo(type));

            Items.AddRange(moduleInfosToAdd);
        }

        private static ModuleInfo CreateModuleInfo(Type type)
        {
            string moduleName = type.Name;
            List<string> dependsOn = new List<string>();
            bool onDemand = false;
            // Attribute data is read from metadata and matched by full type name, so no attribute
            // instance is created. Without the attribute, the type name and WhenAvailable are the
            // defaults.
            var moduleAttribute = CustomAttributeData.GetCustomAttributes(type).FirstOrDefault(
                cad => cad.Constructor.DeclaringType.FullName == typeof(ModuleAttribute).FullName);

            if (moduleAttribute != null)
            {
                foreach (CustomAttributeNamedArgument argument in moduleAttribute.NamedArguments)
                {
                    switch (argument.MemberInfo.Name)
                    {
                        case "ModuleName":
                            moduleName = (string)argument.TypedValue.Value;
                            break;
                        // OnDemand and StartupLoaded set the same flag, so whichever named
                        // argument comes later wins; StartupLoaded=false means on demand.
                        case "OnDemand":
                            onDemand = (bool)argument.TypedValue.Value;
                            break;
                        case "StartupLoaded":
                            onDemand = !((bool)argument.TypedValue.Value);
                            break;
                    }
                }
            }

            foreach (CustomAttributeData cad in CustomAttributeData.GetCustomAttributes(type).Where(
                cad => cad.Constructor.DeclaringType.FullName == typeof(ModuleDependencyAttribute).FullName))
            {
                // Each ModuleDependency attribute adds its first constructor argument as the name
                // of a required module.
                dependsOn.Add((string)cad.ConstructorArguments[0].Value);
            }

            // The module is identified by its assembly-qualified type name, and Ref points to the
            // assembly's code base.
            ModuleInfo moduleInfo = new ModuleInfo(moduleName, type.AssemblyQualifiedName)
            {
                InitializationMode = onDemand ? InitializationMode.OnDemand : InitializationMode.WhenAvailable,
                Ref = type.Assembly.CodeBase,
            };

            moduleInfo.DependsOn.AddRange(dependsOn);
            return moduleInfo;
        }
    }
}
