/*
 * Works out where a client's plugins and update data live on disk, and what update state the
 * server reports. Paths take the form base\DRAVODOR-On-Line\ClientType\ServerUniqueKey\Plugins or
 * \Updates. The base is a registry-configured cache path or, failing that, the user's application
 * data folder, and each path is computed once and cached. UpdateState fills in the client's stored
 * archive hash before asking the server, and the lock file members let a run detect that another
 * update is still active.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;

namespace Dravodor.JalmeZo.PluginsUpdater
{
    public class ClientPluginsUpdaterHelper
    {
        public const string LockFileName = "updates.lck";

        public const string DRAVODOR_ON_LINE = "DRAVODOR-On-Line";

        public const string UpdatesArchiveName = "update.zip";
        
        /// <summary>
        /// Fetched from the session on first use.
        /// </summary>
        private string _ServerUniqueKey;

        private string _UpdatesInfoPath = string.Empty;

        private string _PluginsPath = string.Empty;

        private string _PluginsCachePath = string.Empty;

        private ISession _Session;

        private ClientInformation _ClientInformation;

        /// <summary>
        /// Reads PluginsCachePath from the native registry view, then from the Wow6432Node view if
        /// the first key is missing. Any registry error is ignored and the path stays empty, which
        /// makes the path properties fall back to application data.
        /// </summary>
        public ClientPluginsUpdaterHelper(ISession session, ClientInformation clientInformation)
        {
            _Session = session;
            _ClientInformation = clientInformation;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DRAVODOR\\JalmeZo Client"))
                {
                    if (key != null)
                    {
                        // Null if the value is absent or is not a string; the path properties
                        // treat null like empty.
                        _PluginsCachePath = key.GetValue("PluginsCachePath") as string;
                    }
                    else
                    {
                        using (RegistryKey key2 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\DRAVODOR\\JalmeZo Client"))
                        {
                            if (key2 != null)
                            {
                                _PluginsCachePath = key2.GetValue("PluginsCachePath") as string;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public string ServerUniqueKey
        {
            get
            {
                // Fetched again on every read for as long as the server returns null or empty.
                if (string.IsNullOrEmpty(_ServerUniqueKey))
                {
                    _ServerUniqueKey = _Session.ServerSettings.ServerUniqueKey;
                }

                return _ServerUniqueKey;
            }
        }

        public UpdateState UpdateState
        {
            get
            {
                if (_Session == null)
                {
                    throw new InvalidOperationException();
                }

                // The hash of the last installed archive is written onto the shared
                // ClientInformation before the check, so the server can compare it, and GetUpdates
                // later sends the same data.
                if (String.IsNullOrEmpty(_ClientInformation.UpdateMD5Hash))
                {
                    _ClientInformation.UpdateMD5Hash = _LoadArchiveHash();
                }

                UpdateState updateState = UpdateState.UpdateNotPresent;
                try
                {
                    updateState = _Session.ApplicationUpdater.CheckUpdates(_ClientInformation);
                }
                catch (ApplicationException)
                {
                    // An ApplicationException from the server check is reported as UpdateNotReady;
                    // other exceptions propagate to the caller.
                    updateState = UpdateState.UpdateNotReady;
                }

                return updateState;
            }
        }

        public string PluginsPath
        {
            get
            {
                // The lock makes concurrent first reads build the path and create the directory
                // only once.
                lock (this)
                {
                    if (string.IsNullOrEmpty(_PluginsPath))
                    {
                        string path = !string.IsNullOrWhiteSpace(_PluginsCachePath) ? _PluginsCachePath : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        _PluginsPath = System.IO.Path.Combine(path, DRAVODOR_ON_LINE, _ClientInformation.ClientType, ServerUniqueKey);
                        // Only the server-key folder is created here; the Plugins folder itself is
                        // left for the install step.
                        if (!System.IO.Directory.Exists(_PluginsPath))
                        {
                            System.IO.Directory.CreateDirectory(_PluginsPath);
                        }
                        _PluginsPath = System.IO.Path.Combine(_PluginsPath, "Plugins");
                    }

                    return _PluginsPath;
                }
            }
        }

        public string UpdatesInfoPath
        {
            get
            {
                lock (this)
                {
                    if (string.IsNullOrEmpty(_UpdatesInfoPath))
                    {
                        string path = !string.IsNullOrWhiteSpace(_PluginsCachePath) ? _PluginsCachePath : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        _UpdatesInfoPath = System.IO.Path.Combine(path, DRAVODOR_ON_LINE, _ClientInformation.ClientType, ServerUniqueKey);
                        if (!System.IO.Directory.Exists(_UpdatesInfoPath))
                        {
                            System.IO.Directory.CreateDirectory(_UpdatesInfoPath);
                        }
                        // Shares its parent folder with PluginsPath; InstallPlugins stores
                        // update.zip and its .md5 file here.
                        _UpdatesInfoPath = System.IO.Path.Combine(_UpdatesInfoPath, "Updates");
                    }

                    return _UpdatesInfoPath;
                }
            }
        }

        private string _LoadArchiveHash()
        {
            string hashArchiveFilePath = System.IO.Path.Combine(UpdatesInfoPath, System.IO.Path.ChangeExtension(UpdatesArchiveName, ".md5"));
            if (false == File.Exists(hashArchiveFilePath))
            {
                return String.Empty;
            }

            try
            {
                return File.ReadAllText(hashArchiveFilePath);
            }
            catch
            {
            }

            return String.Empty;
        }


        private System.IO.FileStream _LockFileStream;

        /// <summary>
        /// Unlike the plugin paths, always under application data, ignoring the registry cache
        /// path.
        /// </summary>
        public string _LockFile
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DRAVODOR_ON_LINE, _ClientInformation.ClientType, ServerUniqueKey, LockFileName);
            }
        }

        /// <summary>
        /// Deletes this instance's lock file first, so it returns true only when a lock file
        /// remains after deletion fails, such as while another process still holds it open.
        /// </summary>
        public bool _UpdateIsLocked
        {
            get
            {
                _RemoveUpdateLockFile();
                if (System.IO.File.Exists(_LockFile))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Closes this instance's open lock stream before deleting. All errors, including a missing
        /// file, are ignored.
        /// </summary>
        public void _RemoveUpdateLockFile()
        {
            try
            {
                if (_LockFileStream != null)
                {
                    _LockFileStream.Dispose();
                }

                System.IO.File.Delete(_LockFile);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The returned stream stays open until _RemoveUpdateLockFile, so the file is held for the
        /// whole update.
        /// </summary>
        public void _CreateUpdateLockFile()
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_LockFile));
            _LockFileStream = System.IO.File.Create(_LockFile);
        }
    }
}
