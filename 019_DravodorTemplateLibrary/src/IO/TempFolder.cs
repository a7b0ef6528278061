using System;
using System.IO;

namespace Dravodor.TemplateLibrary.IO
{
    /// <summary>
    /// Work folders under the user's temporary folder: %TEMP%\company\purpose\unique-name.
    /// </summary>
    public static class TempFolder
    {
        /// <summary>
        /// The company's own folder under the temporary folder, created if missing.
        /// </summary>
        public static string GetOrgTempFolder(string companyName)
        {
            string path = Path.Combine(Path.GetTempPath(), companyName);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Creates a new, empty folder that no other call gets, and returns its path.
        /// </summary>
        public static string CreateTempFolder(string companyName, string purposeName)
        {
            string path = Path.Combine(GetOrgTempFolder(companyName), Path.Combine(purposeName, Guid.NewGuid().ToString("N")));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Deletes the folder if it exists; with recursive, together with its contents.
        /// </summary>
        public static void RemoveTempFolder(string path, bool recursive)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, recursive);
        }
    }
}
