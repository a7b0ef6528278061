namespace Dravodor.FAB.NorleDex
{
    /// <summary>
    /// This interface aggregates folders settings for global address book feature.
    /// </summary>
    interface IFolders
    {
        /// <summary>
        /// Expected to run before the folder paths below are read.
        /// </summary>
        void InitializeFabsFoldersPaths();
        /// <summary>
        /// Get pathes of all address books folders.
        /// Each folder contain FAB file.
        /// </summary>
        string[] GetAddressBooksFoldersPathes();
        /// <summary>
        /// Get path to the folder that contains all files 'Global Address List'.
        /// </summary>
        string ServerAddressBookFolderPath { get; }
        /// <summary>
        /// Get path to the FAB file of server users address book.
        /// </summary>
        string ServerFABFilePath { get; }
    }
}
