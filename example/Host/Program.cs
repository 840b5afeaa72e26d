/*
 * Runs the plugin part of a composite application from the console. It fills the plugin module
 * catalog and prints its entries, then initializes the plugin management module and every module
 * marked WhenAvailable, and lists the plugins the manager then holds. Given a name and a version
 * on the command line, it also builds a PluginKey and prints whether a compatible plugin is
 * installed, the installed version and the sample service's greeting.
 */
using System;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.Plugin;
using Ident.PluginManagement;
using Ident.Sample.Resources;
using Microsoft.Practices.Composite.Modularity;
using Qiagen.ApplicationFramework.Foundation.Exceptions;
using Unity;

namespace Host
{
    /// <summary>
    /// Does the part of the composite-application host that loads this module: catalog, module start-up, plugin queries.
    /// Usage: Host.exe [Name Major.Minor.Maintenance [ApplicationMode]]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            IUnityContainer container = new UnityContainer();
            PluginModuleCatalog catalog = new PluginModuleCatalog();
            try
            {
                catalog.AddModulesToContainerCatalog();
            }
            catch (QiagenException ex)
            {
                // A catalog that fails to fill ends the run with exit code 1 before any module
                // starts.
                Console.WriteLine("Catalog failed: " + ex.Message);
                return 1;
            }

            foreach (ModuleInfo info in catalog.Items)
            {
                Console.WriteLine("Module {0}: type {1}, {2}, depends on [{3}], ref {4}", info.ModuleName, info.ModuleType,
                    info.InitializationMode, string.Join(", ", info.DependsOn), info.Ref);
            }

            // This has to come first, because SampleModule's Initialize resolves IPluginManager
            // from this same container.
            new PluginManagementModule(container).Initialize();
            // Modules start in catalog order. Type.GetType with true throws if the type name
            // cannot be loaded, and Unity passes this container to the module's constructor.
            foreach (ModuleInfo info in catalog.Items.Where(i => i.InitializationMode == InitializationMode.WhenAvailable))
            {
                ((IModule)container.Resolve(Type.GetType(info.ModuleType, true))).Initialize();
            }

            IPluginManager pluginManager = container.Resolve<IPluginManager>();
            foreach (IPluginModule plugin in pluginManager.AllPlugins)
            {
                Console.WriteLine("Plugin {0}: {1}", plugin.PluginKey, plugin.PluginAssembly.FullName);
            }

            if (args.Length < 2)
            {
                return 0;
            }

            // args[1] needs three integer parts: for example, 1.2.0 gives major 1, minor 2 and
            // maintenance 0. Any other form throws here and is not caught.
            string[] version = args[1].Split('.');
            PluginKey key = new PluginKey
            {
                Name = args[0],
                ApplicationMode = args.Length > 2 ? args[2] : "Closed",
                Version = new PluginVersion
                {
                    MajorVersion = int.Parse(version[0]), MinorVersion = int.Parse(version[1]), MaintenanceVersion = int.Parse(version[2])
                }
            };
            Console.WriteLine("Plugin or compatible version installed for {0}: {1}", key, pluginManager.IsPluginOrCompatibleVersionInstalled(key));
            Console.WriteLine("Current version: {0}", pluginManager.GetCurrentVersionOfPlugin(key));
            try
            {
                Console.WriteLine("Service: " + pluginManager.Resolve<ISampleService>(key).Greet("host"));
            }
            catch (QiagenException ex)
            {
                Console.WriteLine("Service: " + ex.Message);
            }

            return 0;
        }
    }
}
