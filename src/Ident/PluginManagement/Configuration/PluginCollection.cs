/*
 * Holds the repeated Plugin entries of a configuration section. It creates a PluginElement for
 * each entry that is read, and keys each entry by that element's text form.
 */
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace Ident.PluginManagement.Configuration
{
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface",
        Justification = "JS: Implementation of a generic interface is not required here.")]
    [ConfigurationCollection(typeof (PluginElement), AddItemName = "Plugin")]
    public class PluginCollection : ConfigurationElementCollection
    {

        protected override ConfigurationElement CreateNewElement ( )
        {
            return new PluginElement();
        }

        /// <summary>
        /// The key is PluginElement.ToString, so entries with equal name, version and
        /// applicationMode share one key, for example "Foo:1.2.3:Closed".
        /// </summary>
        protected override object GetElementKey ( ConfigurationElement element )
        {
            return element.ToString();
        }

        /// <summary>
        /// Returns entries by position in configuration order; the cast relies on CreateNewElement
        /// producing PluginElement instances.
        /// </summary>
        public PluginElement this[int index]
        {
            get
            {
                return (PluginElement) BaseGet(index);
            }
        }
    }
}
