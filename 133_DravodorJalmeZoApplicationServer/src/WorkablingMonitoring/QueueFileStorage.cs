/*
 * Keeps monitoring event files on disk under the configured folder, one subfolder per local day
 * named in yyyy.MM.dd form. GetNewUniqueFileName builds a path in today's subfolder and creates
 * the subfolder when needed. GetQueueFiles scans the subfolders, deletes those that are 30 or more
 * days old or empty and not today's, and returns up to the requested number of XML paths. Both
 * read the settings and throw InvalidOperationException when monitoring is inactive or the folder
 * setting is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal class QueueFileStorage : IQueueFileStorage
    {
        public const string XML_FILE_NAME_PATTERN = "*.xml";
        public const int LONG_AGO_DAYS = 30;

        private object _LockRoot = new object();

        private ISettingsLoader _SettingsLoader;

        public QueueFileStorage(ISettingsLoader settingsLoader)
        {
            _SettingsLoader = settingsLoader ?? throw new ArgumentNullException(nameof(settingsLoader));
        }

        private string _GetMainFolder()
        {
            var settings = _SettingsLoader.Load();

            if (!settings.Active)
            {
                throw new InvalidOperationException("Workabling monitoring not activated");
            }

            var mainSystemFolder = settings.FilesLogPath;
            if (string.IsNullOrEmpty(mainSystemFolder))
            {
                throw new InvalidOperationException("Workabling monitoring mainSystemFolder is empty");
            }

            return mainSystemFolder;
        }

        private string _GetDateFolderName()
        {
            var now = DateTime.Now;
            return string.Format("{0:yyyy.MM.dd}", now);
        }

        private string _GetFolderForCurrentDate()
        {
            var mainSystemFolder = _GetMainFolder();


            var folderName = _GetDateFolderName();

            var folderPath = Path.Combine(mainSystemFolder, folderName);

            // The lock serializes the existence check and creation only among calls on this
            // instance.
            lock (_LockRoot)
            {
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                return folderPath;
            }
        }

        public string GetNewUniqueFileName(string moduleName)
        {
            // The name is the module name, an underscore, the GUID as 32 hex digits without
            // hyphens, then .xml.
            var fileName = moduleName + "_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".xml";

            var folderPath = _GetFolderForCurrentDate();

            return Path.Combine(folderPath, fileName);
        }

        public void RemoveFile(string xmlFileName)
        {
            File.Delete(xmlFileName);
        }

        public string[] GetQueueFiles(int maxFilesCount)
        {
            var mainSystemFolder = _GetMainFolder();

            var directoryInfo = new DirectoryInfo(mainSystemFolder);

            var dateFolderInfos = directoryInfo.EnumerateDirectories();

            var now = DateTime.Now;

            int packsFilesCount = 0;
            bool isFiles = false;

            string currentDateFolderName = _GetDateFolderName();

            List<string> files = new List<string>();

            foreach (var dateFolderInfo in dateFolderInfos)
            {
                // Age is measured from the folder's creation time, not its name, and such a folder
                // is deleted with any files still in it, so those events are never sent.
                if ((now - dateFolderInfo.CreationTime).TotalDays >= LONG_AGO_DAYS)
                {
                    _RemoveFolder(dateFolderInfo.FullName);
                    continue;
                }

                var xmlFiles = dateFolderInfo.GetFiles(XML_FILE_NAME_PATTERN);
                if (xmlFiles.Length == 0)
                {
                    // Today's folder is kept even when empty; an empty folder of any other day is
                    // deleted.
                    if (dateFolderInfo.Name != currentDateFolderName)
                    {
                        _RemoveFolder(dateFolderInfo.FullName);
                        continue;
                    }
                }

                foreach (var xmlFile in xmlFiles)
                {
                    files.Add(xmlFile.FullName);

                    packsFilesCount++;

                    // Once the limit is reached the scan stops, so the remaining folders are not
                    // aged or cleaned on this pass.
                    if (packsFilesCount >= maxFilesCount)
                    {
                        isFiles = true;
                        break;
                    }
                }

                if (isFiles)
                {
                    break;
                }
            }

            return files.ToArray();
        }

        /// <summary>
        /// Deletes recursively and ignores any failure, so a folder that cannot be deleted is
        /// simply tried again on a later scan.
        /// </summary>
        private void _RemoveFolder(string fullDirectoryName)
        {
            try
            {
                Directory.Delete(fullDirectoryName, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
