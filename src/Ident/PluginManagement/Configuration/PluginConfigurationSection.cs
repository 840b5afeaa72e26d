/*
 * Maps a configuration section onto typed properties for its Plugins collection and its enabled
 * flag, both read from the base property bag.
 */
using System.Configuration;

namespace Ident.PluginManagement.Configuration
{
    public class PluginConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// Configuration section for defining plugins.
        /// </summary>
        [ConfigurationProperty("Plugins")]
        public PluginCollection Plugins
        {
            get
            {
                return (PluginCollection) base["Plugins"];
            }
        }

        /// <summary>
        /// When the enabled attribute is absent, the default string "false" is converted, so
        /// Enabled returns false.
        /// </summary>
        [ConfigurationProperty("enabled", DefaultValue = "false", IsRequired = false)]
        public bool Enabled
        {
            get { return (bool) base["enabled"]; }
        }
    }
}
