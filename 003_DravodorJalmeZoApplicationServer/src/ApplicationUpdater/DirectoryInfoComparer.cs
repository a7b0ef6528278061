/*
 * Detects changes in a set of folders by hashing a text listing of their files. _CreateUpdatesInfo
 * lists each file path with its last write time, _CreateFileUpdatesInfo writes that listing into a
 * temporary file, and the file's MD5 hash stands for the state of the folders.
 * SaveDirectoriesState stores this hash in a file. CompareState, or CompareStateFromFile for a
 * stored hash, rebuilds it and compares, so the same folder list must be used on both sides.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater
{
    public class DirectoryInfoComparer
    {
        private string[] _FolderPaths;

        public DirectoryInfoComparer(params string[] folderPaths)
        {
            // An empty array is rejected as well as null.
            if (folderPaths == null || folderPaths.Length == 0)
                throw new ArgumentNullException("folderPaths");

            _FolderPaths = folderPaths;
        }

        public void SaveDirectoriesState(string fileMD5Path)
        {
            // GetTempFileName creates an empty file, so when no files are found the result is the
            // hash of an empty file.
            string path = Path.GetTempFileName();

            _CreateFileUpdatesInfo(path);

            string md5Data  = FileHelper.GetMD5HashFromFile(path);

            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch { }

            // Deleting first and then appending replaces the file; the hash is written with no
            // newline, so CompareStateFromFile reads back exactly this text.
            if (File.Exists(fileMD5Path))
                File.Delete(fileMD5Path);

            File.AppendAllText(fileMD5Path, md5Data);
        }

        public bool CompareState(string md5Data)
        {
            string path = Path.GetTempFileName();

            _CreateFileUpdatesInfo(path);

            string md5 = FileHelper.GetMD5HashFromFile(path);

            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch { }

            // Case-insensitive comparison, so the letter case of the stored hash does not matter.
            return string.Compare(md5, md5Data, true) == 0;
        }

        public bool CompareStateFromFile(string md5FilePath)
        {
            // A missing hash file counts as a changed state.
            if (!File.Exists(md5FilePath))
                return false;

            using (StreamReader strRd = File.OpenText(md5FilePath))
            {
                string md5Data = strRd.ReadToEnd();

                return this.CompareState(md5Data);
            }
        }

        /// <summary>
        /// Формируем информацию о каталогах и файлах
        /// Имя файла + время записи этого файла
        /// </summary>
        /// <returns></returns>
        private string _CreateUpdatesInfo()
        {
            StringBuilder stbRes = new StringBuilder();

            foreach (string folderPath in _FolderPaths)
            {
                if (!Directory.Exists(folderPath))
                    continue;

                // Returned paths keep the form given in _FolderPaths, so the same tree named by a
                // relative path and by an absolute path hashes differently.
                string[] resultOfSearch = Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories);

                if (resultOfSearch == null || resultOfSearch.Length == 0)
                    continue;

                var filePathAndLastWriteGrouped = from itemFilePath in resultOfSearch
                                                  select new { 
                                                      FilePath = itemFilePath, 
                                                      LastWriteTime = File.GetLastWriteTime(itemFilePath) 
                                                  };

                foreach (var item in filePathAndLastWriteGrouped)
                {
                    // Only the path and the local last write time, to the second, enter the hash;
                    // file contents and sizes do not, and neither does a rewrite that keeps the
                    // same second.
                    stbRes.AppendFormat("{0};{1:dd-MM-yyyy HH:mm:ss}{2}",
                        item.FilePath, item.LastWriteTime, Environment.NewLine);
                }

            }

            return stbRes.ToString();
        }

        /// <summary>
        /// Записываем в файл
        /// сформированную информацию о каталогах и файлах
        /// </summary>
        private void _CreateFileUpdatesInfo(string filePath)
        {
            string updatesInfo = _CreateUpdatesInfo();

            if(updatesInfo.Length != 0)
                File.AppendAllText(filePath, updatesInfo.ToString());
        }
    }
}
