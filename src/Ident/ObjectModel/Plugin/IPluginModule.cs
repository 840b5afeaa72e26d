using System.Reflection;
using Unity;

namespace Ident.ObjectModel.Plugin
{
    /// <summary>
    /// A plugin: its key, the container of its services and its assembly
    /// </summary>
    public interface IPluginModule
    {
        PluginKey PluginKey { get; }

        IUnityContainer ChildContainer { get; }

        Assembly PluginAssembly { get; }
    }
}
