using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    /// <summary>
    /// One plugin library. LoadPlugins must run before ReloadPlugins, which works only on a library
    /// already loaded. ShowSettingsEx takes extra values keyed by ShowSettingsParamNames, so each
    /// name can be given at most once.
    /// </summary>
    public interface ICryptoPluginLibraryWrapper
    {
        /// <summary>
        /// Loads plugins function by the given library name and profile name
        /// </summary>
        /// <param name="libraryDLLName">Library (DLL) name (without full path)</param>
        /// <param name="profileName">Outlook profile name</param>
        /// <param name="outlookVersion">Outlook version</param>
        /// <returns>Number of loaded plugins</returns>
        int LoadPlugins(string libraryDLLName, string profileName, uint outlookVersion);

        /// <summary>
        /// Reloads plugins for already loaded plugins library
        /// </summary>
        void ReloadPlugins();

        /// <summary>
        /// List of loaded plugins
        /// </summary>
        List<ICryptoPluginWrapper> Plugins
        {
            // Filled by LoadPlugins; empty or unset until then. LoadPlugins returns the count of
            // entries here.
            get;
        }

        /// <summary>
        /// Indicates that plugins found in this library could sign messages
        /// </summary>
        bool IsSignPluginFound
        {
            // Covers only this library. The manager's property of the same name covers all
            // libraries.
            get;
        }

        /// <summary>
        /// Indicates that plugins found in this library could encrypt messages
        /// </summary>
        bool IsEncryptPluginFound
        {
            get;
        }

        /// <summary>
        /// Returns name of the library
        /// </summary>
        string LibraryDLLName
        {
            // The name given to LoadPlugins, without a directory.
            get;
        }

        /// <summary>
        /// Demonstrate plugins' settings dialog form
        /// </summary>
        /// <param name="hWnd">Setting dialog form owner form handler</param>
        /// <param name="flags">Setting dialog flags - use SHOW_SETTINGS_FLAGS_ enumeration to combine requared settings dialog flags values</param>
        /// <param name="profileName">Current Outlook profile name</param>
        void ShowSettings(IntPtr hWnd, uint flags, string profileName);

        /// <summary>
        /// Demonstrate plugins' settings dialog form with custom parameters
        /// </summary>
        /// <param name="hWnd">Setting dialog form owner form handler</param>
        /// <param name="flags">Setting dialog flags - use SHOW_SETTINGS_FLAGS_ enumeration to combine requared settings dialog flags values</param>
        /// <param name="profileName">Current Outlook profile name</param>
        /// <param name="exParams">Extra params by key</param>
        void ShowSettingsEx(IntPtr hWnd, uint flags, string profileName, Dictionary<ShowSettingsParamNames, string> exParams);
    }
}
