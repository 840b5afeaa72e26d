/*
 * Checks that initializing PluginManagementModule registers IPluginManager as a PluginManager, and
 * that two resolves from one container return the same object, so every module adds itself to the
 * same registry.
 */
using Ident.Infrastructure.Interfaces;
using Ident.PluginManagement;
using Ident.PluginManagement.Services;
using Unity;
using Xunit;

namespace Ident.PluginManagement.Tests
{
    public class PluginManagementModuleTests
    {
        [Fact]
        public void Initialize_RegistersOnePluginManager()
        {
            IUnityContainer container = new UnityContainer();

            new PluginManagementModule(container).Initialize();

            IPluginManager pluginManager = container.Resolve<IPluginManager>();
            Assert.IsType<PluginManager>(pluginManager);
            Assert.Same(pluginManager, container.Resolve<IPluginManager>());
        }
    }
}
