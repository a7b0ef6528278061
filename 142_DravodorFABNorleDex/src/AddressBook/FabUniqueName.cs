using System;
using System.IO;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    /// <summary>
    /// This static class is an algorithm implementation for creating a name of a FAB object.
    /// </summary>
    static class FabUniqueName
    {
        /// <summary>
        /// Create a name of a FAB object based on a file name of a FAB file.
        /// Method converts to capital letter a file name and a full name of folder of a FAB file and makes
        /// FAB object name with the format of "folder_hash_code\\file_name".
        /// </summary>
        /// <param name="filePath">
        /// The file name of a FAB file to construct a FAB object name of.
        /// </param>
        /// <returns>
        /// The name of a FAB object based on a file name of a FAB file.
        /// </returns>
        public static string GetFabUniqueName(string filePath)
        {
            // The upper-case folder is hashed so the same folder gives the same name whatever its
            // letter case.
            var folder = Path.GetDirectoryName(filePath).ToUpper();
            // Example: folder hash 1A2B and file book.fab give "1A2B\BOOK.FAB". string.GetHashCode
            // may differ between runtimes, so stored names depend on the runtime in use.
            return folder != null ? string.Format(@"{0:X}\{1}", folder.GetHashCode(), Path.GetFileName(filePath).ToUpper()) : string.Empty;
        }
    }
}
