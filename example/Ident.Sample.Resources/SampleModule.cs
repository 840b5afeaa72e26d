/*
 * A sample plugin module. Its constructor builds the PluginKey Sample in mode Closed from the
 * version of its own assembly. Initialize creates a child container that maps ISampleService to
 * SampleService and adds the module to the IPluginManager already in the host container, so the
 * manager can hand out that service for a compatible key.
 */
using System;
using System.Reflection;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.Plugin;
using Microsoft.Practices.Composite.Modularity;
using Unity;

namespace Ident.Sample.Resources
{
    /// <summary>
    /// Sample plugin: registers its service in its own child container and adds itself to the plugin manager
    /// </summary>
    [Module(ModuleName = "SamplePluginModule")]
    [ModuleDependency("PluginManagementModule")]
    public class SampleModule : IModule, IPluginModule
    {
        private readonly IUnityContainer container;

        public SampleModule(IUnityContainer container)
        {
            this.container = container;
            // The assembly's Build number becomes the maintenance version and Revision is dropped,
            // so assembly version 1.2.0.x gives the key Sample:1.2.0:Closed.
            Version version = PluginAssembly.GetName().Version;
            PluginKey = new PluginKey
            {
                Name = "Sample",
                ApplicationMode = "Closed",
                Version = new PluginVersion { MajorVersion = version.Major, MinorVersion = version.Minor, MaintenanceVersion = version.Build }
            };
        }

        public PluginKey PluginKey { get; private set; }

        public IUnityContainer ChildContainer { get; private set; }

        public Assembly PluginAssembly
        {
            get { return GetType().Assembly; }
        }

        public void Initialize()
        {
            ChildContainer = container.CreateChildContainer();
            ChildContainer.RegisterType<ISampleService, SampleService>();
            container.Resolve<IPluginManager>().AddPlugin(this);
        }
    }
}
