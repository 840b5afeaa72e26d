using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Ident.Infrastructure.BaseClasses;
using Ident.Infrastructure.Interfaces;
using Ident.PluginManagement.Services;

namespace Ident.PluginManagement
{
    /// <summary>
    /// Export all public ModuleBase classes of Assemblies that are copied to the Plugin Directory
    /// </summary>
    [Module(ModuleName = "PluginManagementModule")]
    public class PluginManagementModule : ModuleBase, IModule
    {
        public PluginManagementModule(IUnityContainer container)
            : base(container)
        {

        }

        /// <summary>
        /// Registers the plugin manager service.
        /// </summary>
        public void Initialize()
        {
            // One shared PluginManager instance serves every resolve, so plugins registered
            // through AddPlugin are visible to all consumers of IPluginManager.
            RegisterLoggableClass<IPluginManager, PluginManager>(new ContainerControlledLifetimeManager());
        }
    }
}
