/*
 * Keeps the plugin modules that have been added, keyed by PluginKey, and resolves services from a
 * chosen plugin's own child container. The module registers it with a container-controlled
 * lifetime, so one instance is shared through that container. AddPlugin inserts or replaces by
 * key. Resolve first swaps the requested key for a key with the same name, mode, major and minor
 * version and an equal or higher maintenance number. The query members scan all plugins in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Qiagen.ApplicationFramework.Foundation.Exceptions;
using Qiagen.ApplicationFramework.Internationalization;
using Ident.ObjectModel.Plugin;
using Ident.PluginManagement.Resources.ErrorMessages;
using Ident.Infrastructure.Interfaces;

namespace Ident.PluginManagement.Services
{
    /// <summary>
    /// Management of plugins
    /// </summary>
    public class PluginManager : IPluginManager
    {
        /// <summary>
        /// Map between plugins and their keys
        /// </summary>
        private readonly Dictionary<PluginKey, IPluginModule> pluginDictionary;

        public PluginManager()
        {
            pluginDictionary = new Dictionary<PluginKey, IPluginModule>();
        }

        [TagAttribute("ServiceCall")]
        public void AddPlugin(IPluginModule plugin)
        {
            // A plugin whose key the dictionary treats as equal replaces the earlier one, so each
            // key maps to the most recently added module.
            if (pluginDictionary.ContainsKey(plugin.PluginKey))
            {
                pluginDictionary[plugin.PluginKey] = plugin;
            }
            else
            {
                pluginDictionary.Add(plugin.PluginKey, plugin);
            }
        }

        [TagAttribute("ServiceCall")]
        public T Resolve<T>(PluginKey pluginKey)
        {
            // nur die Versionsnummer durch die neueste ersetzen
            foreach (IPluginModule plugin in AllPlugins)
            {
                // If several plugins match, the one enumerated last supplies the key. A request
                // for 1.2.3 can become 1.2.5, but never 1.3.0 or 1.2.2.
                if (plugin.PluginKey.Name == pluginKey.Name && plugin.PluginKey.ApplicationMode == pluginKey.ApplicationMode &&
                     plugin.PluginKey.Version.MajorVersion == pluginKey.Version.MajorVersion && plugin.PluginKey.Version.MinorVersion == pluginKey.Version.MinorVersion &&
                     plugin.PluginKey.Version.MaintenanceVersion >= pluginKey.Version.MaintenanceVersion)
                {
                    pluginKey = plugin.PluginKey;
                }
            }

            // When nothing matched, the original key is looked up exactly and must be present.
            if (!pluginDictionary.ContainsKey(pluginKey))
            {
                throw new QiagenException(new QiagenMessage(MessageKeys.PluginManager_PluginNotFoundException));
            }

            // T is resolved from the plugin's child container, so registrations made for that
            // plugin take effect.
            return pluginDictionary[pluginKey].ChildContainer.Resolve<T>();
        }

        /// <summary>
        /// Gets all plugins.
        /// </summary>
        /// <value>All plugins.</value>
        [TagAttribute("ServiceCall")]
        public IEnumerable<IPluginModule> AllPlugins
        {
            get { return pluginDictionary.Values; }
        }

        /// <summary>
        /// Gets all plugin assemblies.
        /// </summary>
        /// <value>All plugin assemblies.</value>
        [TagAttribute("ServiceCall")]
        public IEnumerable<Assembly> GetAllPluginAssemblies()
        {
            if (pluginDictionary == null || pluginDictionary.Count == 0)
            {
                // An empty manager returns null rather than an empty sequence, so callers must
                // check for null.
                return null;
            }

            // This is a lazy projection over the live dictionary, so it reflects plugins added
            // later.
            return pluginDictionary.Select(pluginModule => pluginModule.Value.PluginAssembly);
        }

        /// <summary>
        /// Gets the current version of plugin.
        /// </summary>
        /// <param name="pluginKey">The plugin key.</param>
        /// <returns></returns>
        [TagAttribute("ServiceCall")]
        public PluginKey GetCurrentVersionOfPlugin(PluginKey pluginKey)
        {
            PluginKey existentPluginKey = null;
            foreach (IPluginModule plugin in AllPlugins)
            {
                // Version is ignored here; the last matching plugin in enumeration order supplies
                // the key, and null is returned if none matches.
                if (plugin.PluginKey.Name == pluginKey.Name && plugin.PluginKey.ApplicationMode == pluginKey.ApplicationMode)
                {
                    existentPluginKey = plugin.PluginKey;
                }
            }

            return existentPluginKey;
        }

        /// <summary>
        /// Determines whether requested plugin or a compatible version with a higher version is available.
        /// </summary>
        /// <param name="pluginKey">The plugin key.</param>
        /// <returns>
        ///   <c>true</c> if requested plugin or a compatible version with a higher version is installed; otherwise, <c>false</c>.
        /// </returns>
        [TagAttribute("ServiceCall")]
        public bool IsPluginOrCompatibleVersionInstalled(PluginKey pluginKey)
        {
            foreach (IPluginModule plugin in AllPlugins)
            {
                // Unlike Resolve, this also requires the Id to match, and it returns true at the
                // first match.
                if (plugin.PluginKey.Version.MajorVersion == pluginKey.Version.MajorVersion &&
                    plugin.PluginKey.Version.MinorVersion == pluginKey.Version.MinorVersion &&
                    plugin.PluginKey.Version.MaintenanceVersion >= pluginKey.Version.MaintenanceVersion &&
                    plugin.PluginKey.Id == pluginKey.Id &&
                    plugin.PluginKey.ApplicationMode == pluginKey.ApplicationMode &&
                    plugin.PluginKey.Name == pluginKey.Name)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
