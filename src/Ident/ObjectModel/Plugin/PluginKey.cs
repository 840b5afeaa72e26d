/*
 * A plugin identity compared by value. Equals and GetHashCode use Id, Name, ApplicationMode and
 * Version, and Version is itself compared by value, so two separately built keys with the same
 * fields are equal and hash alike.
 */
namespace Ident.ObjectModel.Plugin
{
    /// <summary>
    /// Identifies a plugin by id, name, application mode and version
    /// </summary>
    public class PluginKey
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ApplicationMode { get; set; }

        public PluginVersion Version { get; set; }

        public override bool Equals(object obj)
        {
            PluginKey other = obj as PluginKey;
            return other != null && Id == other.Id && Name == other.Name &&
                   ApplicationMode == other.ApplicationMode && Equals(Version, other.Version);
        }

        public override int GetHashCode()
        {
            return new { Id, Name, ApplicationMode, Version }.GetHashCode();
        }

        public override string ToString()
        {
            // Id is left out, so keys that differ only in Id print the same, for example
            // Sample:1.2.0:Closed.
            return Name + ":" + Version + ":" + ApplicationMode;
        }
    }
}
