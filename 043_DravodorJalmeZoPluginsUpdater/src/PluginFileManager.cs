/*
 * Carries out the file work of one plugin update in a fixed order. It copies the downloaded stream
 * to update.zip in a new temporary folder, unpacks it there, renames the current Plugins folder
 * aside and copies the temporary folder into place. Each step records the state its undo needs,
 * namely the temporary folder, the archiver process id and the backup folder name, which
 * RemoveTemporaryFiles, KillArchiveProcess and RestoreOldPlugins use to reverse it. Progress goes
 * to an optional callback, and the updater's cancellation flag is checked between stages, raising
 * UpdateCanceledException.
 */
using System;
using System.IO;
using System.Diagnostics;
using Dravodor.JalmeZo.Archiver;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
using Dravodor.TemplateLibrary.IO;
using GUID = System.Guid;
using INT32 = System.Int32;

namespace Dravodor.JalmeZo.PluginsUpdater
{
    class PluginFileManager
    {
        private Stream _Stream;
        private String _PluginsPath;
        private String _UpdateArchivePath;
        private String _TemporaryPluginsPathFile;
        private String _TemporaryPluginsPath;
        private String _OldPluginsPath;

        private ClientPluginsUpdater _ClientPluginsUpdater;
        private DS.IProgressCallbackEx _ProgressCallback;

        public PluginFileManager(
                Stream stream
            ,   ClientPluginsUpdater clientPluginsUpdater
            ,   DS.IProgressCallbackEx progressCallback
        )
        {
            _ClientPluginsUpdater = clientPluginsUpdater;
            _Stream = stream;
            // Reading these helper properties creates the server-key folder on disk if it is
            // missing.
            _PluginsPath = _ClientPluginsUpdater.ClientPluginsUpdaterHelper.PluginsPath;
            _UpdateArchivePath = _ClientPluginsUpdater.ClientPluginsUpdaterHelper.UpdatesInfoPath;
            _ProgressCallback = progressCallback;
        }

        /// <summary>
        /// This helper and the two below do nothing when no callback was given.
        /// </summary>
        private void _SetDescription(String description)
        {
            if (_ProgressCallback != null)
            {
                _ProgressCallback.SetDescription(description);
            }
        }

        private void _SetPosition(float position)
        {
            if (_ProgressCallback != null)
            {
                _ProgressCallback.SetPosition(position);
            }
        }

        private void _SetPositionAndDescription(float position, string description)
        {
            if (_ProgressCallback != null)
            {
                _ProgressCallback.SetPositionAndDescription(position, description);
            }
        }

