namespace Ident.PluginManagement.Resources.ErrorMessages {
    
    /// <summary>
    /// Access to the strongly typed message keys of the error messages.
    /// </summary>
    public class MessageKeys {
        public const string PluginModuleCatalog_AssemblyNameInfoDoesntMatch = "PluginModuleCatalog_AssemblyNameInfoDoesntMatch";

        public const string AssemblyHelper_LoadingPluginAssemblyFailed = "AssemblyHelper_LoadingPluginAssemblyFailed";

        public const string PluginManager_PluginNotFoundException = "PluginManager_PluginNotFoundException";
    }
}
