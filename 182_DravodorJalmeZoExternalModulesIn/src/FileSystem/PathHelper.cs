/*
 * Chooses and prepares the root folder for the mail server's files and derives every working
 * folder from it. Initialize tries up to three roots in turn: the given path, a MailServer folder
 * inside the instance folder, then the server data folder. A root is accepted when it and its
 * required subfolders exist or can be created. FolderPathChanged is then raised so subscribers can
 * read the derived paths again, which are computed from MailServerPath on every access.
 */
using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.FileSystem
{
    internal class PathHelper
    {
        public event EventHandler FolderPathChanged;
        public PathHelper(ISession session)
        {
            _Session = session;
        }

        public void Initialize(string path)
        {
            bool validateErrorOccured = false;
            bool defaultValidationErrorOccured = false;

            // A null or empty path counts as a failed validation and goes straight to the default
            // folder.
            if (!String.IsNullOrEmpty(path))
            {
                MailServerPath = path;
                try
                {
                    _ValidateFoldersPaths();
                }
                catch (Exception ex)
                {
                    validateErrorOccured = true;
                    if (TransportLoggerFactory.Logger != null)
                        TransportLoggerFactory.Logger.WriteError(null,ex.ToString());
                }

            }
            else
                validateErrorOccured = true;

            if (validateErrorOccured)
            {
                MailServerPath = DefaultFolderPath;
                try
                {
                    _ValidateFoldersPaths();
                }
                catch (Exception ex)
                {
                    defaultValidationErrorOccured = true;
                    if (TransportLoggerFactory.Logger != null)
                        TransportLoggerFactory.Logger.WriteError(null,ex.ToString());
                }
            }

            // The third candidate has no further fallback: if it also fails, the error is only
            // logged and MailServerPath stays at the data folder.
            if (defaultValidationErrorOccured)
            {
                MailServerPath = ApplicationServer.ServerSettings.ServerDataFolder.ServerDataFolderPath;
                // Если не получилось создать папочку в инстанции, то создаем её в папке с данными
                try
                {
                    _ValidateFoldersPaths();
                }
                catch (Exception ex)
                {
                    if (TransportLoggerFactory.Logger != null)
                        TransportLoggerFactory.Logger.WriteError(null,ex.ToString());
                }
            }

            // Raised once per Initialize call whatever the outcome, so handlers cannot assume the
            // folders exist.
            _FireFolderPathChanged();

        }

        private void _FireFolderPathChanged()
        {
            if (FolderPathChanged != null)
                FolderPathChanged(this, System.EventArgs.Empty);
        }

        public string MailServerPath { get; private set; }

        /// <summary>
        /// Stops at the first folder that cannot be created and keeps any folders already created.
        /// InboundClientsQueuePath and ReceivedMessagesStorage are not among the folders created
        /// here.
        /// </summary>
        private void _ValidateFoldersPaths()
        {
            _ValidateFolderPath(MailServerPath);
            _ValidateFolderPath(BlackListPath);
            _ValidateFolderPath(WhiteListPath);
            _ValidateFolderPath(LogsPath);
            _ValidateFolderPath(BadMessagesPath);
            _ValidateFolderPath(QueuePath);
            _ValidateFolderPath(AddressBooksPath);
        }

        private void _ValidateFolderPath(string folderPath)
        {
            // CreateDirectory also creates missing parent folders. Its exceptions (denied access,
            // invalid path) go up to Initialize, which treats them as a failed candidate.
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
        }

        private string DefaultFolderPath
        {
            get
            {
                // Стандартный путь - в папочке инстанции.
                return Path.Combine(_Session.ServerSettings.InstanceFolderPath, "MailServer");
            }
        }

        #region Входящие и общие папочки

        public string BlackListPath
        {
            get { return Path.Combine(MailServerPath, "BlackList"); }
        }

        public string WhiteListPath
        {
            get { return Path.Combine(MailServerPath, "WhiteList"); }
        }

        public string LogsPath
        {
            get { return Path.Combine(MailServerPath, "Logs"); }
        }
        
        public string BadMessagesPath
        {
            get { return Path.Combine(MailServerPath, "BadMessages"); }
        }

        public String QueuePath
        {
            get
            {
                return Path.Combine(MailServerPath, "Queue");
            }
        }

        public String InboundClientsQueuePath
        {
            get
            {
                return Path.Combine(MailServerPath, "InboundClientsQueue");
            }
        }

        /// <summary>
        /// Placed under LogsPath rather than the root, so it moves with the logs folder.
        /// </summary>
        public String ReceivedMessagesStorage
        {
            get
            {
                return Path.Combine(LogsPath, "ReceivedMessages");
            }
        }

        public string AddressBooksPath
        {
            get { return Path.Combine(MailServerPath, "AddressBook"); }
        }
        #endregion

        private readonly ISession _Session;
    }
}
