// Stand-in for the composite application library: the module contract, the module attributes,
// the module catalog with its entries, and the AddRange extension that the plugin catalog calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Practices.Composite
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}

namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }

        public bool OnDemand { get; set; }

        public bool StartupLoaded { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; private set; }
    }

    public class ModuleInfo
    {
        public ModuleInfo(string name, string type)
        {
            ModuleName = name;
            ModuleType = type;
            DependsOn = new Collection<string>();
        }

        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public InitializationMode InitializationMode { get; set; }

        public string Ref { get; set; }

        public Collection<string> DependsOn { get; private set; }
    }

    /// <summary>
    /// This catalog is only a list with no Validate or Initialize, so nothing checks duplicate
    /// module names or missing dependencies, which the library's ModuleCatalog does when it is
    /// validated.
    /// </summary>
    public class ModuleCatalog
    {
        private readonly Collection<ModuleInfo> items = new Collection<ModuleInfo>();

        public Collection<ModuleInfo> Items
        {
            get { return items; }
        }
    }
}
