/*
 * Describes one plugin entry through five string attributes held in the base property bag. It
 * renders name, version and application mode as the text that PluginCollection uses as each
 * entry's key.
 */
using System.Configuration;

namespace Ident.PluginManagement.Configuration
{
    public class PluginElement : ConfigurationElement
    {
        [ConfigurationProperty("name", DefaultValue = "", IsRequired = false, IsKey = false)]
        public string Name
        {
            get
            {
                return (string) base["name"];
            }
            set
            {
                base["name"] = value;
            }
        }

        /// <summary>
        /// Because this attribute is required, a Plugin entry without assemblyFile fails when the
        /// configuration is loaded.
        /// </summary>
        [ConfigurationProperty("assemblyFile", DefaultValue = "", IsRequired = true, IsKey = false)]
        public string AssemblyFile
        {
            get
            {
                return (string) base["assemblyFile"];
            }
            set
            {
                base["assemblyFile"] = value;
            }
        }

        /// <summary>
        /// The version must be three dot-separated digit groups of one to two, one to three and one
        /// to three digits, so 1.20.300 passes while 1.2 or 100.0.0 fail; the default 0.8.0 fits
        /// the pattern.
        /// </summary>
        [ConfigurationProperty("version", DefaultValue = "0.8.0", IsRequired = true, IsKey = false)]
        [RegexStringValidator(@"^\d{1,2}\.\d{1,3}\.\d{1,3}$")]
        public string Version
        {
            get
            {
                return (string) base["version"];
            }
            set
            {
                base["version"] = value;
            }
        }

        [ConfigurationProperty("publicToken", DefaultValue = "", IsRequired = true, IsKey = false)]
        public string PublicToken
        {
            get
            {
                return (string) base["publicToken"];
            }
            set
            {
                base["publicToken"] = value;
            }
        }

        [ConfigurationProperty("applicationMode", DefaultValue = "Closed", IsRequired = true, IsKey = false)]
        public string ApplicationMode
        {
            get
            {
                return (string) base["applicationMode"];
            }
            set
            {
                base["applicationMode"] = value;
            }
        }

        /// <summary>
        /// Changing this format changes the collection key: name Foo, version 1.2.3 and mode Closed
        /// give "Foo:1.2.3:Closed", and an absent name gives ":1.2.3:Closed".
        /// </summary>
        public override string ToString ( )
        {
            return Name + ":" + Version + ":" + ApplicationMode;
        }
    }
}
