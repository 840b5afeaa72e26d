/*
 * Tests PluginManager without a host container. Each KeyPlugin offers its own key as its service,
 * so resolving PluginKey shows which installed plugin was chosen. Key varies only minor,
 * maintenance, mode and id, keeping the name Sample and major 1.
 */
using System.Linq;
using System.Reflection;
using Ident.ObjectModel.Plugin;
using Ident.PluginManagement.Resources.ErrorMessages;
using Ident.PluginManagement.Services;
using Qiagen.ApplicationFramework.Foundation.Exceptions;
using Unity;
using Xunit;

namespace Ident.PluginManagement.Tests
{
    public class PluginManagerTests
    {
        /// <summary>
        /// A plugin whose child container offers its own key as its service.
        /// </summary>
        private class KeyPlugin : IPluginModule
        {
            public KeyPlugin(PluginKey pluginKey)
            {
                PluginKey = pluginKey;
                ChildContainer = new UnityContainer();
                // Registering the key as an instance makes Resolve<PluginKey> return exactly this
                // plugin's key.
                ChildContainer.RegisterInstance(pluginKey);
            }

            public PluginKey PluginKey { get; private set; }

            public IUnityContainer ChildContainer { get; private set; }

            public Assembly PluginAssembly
            {
                get { return typeof(KeyPlugin).Assembly; }
            }
        }

        private static PluginKey Key(int minor, int maintenance, string applicationMode = "Closed", string id = "A")
        {
            return new PluginKey
            {
                Id = id,
                Name = "Sample",
                ApplicationMode = applicationMode,
                Version = new PluginVersion { MajorVersion = 1, MinorVersion = minor, MaintenanceVersion = maintenance }
            };
        }

        private static PluginManager ManagerWith(params PluginKey[] keys)
        {
            PluginManager pluginManager = new PluginManager();
            foreach (PluginKey key in keys)
            {
                pluginManager.AddPlugin(new KeyPlugin(key));
            }

            return pluginManager;
        }

        [Fact]
        public void Resolve_TakesServiceOfNewestCompatiblePlugin()
        {
            // Installed are 1.2.5, 1.2.3 and 1.3.9. A request for 1.2.0 or 1.2.5 must get 1.2.5,
            // the newest 1.2 plugin, and 1.3.9 never qualifies because its minor differs.
            PluginManager pluginManager = ManagerWith(Key(2, 5), Key(2, 3), Key(3, 9));

            Assert.Equal(Key(2, 5), pluginManager.Resolve<PluginKey>(Key(2, 0)));
            Assert.Equal(Key(2, 5), pluginManager.Resolve<PluginKey>(Key(2, 5)));
            // 1.2.6 asks for a higher maintenance than any installed plugin, 1.4.0 for a minor
            // with nothing installed, and mode Open matches none, so each throws with the
            // PluginNotFound message key.
            foreach (PluginKey missing in new[] { Key(2, 6), Key(4, 0), Key(2, 0, "Open") })
            {
                QiagenException ex = Assert.Throws<QiagenException>(() => pluginManager.Resolve<PluginKey>(missing));
                Assert.Equal(MessageKeys.PluginManager_PluginNotFoundException, ex.Message);
            }
        }

        [Fact]
        public void IsPluginOrCompatibleVersionInstalled_NeedsSameIdModeMajorMinorAndNoHigherMaintenance()
        {
            PluginManager pluginManager = ManagerWith(Key(2, 3));

            Assert.True(pluginManager.IsPluginOrCompatibleVersionInstalled(Key(2, 3)));
            // A lower requested maintenance still counts as installed, while a higher maintenance
            // or a different minor, mode or id does not.
            Assert.True(pluginManager.IsPluginOrCompatibleVersionInstalled(Key(2, 1)));
            Assert.False(pluginManager.IsPluginOrCompatibleVersionInstalled(Key(2, 4)));
            Assert.False(pluginManager.IsPluginOrCompatibleVersionInstalled(Key(1, 3)));
            Assert.False(pluginManager.IsPluginOrCompatibleVersionInstalled(Key(2, 3, "Open")));
            Assert.False(pluginManager.IsPluginOrCompatibleVersionInstalled(Key(2, 3, id: "B")));
        }

        [Fact]
        public void GetCurrentVersionOfPlugin_FindsInstalledKeyByNameAndMode()
        {
            PluginManager pluginManager = ManagerWith(Key(2, 3));

            // Here the requested version does not matter: asking with 1.5.0 returns the installed
            // 1.2.3 key, while a different mode gives null.
            Assert.Equal(Key(2, 3), pluginManager.GetCurrentVersionOfPlugin(Key(5, 0)));
            Assert.Null(pluginManager.GetCurrentVersionOfPlugin(Key(2, 3, "Open")));
        }

        [Fact]
        public void AddPlugin_ReplacesPluginWithEqualKey_AndAssembliesAreListed()
        {
            PluginManager pluginManager = new PluginManager();
            // With no plugin added, GetAllPluginAssemblies returns null rather than an empty
            // sequence.
            Assert.Null(pluginManager.GetAllPluginAssemblies());

            pluginManager.AddPlugin(new KeyPlugin(Key(2, 3)));
            KeyPlugin replacement = new KeyPlugin(Key(2, 3));
            // This key equals the first plugin's key, so the replacement takes its place instead
            // of becoming a second entry.
            pluginManager.AddPlugin(replacement);

            Assert.Same(replacement, Assert.Single(pluginManager.AllPlugins));
            Assert.Equal(new[] { typeof(KeyPlugin).Assembly }, pluginManager.GetAllPluginAssemblies().ToArray());
        }
    }
}
