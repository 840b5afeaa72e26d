namespace Ident.PluginManagement.Utility
{
    /// <summary>
    /// Contains information about the plugin assembly
    /// </summary>
    public class PluginAssembly
    {
        /// <summary>
        /// A plain holder for a file path and a token string, with no validation.
        /// </summary>
        private string fieldAssemblyFile;

        /// <summary>
        /// Gets or sets the assembly file.
        /// </summary>
        /// <value>The assembly file.</value>
        public string AssemblyFile
        {
            get { return fieldAssemblyFile; }
            set
            {
                // Skipping an identical assignment raises nothing, so this setter behaves like a
                // plain assignment.
                if (fieldAssemblyFile != value)
                {
                    fieldAssemblyFile = value;
                }
            }
        }

        private string fieldPublicToken;

        /// <summary>
        /// Gets or sets the public token.
        /// </summary>
        /// <value>The public token.</value>
        public string PublicToken
        {
            get { return fieldPublicToken; }
            set
            {
                if (fieldPublicToken != value)
                {
                    fieldPublicToken = value;
                }
            }
        }
    }
}
