using System;
using System.IO;
using System.Diagnostics;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.Archiver
{
    /// <summary>
    /// This library allows the pack and unpack of ZIP archives.
    /// </summary>
    public class FileArchiver : IDisposable
    {
        readonly string _WorkDirectory;
        
        /// <summary>
        /// This constructor craeate a new instance on the file archiver.
        /// </summary>
        public FileArchiver()
        {
            _WorkDirectory = TempFolder.CreateTempFolder("Dravodor-On-Line", "FileArchiver");
            Directory.CreateDirectory(_WorkDirectory);      
            FileMask = "*.*";
            DeleteSourcefiles =  false;
            OverrideExistingFiles = false;
            PackWithRootFolder=false;
            WaitTimeToFinishPack=60*60*2*1000; //2 hours for pack opration....
        }

        /// <summary>
        /// Gets or sets the extension of packed files. default is [*.*]
        /// </summary>
        public string FileMask { get; set; }

        /// <summary>
        /// Gets or sets the delete source option after file archive packing.
        /// </summary>
        public bool DeleteSourcefiles { get; set; }

        /// <summary>
        /// Determine if the calling process wait to pack/unpack to finish.
        /// </summary>
        public bool WaitToFinishPack { get; set; }

        /// <summary>
        /// Gets or set the time in milliseconds for time out of wait to file archive operation finish.
        /// </summary>
        public int WaitTimeToFinishPack { get; set; }

        /// <summary>
        /// Gets or sets the value determine if the archive will include the root source folder.
        /// </summary>
        public bool PackWithRootFolder { get; set; }

        /// <summary>
        /// Gets or sets the overrride option for pack and unpack operations
        /// </summary>
        public bool OverrideExistingFiles { get; set; }

        /// <summary>
        /// Pack source folder into archive file.
        /// </summary>
        /// <param name="sourceFolderPath"> root folder to pack.</param>
        /// <param name="archiveFilePath">path to compressed archive file.</param>
        public void Pack(string sourceFolderPath, string archiveFilePath)
        {
            Pack(new string[] { sourceFolderPath }, archiveFilePath);
        }

        /// <summary>
        /// Pack source folders into archive file.
        /// </summary>
        /// <param name="sourceFolderPaths"> root folders to pack.</param>
        /// <param name="archiveFilePath">path to compressed archive file.</param>
        public void Pack(string[] sourceFolderPaths, string archiveFilePath)
        {
            var argument = string.Format("-folderPath '{0}' -fileExtension '{1}' -archiveFilePath '{2}' -deleteSourcefiles {3}, -packRoot {4}, -override {5}", _ConvertToFolderPathParameter(sourceFolderPaths), FileMask, archiveFilePath, DeleteSourcefiles ? "true" : "false", PackWithRootFolder ? "true" : "false", OverrideExistingFiles ? "true" : "false");
            _StartIonicHost(argument);
        }

        string _ConvertToFolderPathParameter(string[] sourceFolderPaths)
        {
            if (sourceFolderPaths == null || sourceFolderPaths.Length == 0)
                throw new ArgumentNullException("sourceFolderPaths");

            return String.Join(",", sourceFolderPaths);
        }

        void _StartIonicHost(string arguments)
        {
            const string processName = "Ionic.Zip.Host.exe";
            var processInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, processName), arguments)
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                WorkingDirectory = this._WorkDirectory,
                UseShellExecute = false
            };

            using (var proc = Process.Start(processInfo))
            {
                this.ProcessID = proc.Id;
                if (WaitToFinishPack && WaitTimeToFinishPack > 0)
                    proc.WaitForExit(WaitTimeToFinishPack);
            }
        }

        /// <summary>
        /// Gets the pack/unpack process ID
        /// </summary>
        public int ProcessID { get; private set; }

        /// <summary>
        /// Unpack file from archive.
        /// </summary>
        /// <param name="archiveFilePath">path to compressed archive file.</param>
        /// <param name="destonationFolderPath">path to destonation folder.</param>
        public void Unpack(string archiveFilePath, string destonationFolderPath)
        {
            var argument = string.Format("-pathToArchive '{0}' -pathToExtract '{1}' -override '{2}'", archiveFilePath, destonationFolderPath, OverrideExistingFiles ? "true" : "false");
            _StartIonicHost(argument);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_WorkDirectory, true);
            }
            catch
            {
            }
        }

    }
}