        public void CreateZipFileFromStream()
        {
            _SetDescription(Resource.CreatingInProgress);
            // The archive is written into the same temporary folder it is later unpacked into, so
            // the unpacked tree also contains update.zip.
            _TemporaryPluginsPath = Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "PluginsUpdater");
            _TemporaryPluginsPathFile = System.IO.Path.Combine(_TemporaryPluginsPath, ClientPluginsUpdaterHelper.UpdatesArchiveName);
            if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(_TemporaryPluginsPathFile)))
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_TemporaryPluginsPathFile));
            }

            using (FileStream outFileStream = new System.IO.FileStream(_TemporaryPluginsPathFile, FileMode.Create, FileAccess.ReadWrite))
            {
                // Integer division rounds down: a 5.5 MB stream reports a total of 5.
                long totalSize = _Stream.Length;
                long totalSizeMb = totalSize / (1024 * 1024); //Mb

                // The position reported here is the total byte count, not a fraction.
                _SetPosition(totalSize);

                if (_Stream.Position != 0)
                {
                    _Stream.Position = 0;
                }

                try
                {
                    INT32 BufferSize = 32 * 1024;
                    INT32 copyLoopCount = 0, mbProcessedCycle = 0;
                    INT32 lastTickCount = Environment.TickCount;
                    byte[] buffer = new byte[BufferSize];
                    while (true)
                    {
                        INT32 bytesRead = _Stream.Read(buffer, 0, BufferSize);
                        if (0 == bytesRead)
                        {
                            break;
                        }

                        // Checked after every read and before the write, so cancellation takes
                        // effect within one 32 KB chunk.
                        if (_ClientPluginsUpdater.IsUpdateCanceled)
                        {
                            throw new UpdateCanceledException();
                        }

                        outFileStream.Write(buffer, 0, bytesRead);

                        // 32 chunks of 32 KB make 1 MB, so mbProcessedCycle counts whole megabytes
                        // copied; a 100 MB stream reaches 100 after 3200 chunks.
                        if (32 > ++copyLoopCount)
                        {
                            continue;
                        }

                        ++mbProcessedCycle;
                        copyLoopCount = 0;

                        // The progress text is refreshed at most once per 5000 ms of tick count,
                        // and only on a megabyte boundary.
                        if (5000 < Environment.TickCount - lastTickCount)
                        {
                            _SetDescription(string.Format(Resource.LoadedMb, mbProcessedCycle, totalSizeMb));
                            lastTickCount = Environment.TickCount;
                        }
                    }
                }
                finally
                {
                    outFileStream.Flush();
                }
            }
        }

        public String UnpackPlugins()
        {
            _SetDescription(Resource.UnpackPluginsStarted);

            using (FileArchiver fileArchiver = new FileArchiver())
            {
                fileArchiver.WaitToFinishPack = true;
                // Allows the unpack up to 3,600,000 ms, one hour.
                fileArchiver.WaitTimeToFinishPack = 3600000;

                fileArchiver.Unpack(_TemporaryPluginsPathFile, _TemporaryPluginsPath);

                // Saved so KillArchiveProcess can stop the archiver if a later step fails; it
                // stays 0 if unpacking throws first.
                _ProccessID = fileArchiver.ProcessID;
            }

            _SetDescription(Resource.UnpackPluginsFinished);

            // Cancellation is only noticed after unpacking completes.
            if (_ClientPluginsUpdater.IsUpdateCanceled)
            {
                throw new UpdateCanceledException();
            }

            return _TemporaryPluginsPath;

        }

        private Int32 _ProccessID
        {
            get;
            set;
        }

        public void MoveOldPlugins()
        {
            // With no existing plugins, no backup is made and _OldPluginsPath stays null, which
            // turns RestoreOldPlugins into a no-op.
            if (!Directory.Exists(_PluginsPath))
            {
                return;
            }

            _SetDescription(Resource.DeletePluginsStarted);

            // The backup name is the plugins path plus a dot and the hexadecimal form of a new
            // GUID's hash code.
            _OldPluginsPath = _PluginsPath + "." + GUID.NewGuid().GetHashCode().ToString("X");
            try
            {
                Directory.Move(_PluginsPath, _OldPluginsPath);
            }
            catch (SystemException)
            {
                // Any system error from the rename, such as the folder being in use, is reported
                // as PluginsDirLocked.
                throw new ApplicationException(Resource.PluginsDirLocked);
            }

            _SetDescription(Resource.DeletePluginsFinished);

            if (_ClientPluginsUpdater.IsUpdateCanceled)
            {
                throw new UpdateCanceledException();
            }
        }

        public void InstallPlugins()
        {
            _SetDescription(Resource.InstallPluginsStarted);
            // The delete is not recursive, so it only succeeds on an empty folder; normally the
            // folder has just been renamed away.
            if (Directory.Exists(_PluginsPath))
            {
                Directory.Delete(_PluginsPath);
            }

            DirectoryHelper.CopyDirectory(_TemporaryPluginsPath, _PluginsPath, true);

            Directory.Delete(_TemporaryPluginsPath, true);


            // A package with no subfolders is rejected, and the exception triggers the undo that
            // puts the old plugins back.
            string[] directories = Directory.GetDirectories(_PluginsPath);
            if ((null == directories) || (0 == directories.Length))
            {
                throw new InvalidDataException();
            }

            if (Directory.Exists(_UpdateArchivePath))
            {
                Directory.Delete(_UpdateArchivePath, true);
            }

            Directory.CreateDirectory(_UpdateArchivePath);

            // The copied update.zip is moved out of the plugins folder into Updates. Its MD5 file
            // is what ClientPluginsUpdaterHelper reads as the installed hash on the next check.
            File.Move(Path.Combine(_PluginsPath, ClientPluginsUpdaterHelper.UpdatesArchiveName), _GetUpdatesFilePathName);

            _CreateMD5File(_GetUpdatesFilePathName);

            _SetDescription(Resource.InstallPluginsFinished);
        }


        /// <summary>
        /// Each deletion is guarded separately and errors are ignored, so this can run as an undo
        /// action and again in UpdatePerform's finally block.
        /// </summary>
        public void RemoveTemporaryFiles()
        {
            try
            {
                if (!String.IsNullOrEmpty(_TemporaryPluginsPath) && Directory.Exists(_TemporaryPluginsPath))
                {
                    Directory.Delete(_TemporaryPluginsPath, true);
                }
            }
            catch
            {
            }

            try
            {
                if (!string.IsNullOrEmpty(_OldPluginsPath) && Directory.Exists(_OldPluginsPath))
                {
                    Directory.Delete(_OldPluginsPath, true);
                }
            }
            catch
            {
            }
        }

        private void _CreateMD5File(String filePath)
        {
            // update.zip becomes update.md5 beside it. Any existing hash file is deleted first, so
            // AppendAllText writes only the new hash.
            string hashArchiveFilePath = Path.ChangeExtension(filePath, ".md5");
            string hashArchiveFileContent = FileHelper.GetMD5HashFromFile(filePath);
            if (File.Exists(hashArchiveFilePath))
            {
                File.Delete(hashArchiveFilePath);
            }

            File.AppendAllText(hashArchiveFilePath, hashArchiveFileContent);
        }

        private string _GetUpdatesMD5FilePathName
        {
            get
            {
                return Path.Combine(_UpdateArchivePath, System.IO.Path.ChangeExtension(ClientPluginsUpdaterHelper.UpdatesArchiveName, ".md5"));
            }
        }

        private string _GetUpdatesFilePathName
        {
            get
            {
                return Path.Combine(_UpdateArchivePath, ClientPluginsUpdaterHelper.UpdatesArchiveName);
            }
        }

        /// <summary>
        /// A zero id means unpacking never recorded a process. If the process has already exited,
        /// GetProcessById throws and the undo loop logs the error.
        /// </summary>
        public void KillArchiveProcess()
        {
            if (_ProccessID <= 0)
            {
                return;
            }

            using (Process archiveProcess = Process.GetProcessById(_ProccessID))
            {
                archiveProcess.Kill();
            }
        }

        /// <summary>
        /// Deletes any partly installed plugins, ignoring errors, then renames the backup back to
        /// the plugins path. Directory.Move throws if the plugins folder still exists.
        /// </summary>
        internal void RestoreOldPlugins()
        {
            if (String.IsNullOrEmpty(_OldPluginsPath)) return;
            
            if (Directory.Exists(_PluginsPath))
            {
                try
                {
                    Directory.Delete(_PluginsPath, true);
                }
                catch{}
            }

            if (Directory.Exists(_OldPluginsPath))
            {
                Directory.Move(_OldPluginsPath, _PluginsPath);
            }
        }
    }
}
