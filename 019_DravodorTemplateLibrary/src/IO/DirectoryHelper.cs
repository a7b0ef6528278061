using System.IO;

namespace Dravodor.TemplateLibrary.IO
{
    public static class DirectoryHelper
    {
        public static void CopyDirectory(string sourcePath, string destinationPath)
        {
            CopyDirectory(sourcePath, destinationPath, false);
        }

        /// <summary>
        /// Copies the whole folder tree, creating the folders that are missing. A file that
        /// already exists at the destination is replaced with overwrite, else kept.
        /// </summary>
        public static void CopyDirectory(string sourcePath, string destinationPath, bool overwrite)
        {
            Directory.CreateDirectory(destinationPath);
            foreach (string file in Directory.GetFiles(sourcePath))
            {
                string destinationFile = Path.Combine(destinationPath, Path.GetFileName(file));
                if (overwrite || !File.Exists(destinationFile))
                    File.Copy(file, destinationFile, overwrite);
            }
            foreach (string directory in Directory.GetDirectories(sourcePath))
                CopyDirectory(directory, Path.Combine(destinationPath, Path.GetFileName(directory)), overwrite);
        }
    }
}
