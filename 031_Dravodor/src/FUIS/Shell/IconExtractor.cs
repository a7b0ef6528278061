/*
 * Returns the shell icon tied to a file extension. It creates an empty temporary file with that
 * extension, asks the system for the file's associated icon and then deletes the file. Results are
 * cached per extension and size in a static dictionary, and every lookup and creation runs under a
 * lock on that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Dravodor.FUIS.Util;

namespace Dravodor.FUIS.Shell
{
    /// <summary>
    /// Diese Klasse dient dem reinen holen von Icons zu einem bestimmten Dateityp
    /// </summary>
    public class IconExtractor
    {
        /// <summary>
        /// Keys compare case-insensitively, so ".TXT" and ".txt" share one entry. Small icons are
        /// stored under a "small:" prefix, so both sizes of one extension are cached separately.
        /// </summary>
        private static Dictionary<string, Icon> _IconsCache = new Dictionary<string, Icon>(StringComparer.OrdinalIgnoreCase);
        public static Icon GetIcon(string fileExtension, bool small)
        {
            lock (_IconsCache)
            {
                Icon result;
                if (_IconsCache.TryGetValue(small ? "small:" + fileExtension : fileExtension, out result))
                {
                    return result;
                }

                fileExtension = FilePathNormalizer.NormalizePath(fileExtension);

                string fooPath = Directory.CreateDirectory(Path.Combine(
                    Path.GetTempPath(), "Dravodor-On-Line", "IconExtractor")).FullName;
                fooPath = Path.Combine(fooPath, Guid.NewGuid().ToString() + fileExtension);
                // The file is closed at once, so it exists for the icon lookup without being held
                // open when it is deleted.
                File.Create(fooPath).Close();

                result = Icon.ExtractAssociatedIcon(fooPath);
                if (small)
                {
                    // The small variant is a 16x16 icon built from the associated icon.
                    result = new Icon(result, 16, 16);
                }
                File.Delete(fooPath);
                _IconsCache[small ? "small:" + fileExtension : fileExtension] = result;
                return result;
            }
        }
    }
}
