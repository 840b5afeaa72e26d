/*
 * The plugin registry contract: modules add themselves, and callers list plugins and assemblies,
 * look up the installed version or resolve a plugin's service by PluginKey.
 */
using System.Collections.Generic;
using System.Reflection;
using Ident.ObjectModel.Plugin;

namespace Ident.Infrastructure.Interfaces
{
    /// <summary>
    /// Management of plugins
    /// </summary>
    public interface IPluginManager
    {
        void AddPlugin(IPluginModule plugin);

        T Resolve<T>(PluginKey pluginKey);

        IEnumerable<IPluginModule> AllPlugins { get; }

        IEnumerable<Assembly> GetAllPluginAssemblies();

        PluginKey GetCurrentVersionOfPlugin(PluginKey pluginKey);

        bool IsPluginOrCompatibleVersionInstalled(PluginKey pluginKey);
    }
}
