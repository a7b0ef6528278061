/*
 * Loads the workabling monitoring settings once from the monitoring object and caches them until
 * SettingsChanged clears the cache. Load returns the cached instance under a read lock and
 * otherwise builds it under the write lock, so only one thread loads. The build reads six
 * attributes in the order of SettingsTags.SETTINGS_TAGS, decrypts the password and computes a
 * per-server folder for event files.
 */
using System;
using DS;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema.WorkablingMonitoring;
using Dravodor.TemplateLibrary.IO;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal class SettingsLoader : Disposable, ISettingsLoader
    {
        public const string WORKABLING_MONITORING = "WorkablingMonitoring";

        private ISettings _Settings;
        private ISessionFactory _SessionFactory;
        /// <summary>
        /// Created lazily on the first load and reused afterwards; _Load runs only under the write
        /// lock, so just one session is created.
        /// </summary>
        private ISession _Session;
        private System.Threading.ReaderWriterLockSlim _Lock = new System.Threading.ReaderWriterLockSlim();

        public SettingsLoader(ISessionFactory sessionFactory)
        {
            _SessionFactory = sessionFactory ?? throw new ArgumentNullException(nameof(sessionFactory));
        }

        /// <summary>Loads settings from data base</summary>
        /// <returns>The instance of <see cref="ISettings"/></returns>
        public ISettings Load()
        {
            _Lock.EnterReadLock();
            try
            {
                if (_Settings is object)
                {
                    return _Settings;
                }
            }
            finally
            {
                _Lock.ExitReadLock();
            }

            // Another thread may load the settings between leaving the read lock and entering the
            // write lock, hence the second check.
            _Lock.EnterWriteLock();
            try
            {
                if (_Settings is object)
                {
                    return _Settings;
                }

                _Settings = _Load();
                return _Settings;
            }
            finally
            {
                _Lock.ExitWriteLock();
            }
        }

        ISettings _Load()
        {
            if (_Session == null)
            {
                _Session = _SessionFactory.CreateInternalAdministrativeSession();
            }
            var properties = _Session.ObjectDataManager.GetProperties(Objects.WorkablingMonitoringOID, SettingsTags.SETTINGS_TAGS);

            // With no properties at all, default Settings are returned with Active false and no
            // folder, which callers treat as inactive.
            if (properties == null)
            {
                return new Settings();
            }

            bool active = false;
            string senderAddress = string.Empty;
            string recipientAddresses = string.Empty;
            string smtpServer = string.Empty;
            // Keeps -1 when no port is stored, which makes Settings.Valid false.
            int port = -1;
            string password = string.Empty;

            // Each index matches the tag order in SETTINGS_TAGS; an entry whose tag differs from
            // the requested one counts as missing and leaves the default.
            if (properties[0].PropertyTag.IsEquals(Attributes.Active.Tag))
            {
                active = properties[0].Value.GetbVal();
            }

            if (properties[1].PropertyTag.IsEquals(Attributes.SenderAddress.Tag))
            {
                senderAddress = properties[1].Value.GetstrVal();
            }

            if (properties[2].PropertyTag.IsEquals(Attributes.RecipientAddresses.Tag))
            {
                recipientAddresses = properties[2].Value.GetstrVal();
            }

            if (properties[3].PropertyTag.IsEquals(Attributes.SMTPServer.Tag))
            {
                smtpServer = properties[3].Value.GetstrVal();
            }

            if (properties[4].PropertyTag.IsEquals(Attributes.Port.Tag))
            {
                port = properties[4].Value.GetlVal();
            }

            if (properties[5].PropertyTag.IsEquals(Attributes.UserPassword.Tag))
            {
                var encryptedPassword = properties[5].Value.GetbinVal();
                // The stored password is binary and is decrypted with the session factory before
                // use.
                password = PasswordChanger.Decrypt(_SessionFactory, encryptedPassword);
            }
            var userSession = (FD.IUserSession)_Session;
            var filesLogPath = _GetFilesLogPath(userSession);

            return new Settings(filesLogPath, active, senderAddress, recipientAddresses, smtpServer, port, password);
        }

        /// <summary>
        /// Combines the organization temp folder, WorkablingMonitoring and the server name, and
        /// creates that folder if absent. Any failure returns null, after which the queue skips
        /// reloads and the file storage throws.
        /// </summary>
        string _GetFilesLogPath(FD.IUserSession session)
        {
            try
            {
                var serverName = session.AccessRoot.ServerName;
                var filesLogPath = System.IO.Path.Combine(TempFolder.GetOrgTempFolder("Dravodor-On-Line"), SettingsLoader.WORKABLING_MONITORING, serverName);

                if (!System.IO.Directory.Exists(filesLogPath))
                {
                    System.IO.Directory.CreateDirectory(filesLogPath);
                }
                return filesLogPath;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Method is called when the settings are changed</summary>
        public void SettingsChanged()
        {          
            // Clearing under the write lock makes the next Load read the database again, reusing
            // the existing session.
            _Lock.EnterWriteLock();
            try
            {
                _Settings = null;
            }
            finally
            {
                _Lock.ExitWriteLock();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Lock.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
