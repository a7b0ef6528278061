/*
 * Builds zip update packages for client applications and keeps them current as the watched plugin,
 * component and application folders change. Folder-change events and a 30-second retry timer both
 * call PackPlugins, which packs only when the watcher is idle and no other pack is running. A pack
 * clears the Updates folder, groups plugin folders by platform and client type, and writes one zip
 * plus an .md5 hash file for each non-x64 pair. It then saves a combined directory state to
 * update.md5. Finished archives are held open with read-only sharing, and CheckUpdates and
 * GetUpdates find archives by platform, falling back to AnyCPU.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.TemplateLibrary.IO;
using System.Timers;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater
{
    public class PluginArchivator : IDisposable
    {
        public const string FOLDER_NAME_COMPONENTS = "Components";
        public const string FOLDER_NAME_APPLICATIONS = "Applications";
        public const string UPDATE_MD5_FILE_NAME = "update.md5";
        public const string PLATFORM_TYPE_X86 = "x86";
        public const string PLATFORM_TYPE_X64 = "x64";
        public const string AnyCPU = "AnyCPU";
        public const string CLIENT_TYPE_CLIENT = "client";
        public const string CLIENT_TYPE_ADMIN = "admin";

        private readonly string _ApplicationServerDeploymentPath;
        private readonly string[] _PluginsFolderPaths;
        private readonly string _UpdatesFolderPath;
        private readonly string _UpdatesInfoFilePath;
        private FolderWatcher _FolderWatcher;
        private bool _Packing;
        private readonly object _PackLock = new object();
        private bool _PackFailed;
        private readonly DirectoryInfoComparer _DirectoryInfoComparer;
        private readonly string[] _ComponentsFolderPaths;

        /// <summary>
        /// The component folders kept are the Deployment\Components folder and each named
        /// additional folder, but only those that exist when the object is built. Blank names are
        /// skipped. All of them, together with every plugins folder, are both watched for changes
        /// and included in the saved directory state.
        /// </summary>
        public PluginArchivator( string applicationServerDeploymentPath, string[] additionalComponentsFolderNames, string[] pluginsFolderPaths, string updatesFolderPath )
        {
            _ApplicationServerDeploymentPath = applicationServerDeploymentPath;
            _PluginsFolderPaths = pluginsFolderPaths;
            _UpdatesFolderPath = updatesFolderPath;
            if ( !Directory.Exists( _UpdatesFolderPath ) )
                Directory.CreateDirectory( _UpdatesFolderPath );
            _UpdatesInfoFilePath = Path.Combine( _UpdatesFolderPath, UPDATE_MD5_FILE_NAME );
            
            List<string> allFolderPathsToWatch = new List<string>();
            List<string> componentFolders = new List<string>();
            allFolderPathsToWatch.AddRange( pluginsFolderPaths );

            string applicationsServerComponentFolder=Path.Combine(applicationServerDeploymentPath, FOLDER_NAME_COMPONENTS);
            if ( Directory.Exists( applicationsServerComponentFolder ) )
            {
                allFolderPathsToWatch.Add( applicationsServerComponentFolder );
                componentFolders.Add( applicationsServerComponentFolder );
            }
            if ( additionalComponentsFolderNames != null && additionalComponentsFolderNames.Length > 0 )
                foreach ( string folderName in additionalComponentsFolderNames )
                {
                    if ( string.IsNullOrWhiteSpace( folderName ) )
                        continue;
                    string path=Path.Combine(applicationServerDeploymentPath, folderName);
                    if ( Directory.Exists( path ) )
                    {
                        allFolderPathsToWatch.Add( path );
                        componentFolders.Add( path );
                    }
                }
            _ComponentsFolderPaths = componentFolders.ToArray();

            _DirectoryInfoComparer = new DirectoryInfoComparer( allFolderPathsToWatch.ToArray<string>() );
            _FolderWatcher = new FolderWatcher( allFolderPathsToWatch.ToArray<string>() );
            _FolderWatcher.OnUpdateComplited += new EventHandler( _FolderWatcher_OnUpdateComplited );
            // The timer is created but not started here. It starts only when a pack has to be put
            // off, and PackPlugins stops it again, so each retry is a single delay of 30000 ms.
            _Timer = new Timer( 30000 );
            _Timer.Elapsed += _Timer_Elapsed;
        }

        private void _Timer_Elapsed( object sender, ElapsedEventArgs e )
        {
            PackPlugins();
        }

        private void _FolderWatcher_OnUpdateComplited( object sender, EventArgs e )
        {
            TraceSource.Instance.TraceInformation( "Updates watcher change event occured." );
            PackPlugins();
        }

        /// <summary>
        /// Only top-level *.zip files in Updates\x86 are opened. If the folder is missing or empty,
        /// nothing is opened.
        /// </summary>
        public void LockClientsArchive()
        {
            if ( !Directory.Exists( _UpdatesFolderPath ) )
                return;
            string x86Folder = Path.Combine( _UpdatesFolderPath, PLATFORM_TYPE_X86 );
            if ( !Directory.Exists( x86Folder ) )
                return;
            string[] clientArchives = Directory.GetFiles( x86Folder, "*.zip", SearchOption.TopDirectoryOnly );
            if ( clientArchives == null || clientArchives.Length == 0 ) 
                return;
            for ( int i = 0; i < clientArchives.Length; i++ )
                _OpenStreamAndAddToArchiveDictionary( clientArchives[i] );
        }

        /// <summary>
        /// Maps each archive path to the stream that keeps the file open. While a stream is held
        /// with FileShare.Read, other openers can only read the file and cannot replace or delete
        /// it.
        /// </summary>
        private Dictionary<string, System.IO.FileStream> _ArchiveFileOnHisStream = new Dictionary<string, FileStream>();

        /// <summary>
        /// Opening the same path twice returns the stream already held rather than opening a second
        /// handle.
        /// </summary>
        private FileStream _OpenStreamAndAddToArchiveDictionary(string fileName)
        {
            System.IO.FileStream fileStream = null;
            if ( _ArchiveFileOnHisStream.TryGetValue(fileName, out fileStream))
                return fileStream;
            // Opening with OpenOrCreate means a path that has no file creates an empty one.
            System.IO.FileStream archiveFileStream = new System.IO.FileStream( fileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read );
            _ArchiveFileOnHisStream[ fileName ] = archiveFileStream;

            return archiveFileStream;
        }

        /// <summary>
        /// Every held stream is closed, not just the one for a given path. Afterwards the whole map
        /// is empty.
        /// </summary>
        private void _CloseStreamAndDeleteFromArchiveDictionary()
        {
            if ( _ArchiveFileOnHisStream == null || _ArchiveFileOnHisStream.Count == 0 )
                return;

            foreach (KeyValuePair<string, System.IO.FileStream> pair in _ArchiveFileOnHisStream)
            {                       
                pair.Value.Close();
            }

            _ArchiveFileOnHisStream.Clear();
        }
        
        /// <summary>
        /// The check of the watcher state and of _Packing is done under _PackLock, and _Packing is
        /// set in the same step. This means that when a timer tick and a watcher event arrive
        /// together, only one of them packs. The other restarts the timer and tries again after
        /// 30000 ms.
        /// </summary>
        public void PackPlugins()
        {
            _Timer.Stop();            
            TraceSource.Instance.TraceInformation( "Packing plugins." );
            bool start;
            lock ( _PackLock )
            {
                start = _FolderWatcher.CurrentState == Dravodor.TemplateLibrary.IO.FolderWatcherState.Idle && !_Packing;
                if ( start )
                    _Packing = true;
            }
            if ( start )
                _InternalPackPlugins();
            else
                _Timer.Start();
        }

        private Timer _Timer;

        /// <summary>
        /// Packing is done in this order: clear the Updates folder, find the plugin folders, pack
        /// the archives, then save the directory state. The state file is written only when every
        /// archive packed without interruption or failure. If it is not written, NeedUpdate stays
        /// true for the next check.
        /// </summary>
        private void _InternalPackPlugins()
        {
            _Packing = true;
            try
            {
                // This also deletes update.md5 and closes the held archive streams, so a pack that
                // stops early leaves no state file.
                _RemoveAllUpdates();

                Dictionary<string, Dictionary<string, List<string>>> versionedPlatformClientsFolderPaths =
                    _GetAllPluginsPaths();                

                if ( versionedPlatformClientsFolderPaths == null || versionedPlatformClientsFolderPaths.Count == 0)
                    return;

                if ( _PackPlugins( versionedPlatformClientsFolderPaths, _ComponentsFolderPaths ) )
                {
                    _CreateUpdatesInfo();
                }
            }
            finally
            {
                _Packing = false;
            }
        }


        /// <summary>
        /// Returns false when there is nothing to pack, when the watcher reports a change partway
        /// through, or when any single archive failed. A failure in one archive does not stop the
        /// others from being packed.
        /// </summary>
        private bool _PackPlugins(
                Dictionary<string, Dictionary<string, List<string>>> versionedPlatformClientsFolderPaths,
                string[] componentsFoldersPaths)
        {
            if (versionedPlatformClientsFolderPaths == null || versionedPlatformClientsFolderPaths.Count == 0)
                return false;

            _PackFailed = false;
            foreach (KeyValuePair<string, Dictionary<string, List<string>>> byPlatformPairs in versionedPlatformClientsFolderPaths)
            {
                foreach (KeyValuePair<string, List<string>> pair in byPlatformPairs.Value)
                {
                    // A change seen between archives stops the pass and leaves the restarted timer
                    // to repack everything from scratch.
                    if (_FolderWatcher.CurrentState == Dravodor.TemplateLibrary.IO.FolderWatcherState.DirectoryChanged)
                    {
                        _Timer.Start();
                        return false;
                    }
                    // Groups under the x64 key are never packed. CheckUpdates and GetUpdates treat
                    // x64 clients as x86.
                    if (byPlatformPairs.Key != PLATFORM_TYPE_X64)
                        _PackPluginsLowLevel(pair.Value.ToArray<string>(), componentsFoldersPaths, byPlatformPairs.Key, pair.Key);
                }
            }

            return !_PackFailed;
        }

        private string _ApplicationsPath
        {
            get { return Path.Combine( _ApplicationServerDeploymentPath, FOLDER_NAME_APPLICATIONS ); }
        }


        /// <summary>
        /// The tagged client types are the names of the subfolders of Deployment\Applications, or
        /// none if that folder is missing. Keys are compared without regard to case, so "X86" and
        /// "x86" from different plugins folders end up in the same group. The folder lists found in
        /// each plugins folder for the same platform and client are appended one after another.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<string>>> _GetAllPluginsPaths()
        {
            //1. platformType: x86, x64, AnyCPU
            //2. client type
            //3. plugin folders
            Dictionary<string, Dictionary<string, List<string>>> allPluginsPaths = 
                new Dictionary<string, Dictionary<string, List<string>>>( StringComparer.InvariantCultureIgnoreCase );

            string[] taggedClientTypes = new string[ 0 ];
            if( Directory.Exists( _ApplicationsPath ) )
                taggedClientTypes =
                    ( from pth in Directory.EnumerateDirectories( _ApplicationsPath )
                      select Path.GetFileName( pth ) ).ToArray<string>();
            foreach ( string plugFolderPath in _PluginsFolderPaths )
            {
                PluginsFolderHelper.TemplateFindAllPlugins(
                    taggedClientTypes,
                    plugFolderPath,
                    delegate( string platformTypeName, string clientTypeName, string[] pluginsFolderPaths )
                    {
                        Dictionary<string, List<string>> plugins;
                        if ( !allPluginsPaths.TryGetValue( platformTypeName, out plugins ) )
                        {
                            plugins =
                                new Dictionary<string, List<string>>( StringComparer.InvariantCultureIgnoreCase );
                            allPluginsPaths[ platformTypeName ] = plugins;
                        }
                        List<string> pluginsPaths;
                        if ( !plugins.TryGetValue( clientTypeName, out pluginsPaths ) )
                        {
                            pluginsPaths = new List<string>();
                            plugins[ clientTypeName ] = pluginsPaths;
                        }
                        pluginsPaths.AddRange( pluginsFolderPaths );
                    }
                );
            }
            return allPluginsPaths;
        }
        

        /// <summary>
        /// These dictionaries are used only as sets of keys, and their values are always null.
        /// Because the comparer ignores case, ".PDB" is skipped just as ".pdb" is.
        /// </summary>
        private static readonly Dictionary<string, object> _SKIP_EXTENSIONS =
            new Dictionary<string, object>( StringComparer.CurrentCultureIgnoreCase ) {{ ".pdb", null }};

        private static readonly Dictionary<string, object> _EXCLUDE_FOLDER_NAMES =
            new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase) {{"Plugins", null}};

        #region PackPlugins
        /// <summary>
        /// Works recursively. The files in sourceDirectory go under destDirectoryInArchive, and
        /// each subfolder not excluded by name is added under destDirectoryInArchive\&lt;subfolder
        /// name&gt;. The exclusion applies at every depth.
        /// </summary>
        private void _AddDirectoryToZip(
                ZipFile arch,
                string sourceDirectory, string destDirectoryInArchive,
                Dictionary<string, object> skipFileExtensions, Dictionary<string, object> excludeFolderNames)
        {
            string[] files = System.IO.Directory.GetFiles(sourceDirectory);
            if ( files != null )
                foreach ( string filePath in files )
                {
                    string ext = Path.GetExtension( filePath );
                    if ( skipFileExtensions != null && skipFileExtensions.ContainsKey( ext ) )
                        continue;
                    arch.AddFile( filePath, destDirectoryInArchive );
                }
            string[] directories = System.IO.Directory.GetDirectories( sourceDirectory );
            if ( directories != null )
                foreach ( string directoryPath in directories )
                {
                    string folderName = Path.GetFileName( directoryPath );
                    if ( excludeFolderNames != null && excludeFolderNames.ContainsKey( folderName ) )
                        continue;
                    string destDir = Path.Combine( destDirectoryInArchive, folderName );
                    _AddDirectoryToZip( arch, directoryPath, destDir, skipFileExtensions, excludeFolderNames );
                }
        }

        /// <summary>
        /// For platform "x86" and client "admin", the archive is Updates\x86\admin.zip. It contains
        /// each plugin folder P under Plugins\&lt;name of P&gt;, the contents of each component
        /// folder at the archive root, and the client application files, also at the root. Any
        /// exception is logged and marks the pass as failed without being rethrown.
        /// </summary>
        private void _PackPluginsLowLevel( string[] clientFoldersPaths, string[] componentsFoldersPaths, string platformName, string clientName )
        {
            string archiveFilePath = _GetArchiveFilePath( platformName, clientName );
            TraceSource.Instance.TraceInformation( "Packing '{0}' started...", archiveFilePath );
            int ticks = Environment.TickCount;

            try
            {
                string archiveFileFolderPath = Path.GetDirectoryName( archiveFilePath );
                if ( !Directory.Exists( archiveFileFolderPath ) )
                    Directory.CreateDirectory( archiveFileFolderPath );
                
                // The old archive is deleted first so that ZipFile starts a new file instead of
                // adding to the previous contents.
                if ( File.Exists( archiveFilePath ) )
                    File.Delete( archiveFilePath );
                using (Ionic.Zip.ZipFile arch = new Ionic.Zip.ZipFile(archiveFilePath))
                {
                    //plugins
                    foreach ( string plugFolder in clientFoldersPaths )
                    {
                        _AddDirectoryToZip( arch, plugFolder,
                            Path.Combine( "Plugins", Path.GetFileName( plugFolder ) ),
                            _SKIP_EXTENSIONS,
                            null
                        );
                    }
                    //application components
                    if ( componentsFoldersPaths != null && componentsFoldersPaths.Length > 0 )
                        foreach ( string comFolder in componentsFoldersPaths )
                        {
                            if( Directory.Exists( comFolder ) )
                                _AddDirectoryToZip( arch, comFolder, @".", _SKIP_EXTENSIONS, null );
                        }
                    //client application                    
                    string clientApplicationFilesFolderPath = Path.Combine( Path.Combine( _ApplicationsPath, clientName ), platformName );
                    if ( !Directory.Exists( clientApplicationFilesFolderPath ) )
                        clientApplicationFilesFolderPath = Path.Combine( Path.Combine( _ApplicationsPath, clientName ), AnyCPU );
                    if ( !Directory.Exists( clientApplicationFilesFolderPath ) )
                        clientApplicationFilesFolderPath = Path.Combine( _ApplicationsPath, clientName );
                    if ( Directory.Exists( clientApplicationFilesFolderPath ) )
                    {
                        _AddDirectoryToZip( arch, clientApplicationFilesFolderPath, @".", _SKIP_EXTENSIONS, _EXCLUDE_FOLDER_NAMES );
                    }
                    arch.Save();
                }
                if (File.Exists(archiveFilePath))
                {
                    _CreateMD5File(archiveFilePath);
                }

                // The new archive is held open only after its hash has been written, so that it
                // cannot be changed after hashing.
                _OpenStreamAndAddToArchiveDictionary( archiveFilePath );

                ticks = Environment.TickCount - ticks;
                TraceSource.Instance.TraceInformation( "Packing of '{0}' completed ({1} ms)", archiveFilePath, ticks );
            }
            catch ( Exception ex )
            {
                TraceSource.Instance.TraceError( "Packing of '{0}' FAILED. {1}", archiveFilePath, ex );
                _PackFailed = true;
            }

        }

        private void _CreateMD5File(string archiveFilePath)
        {
            string md5FilePath = _GetMD5ArchiveFilePath(archiveFilePath);
            if (File.Exists(md5FilePath))
                File.Delete(md5FilePath);
            // ReadWrite sharing lets the hash be read even while another handle in this process
            // holds the archive open.
            string md5Hash = FileHelper.GetMD5HashFromFile(archiveFilePath, FileShare.ReadWrite);
            File.WriteAllText(md5FilePath, md5Hash);
        }

        private string _GetMD5ArchiveFilePath(string archiveFilePath)
        {
            // Every ".zip" in the path is replaced, so for example Updates\x86\client.zip becomes
            // Updates\x86\client.md5.
            return archiveFilePath.Replace(".zip", ".md5");
        }

        private string _GetArchiveFilePath( string platformName, string clientName )
        {
            return Path.Combine( Path.Combine( _UpdatesFolderPath, platformName ), clientName + ".zip" );
        }

        #endregion PackPlugins

        private void _CreateUpdatesInfo()
        {
            _DirectoryInfoComparer.SaveDirectoriesState( _UpdatesInfoFilePath );
        }

        /// <summary>
        /// An update is needed when the saved directory state no longer matches the watched
        /// folders, or when the client or admin archive for x86 or AnyCPU is missing or does not
        /// match its .md5 file. The checks are made in that order, and the first one that fails is
        /// the one logged.
        /// </summary>
        public bool NeedUpdate
        {
            get
            {
                bool result = !_DirectoryInfoComparer.CompareStateFromFile( _UpdatesInfoFilePath );
                if (result)
                {
                    TraceSource.Instance.TraceInformation("Plugin files complex hash not equals, update required");
                    return result; 
                }
                result = !this._ValidatePackedArchives(CLIENT_TYPE_CLIENT);
                if (result)
                {
                    TraceSource.Instance.TraceInformation("Archive for 'client' validation failed, update required");
                    return result;
                }
                result = !this._ValidatePackedArchives(CLIENT_TYPE_ADMIN);
                if (result)
                {
                    TraceSource.Instance.TraceInformation("Archive for 'admin' validation failed, update required");
                    return result;
                }
                return false;
            }
        }

        /// <summary>
        /// When no archive is found, the lookup gives an empty path. File.Exists returns false for
        /// that, so the result is "invalid".
        /// </summary>
        private bool _ValidatePackedArchives(string clientType)
        {
            string archivePath = _GetArchiveFilePathWithAnyCPU(PLATFORM_TYPE_X86, clientType);
            string md5FileName = _GetMD5ArchiveFilePath(archivePath);
            bool existArchive = File.Exists(archivePath);

            if (!existArchive)
                return false;
	        if (!File.Exists(md5FileName))
                return false;
	        string fileHash = FileHelper.GetMD5HashFromFile(archivePath, FileShare.ReadWrite);
            string registeredHash = File.ReadAllText(md5FileName);
            // String.Compare here is case-sensitive. Each hash is read as written, without any
            // trimming.
            if (String.Compare(fileHash, registeredHash) != 0)
                return false;
	        return true;
        }

        /// <summary>
        /// Only the contents of the Updates folder are removed, not the folder itself. A file or
        /// folder that cannot be deleted is logged and skipped.
        /// </summary>
        private void _RemoveAllUpdates()
        {
            _RemoveFiles(Directory.GetFiles(_UpdatesFolderPath));
            _RemoveDirectories(Directory.GetDirectories(_UpdatesFolderPath));
        }

        private void _RemoveDirectories( string[] directoriesPath )
        {
            if ( directoriesPath == null || directoriesPath.Length == 0 )
                return;

            foreach ( string path in directoriesPath )
            {
                try
                {
                    // The held archive streams have to be closed before the recursive delete,
                    // because open handles would make the x86 folder impossible to delete.
                    _CloseStreamAndDeleteFromArchiveDictionary();

                    Directory.Delete( path, true );
                }
                catch ( Exception ex )
                {
                    TraceSource.Instance.TraceError( ex.ToString() );
                }
            }
        }

        private void _RemoveFiles( params string[] filesPath )
        {
            if ( filesPath == null || filesPath.Length == 0 )
                return;

            foreach ( string path in filesPath )
            {
                try
                {
                    File.Delete( path );
                }
                catch ( Exception ex )
                {
                    TraceSource.Instance.TraceError( ex.ToString() );
                }
            }
        }

        #region CheckUpdates
        /// <summary>
        /// Returns UpdateNotReady while a folder change is pending or a pack is running. It returns
        /// UpdateNotPresent when no archive exists for the platform or for AnyCPU, and
        /// UpdateNotReady when the archive has no .md5 file. Otherwise the client's hash is
        /// compared with the stored one.
        /// </summary>
        public UpdateState CheckUpdates( ClientInformation clientInformation )
        {
            if ( _FolderWatcher.CurrentState == Dravodor.TemplateLibrary.IO.FolderWatcherState.DirectoryChanged ||
                _Packing )
            {
                return UpdateState.UpdateNotReady;
            }

            //no updates for x64 yet
            if ( clientInformation.PlatformType == PLATFORM_TYPE_X64 )
                clientInformation.PlatformType = PLATFORM_TYPE_X86;
          
            string archiveFilePath = _GetArchiveFilePathWithAnyCPU( clientInformation.PlatformType, clientInformation.ClientType );
            if ( string.IsNullOrEmpty( archiveFilePath ) )
            {
                return UpdateState.UpdateNotPresent;
            }

            string md5FilePath = _GetMD5ArchiveFilePath( archiveFilePath );
            if ( !File.Exists( md5FilePath ) )
            {
                TraceSource.Instance.TraceWarning( "Hash file not found: " + md5FilePath );
                return UpdateState.UpdateNotReady;
            }

            using ( StreamReader sr = File.OpenText( md5FilePath ) )
            {
                string lastUpdateMD5Info = sr.ReadToEnd();
                if ( String.Compare( clientInformation.UpdateMD5Hash, lastUpdateMD5Info ) != 0 )
                    return UpdateState.NeedUpdate;
            }
            return UpdateState.UpdateNotNeed;
        }

        /// <summary>
        /// For platform "x86" and client "admin", the lookup tries Updates\x86\admin.zip, then
        /// Updates\AnyCPU\admin.zip. It returns an empty string if neither exists or if the path
        /// built resolves outside the Updates folder.
        /// </summary>
        private string _GetArchiveFilePathWithAnyCPU( string platformType, string clientType )
        {
            string archiveFilePath = _GetArchiveFilePath( platformType, clientType );
            if ( !_IsInsideUpdatesFolder( archiveFilePath ) )
            {
                return String.Empty;
            }
            //no activeated client in platform folder, there for use anyCPU folder
            if ( !File.Exists( archiveFilePath ) &&
                String.Compare( platformType, AnyCPU ) != 0 )
            {
                archiveFilePath = _GetArchiveFilePath( AnyCPU, clientType );
            }
            if ( !_IsInsideUpdatesFolder( archiveFilePath ) || !File.Exists( archiveFilePath ) )
            {
                return String.Empty;
            }

            return archiveFilePath;
        }

        /// <summary>
        /// A trailing separator is added to the base path so that a sibling folder such as
        /// "Updates2" does not pass the prefix test. A client type such as "..\\x" resolves outside
        /// the folder and is rejected.
        /// </summary>
        private bool _IsInsideUpdatesFolder( string filePath )
        {
            string basePath = Path.GetFullPath( _UpdatesFolderPath )
                .TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath( filePath );
            return fullPath.StartsWith( basePath, StringComparison.OrdinalIgnoreCase );
        }

        #endregion CheckUpdates

        #region GetUpdates

        /// <summary>
        /// Unlike CheckUpdates, this signals that no archive is available by throwing an exception
        /// instead of returning a state.
        /// </summary>
        public StreamEx GetUpdates( ClientInformation clientInformation )
        {
            if (_FolderWatcher.CurrentState == Dravodor.TemplateLibrary.IO.FolderWatcherState.DirectoryChanged )
            {
                throw new Exception ("UpdateNotReady");
            }

            //no updates for x64 yet
            if ( clientInformation.PlatformType == PLATFORM_TYPE_X64 )
                clientInformation.PlatformType = PLATFORM_TYPE_X86;

            string archiveFilePath = _GetArchiveFilePathWithAnyCPU( clientInformation.PlatformType, clientInformation.ClientType );
            if ( string.IsNullOrEmpty( archiveFilePath ) )
            {
                throw new Exception( "UpdateNotReady" );                
            }

            // The stream is opened for reading with ReadWrite sharing. This allows the open
            // alongside the ReadWrite handle that this object already holds with read sharing.
            return new StreamExWrapper( File.Open( archiveFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) );
        }
        #endregion GetUpdates

        /// <summary>
        /// The timer is stopped before the watcher is disposed and the held archive streams are
        /// closed.
        /// </summary>
        public void Dispose()
        {
            _Timer.Stop();
            _Timer.Dispose();
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear( ref _FolderWatcher );
            _CloseStreamAndDeleteFromArchiveDictionary();
        }

    }
}
