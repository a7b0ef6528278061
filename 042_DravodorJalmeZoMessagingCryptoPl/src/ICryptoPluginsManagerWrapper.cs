using System.Collections.Generic;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    /// <summary>
    /// Reached through CryptoPluginsManagerWrapper.Instance, which is null when the add-on is not
    /// loaded. Load returns the number of plugins it loaded.
    /// </summary>
    public interface ICryptoPluginsManagerWrapper
    {
        /// <summary>
        /// Loads plugins by the given the Outlook profile name, name of HKEY_CURRENT_USER registry root key to search
        /// plugins info by
        /// </summary>
        /// <param name="pcszProfileName">Outlook profile name</param>
        /// <param name="outlookVersion">Outlook version</param>
        /// <returns>Returns number of loaded plugins</returns>
        int Load(string pcszProfileName, uint outlookVersion);

        /// <summary>
        /// Clears all loaded the plugins and libraries
        /// </summary>
        void Clear();

        /// <summary>
        /// The libraries found by Load. Clear empties this list together with their plugins.
        /// </summary>
        List<ICryptoPluginLibraryWrapper> Libraries
        {
            get;
        }

        /// <summary>
        /// Indicates that plugins found could sign messages
        /// </summary>
        bool IsSignPluginFound
        {
            get;
        }

        /// <summary>
        /// Indicates that plugins found could encrypt messages
        /// </summary>
        bool IsEncryptPluginFound
        {
            get;
        }

        /// <summary>
        /// Indicates that plugins are loaded
        /// </summary>
        bool Loaded
        {
            // Read this before relying on Libraries or the Is*PluginFound flags.
            get;
        }
    }
}
