/*
 * A three-part plugin version compared by value: two versions are equal when major, minor and
 * maintenance all match, and the hash is built from the same three fields so it agrees with
 * Equals. It defines no ordering, and ToString gives for example 1.2.0.
 */
namespace Ident.ObjectModel.Plugin
{
    /// <summary>
    /// Version of a plugin
    /// </summary>
    public class PluginVersion
    {
        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public int MaintenanceVersion { get; set; }

        public override bool Equals(object obj)
        {
            PluginVersion other = obj as PluginVersion;
            return other != null && MajorVersion == other.MajorVersion &&
                   MinorVersion == other.MinorVersion && MaintenanceVersion == other.MaintenanceVersion;
        }

        public override int GetHashCode()
        {
            return new { MajorVersion, MinorVersion, MaintenanceVersion }.GetHashCode();
        }

        public override string ToString()
        {
            return MajorVersion + "." + MinorVersion + "." + MaintenanceVersion;
        }
    }
}
