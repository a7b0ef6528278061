using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dravodor.TemplateLibrary.IO
{
    /// <summary>
    /// File checksums: the MD5 of a file's content as hexadecimal text, used to compare files and updates.
    /// </summary>
    public static class FileHelper
    {
        public static string GetMD5HashFromFile(string path)
        {
            return GetMD5HashFromFile(path, FileShare.Read);
        }

        public static string GetMD5HashFromFile(string path, FileShare share)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, share))
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder text = new StringBuilder();
                foreach (byte b in md5.ComputeHash(stream))
                    text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }
    }
}
