using System;
using System.Diagnostics;
using System.IO;

namespace Dravodor.FUIS.CHMDecompiler
{
    /// <summary>
    /// Takes files out of a compiled help file (.chm) with the HTML Help executable (hh.exe
    /// -decompile).
    /// </summary>
    public static class CHMDecompiler
    {
        /// <summary>
        /// Decompiles the help file into a new temporary folder and returns the path of the named
        /// file there. Throws FileNotFoundException when the file is not in the help file.
        /// </summary>
        public static string GetTemporaryFilePath(string chmFile, string innerName)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);

            ProcessStartInfo startInfo = new ProcessStartInfo("hh.exe",
                string.Format("-decompile \"{0}\" \"{1}\"", folder, chmFile));
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }

            string[] found = Directory.GetFiles(folder, Path.GetFileName(innerName), SearchOption.AllDirectories);
            if (found.Length == 0)
                throw new FileNotFoundException(null, innerName);
            return found[0];
        }
    }
}
