/*
 * Runs one module session of the Internet mail transport on the application server. The
 * constructor updates the schema, creates default channels, loads the transport settings from the
 * mail server root object and starts the mail server service and the external account receiver.
 * The same settings are read again whenever a modified object of the watched category is reported
 * to this session as an event subscriber. GetInterface hands out suppliers by interface name, and
 * several controllers and holders are created on first access and kept. Dispose stops and releases
 * them under the same lock that guards lazy creation of the user address holder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.AutodetectSystem;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Certificates;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Channels;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InboundMessagesController;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Licensing;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.OutboundMessagesController;
using static Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.MailServer;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.FileSystem;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Tasks;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Versioning;
using Dravodor.TemplateLibrary;
using DS;
using DS.Events;
using SHS = Dravodor.JalmeZo.ApplicationServer.ServerSettings;
using MASMA = Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using TMS = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using System.Configuration;
using Dravodor.InternetMail.Settings;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
    #region ServerSession
    /// <summary>
    /// Session exemplar for the current user
    /// </summary>
    internal class ServerSession : ServerSessionBase, IObjectContainerNotifierEx2
    {
        #region Internal class EventManager
        
        /// <summary>
        /// Класс для наблюдения за событиями в системном контейнере wc
        /// </summary>
        private class EventManager: Manager
        {
            /// <summary>
            ///  Конструктор 
            /// </summary>
            /// <param name="serverSessionHolder">Системная сессия для данного пользователя</param>
            /// <param name="subscriptionName">Имя подписки</param>
            /// <param name="traceSource">Объект для вывода трассировочной информации</param>
            public EventManager( SessionHolder serverSessionHolder, string subscriptionName, TraceSource traceSource )
                    : base( serverSessionHolder, subscriptionName, traceSource )
            {}
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Created and started at the end of the constructor; disposed first in Dispose.
        /// </summary>
        private MailServerService _MailServerService;
        /// <summary>
        /// Guards the lazy creation in UsersAddresses and the whole cleanup in Dispose, so the
        /// address holder cannot be created while it is being disposed.
        /// </summary>
        private object _LockRoot = new object();

        #endregion

        #region Private constants

        /// <summary>
        /// Subscription name handed to the EventManager created in the constructor.
        /// </summary>
        private const string EventSubscriptionName = "Internet Mail transport"; 

        #endregion

        #region Private readonly fields

        /// <summary>
        /// Current user session
        /// </summary>
        private readonly ISession _Session;
        
        /// <summary>
        /// Helper, in whom file system path is stored.
        /// </summary>
        private readonly PathHelper _PathHelper;
        
        #endregion
        
        #region Private fields

        /// <summary>
        /// Object for logging
        /// </summary>
        private LoggerSMTPPOP3 _LoggerSMTPPOP3;

        /// <summary>
        /// For sending
        /// </summary>
        private OutboundMessagesController.OutboundMessagesController _OutboundMessagesController;
        
        /// <summary>
        /// For receiving
        /// </summary>
        private InboundMessagesController.InboundMessagesController _InboundMessagesController;

        /// <summary>
        /// For receiving for external accounts(non-jalmezo accounts)
        /// </summary>
        private ExternalAccountInbountMessagesController _ExternalAccountInbountMessagesController;

        /// <summary>
        /// Created on first read of UsersAddresses and disposed in Dispose.
        /// </summary>
        private UsersAddressesHolder _UsersAddresses;

        /// <summary>
        /// Alternate path to the folder wheree logging work.
        /// </summary>
        public string AlternatePathToServiceFolder
        {
            // Holds the last applied folder path; _LoadTransportSettings turns null into an empty
            // string on its first run and stores an empty string when the stored folder does not
            // exist.
            get;
            protected set;
        }

        /// <summary>
        /// True is allow upload only unreaded.
        /// </summary>
        public bool UploadOnlyUnreaded
        {
            // Written only by _LoadTransportSettings, which uses false when the stored value is
            // not a boolean.
            get;
            protected set;
        }

        /// <summary>
        /// True is allow deletion message by mail program.
        /// </summary>
        public bool AllowMessageDeletionViaPOP3
        {
            // Written only by _LoadTransportSettings, which uses false when the stored value is
            // not a boolean.
            get;
            protected set;
        }

        /// <summary>
        /// This flag enable debug mode for only one sended automessage.
        /// </summary>
        public bool DebugMessageMode
        {
            get
            {
                // The setting is read once per session object; later calls return the cached value
                // even if the configuration file changes.
                if (_DebugMessageMode != null) 
                {
                    return _DebugMessageMode.Value;
                }

                // Set to false before parsing, so a missing or unparsable value leaves the cache
                // at false and is not read again.
                _DebugMessageMode = false;

                try
                {
                    // Convert.ToBoolean accepts only "true" or "false" in any case and throws
                    // FormatException otherwise; that exception is logged by the catch below.
                    var debugMode = ConfigurationManager.AppSettings["Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.DebugMessageMode"];
                    if (!string.IsNullOrEmpty(debugMode) && Convert.ToBoolean(debugMode))
                    {
                        _DebugMessageMode = true; 
                    }
                }
                catch (Exception ex)
                {
                    TransportLoggerFactory.Logger.WriteError(null, ex.ToString());
                }

                return _DebugMessageMode.Value;
            }
        }
        private bool? _DebugMessageMode;

        /// <summary>
        /// Session initialize.
        /// </summary>
        private void _InitSession()
        {
            // Settings must be loaded before the services start, because loading sets the check
            // interval and connection timeout on the external account controller.
            _LoadAllSettings();
            _StartServices();
        }

        /// <summary>
        /// Released and set to null in Dispose, after which EventsManager returns null.
        /// </summary>
        private EventManager _EventsManager;

        public IPersistentEventsManager EventsManager
        {
            get
            {
                return _EventsManager;
            }
        }

        private void _StartServices()
        {            
            // Reading the property creates the controller on first use, so this call also builds
            // it.
            ExternalAccountInbountMessagesController.Start();
        }

        private void _StopServices()
        {
            // Same lazy property as in _StartServices; it returns the controller started there.
            ExternalAccountInbountMessagesController.Stop();
        }

        private void _LoadAllSettings()
        {
            _LoadTransportSettings();
        }

        private void _LoadTransportSettings()
        {
            // The returned array follows the order of the tags requested here, so each index below
            // stands for one setting: 0 check interval, 1 connection timeout, 2 upload only
            // unread, 3 allow POP3 deletion, 4 alternate folder, 5 logging type, 6 error timeout,
            // 7 resend count, 8 resend time, 9 delegated sending.
            var values = _Session.ObjectDataManager.GetProperties(Schema.MailServer.Objects.MailServerRootOID, new[]
            {
                Attributes.CheckInterval.Tag,
                Attributes.ConnectionTimeout.Tag,
                Attributes.UploadOnlyUnreaded.Tag,
                Attributes.AllowMessageDeletionViaPOP3.Tag,
                Attributes.AlternatePathToServiceFolder.Tag,
                Attributes.TypeOfLoggingProtocol.Tag,
                Attributes.ErrorTimeOut.Tag,
                Attributes.ResendQueueCount.Tag,
                Attributes.ResendQueueTimeout.Tag,
                Attributes.AllowDelegatedSendingMessages.Tag
            });
            // AlternatePathToServiceFolder
            var alternatePath = string.Empty;

            // On the first run the property is still null, so the comparison below works against
            // an empty string; an unset folder then counts as no change.
            if (AlternatePathToServiceFolder == null)
                AlternatePathToServiceFolder = string.Empty;

            // A missing folder is only remembered here and reported after the logger is
            // initialized below, because the logger's path depends on the folder chosen.
            string notExistingFolderPath = null;
            // A value of any other type, for example an error for an absent property, leaves
            // alternatePath empty so the default location is used.
            if (values[4].Value.Discriminator == DS.ptString8.ConstVal)
            {
                var path = values[4].Value.GetstrVal();
                if (Directory.Exists(path))
                    alternatePath = values[4].Value.GetstrVal();
                else
                {
                    notExistingFolderPath = path;
                    alternatePath = string.Empty;
                }
            }
            var needUpdateAddressBookPath = false;
            // if changed, update path:
            if (string.Compare(AlternatePathToServiceFolder, alternatePath) != 0)
            {
                // Recorded so the address book path on the server settings object is updated only
                // after the path helper has recomputed its paths.
                needUpdateAddressBookPath = true;
                AlternatePathToServiceFolder = alternatePath;
            }

            // The path helper and the transport logger are initialized on every call, so a changed
            // folder takes effect for logs even without a restart.
            _PathHelper.Initialize(alternatePath);
            TransportLoggerFactory.Initialize(_PathHelper.LogsPath);
            if (!string.IsNullOrEmpty(notExistingFolderPath))
                TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Path '{0}' does not exist. Check path or create folder.", notExistingFolderPath));

            // if changed, write info to log:
            if (needUpdateAddressBookPath)
            {
                TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"AlternatePathToServiceFolder\" changed to: {0}", alternatePath));
                // When the path helper yields no address book path the stored folder property is
                // deleted; otherwise it is overwritten with the new path.
                _UpdateServerAddressBookPath(string.IsNullOrEmpty(_PathHelper.AddressBooksPath));
            }
            // CheckInterval
            if (values[0].Value.Discriminator == DS.ptLong.ConstVal)
            {
                // The stored number is in seconds, so 300 gives a five minute interval.
                TimeSpan checkInterval = TimeSpan.FromSeconds(values[0].Value.GetlVal());

                // if changed, write info to log:
                if (!ExternalAccountInbountMessagesController.CheckInterval.Equals(checkInterval))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"CheckInterval\" changed to: {0}", checkInterval.ToString()));
                    ExternalAccountInbountMessagesController.CheckInterval = checkInterval;
                }
            }
            else
            {// Checknterval default = 10 minutes
                // Applied whenever the stored value is missing or not a long, so clearing the
                // setting switches back to ten minutes.
                TimeSpan checknterval = TimeSpan.FromMinutes(10);

                // if changed, write info to log:
                if (!ExternalAccountInbountMessagesController.CheckInterval.Equals(checknterval))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"CheckInterval\" changed to: {0}", checknterval.ToString()));
                    ExternalAccountInbountMessagesController.CheckInterval = checknterval;
                }
            }

            // ConnectionTimeout
            if (values[1].Value.Discriminator == DS.ptLong.ConstVal)
            {
                // The stored number is in seconds; 30 gives a thirty second timeout.
                TimeSpan connectionTimeout = TimeSpan.FromSeconds(values[1].Value.GetlVal());

                // if changed, write info to log:
                if (!ExternalAccountInbountMessagesController.ConnectionTimeout.Equals(connectionTimeout))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"ConnectionTimeout\" changed to: {0}", connectionTimeout.ToString()));
                    ExternalAccountInbountMessagesController.ConnectionTimeout = connectionTimeout;
                }
            }
            else
            {// Connection timeout default = 10 seconds
                // Applied whenever the stored value is missing or not a long.
                TimeSpan connectionTimeout = TimeSpan.FromSeconds(10);

                // if changed, write info to log:
                if (!ExternalAccountInbountMessagesController.ConnectionTimeout.Equals(connectionTimeout))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"ConnectionTimeout\" changed to: {0}", connectionTimeout.ToString()));
                    ExternalAccountInbountMessagesController.ConnectionTimeout = connectionTimeout;
                }
            }

            // UploadOnlyUnreaded
            if (values[2].Value.Discriminator == DS.ptBoolean.ConstVal)
            {
                bool uploadOnlyUnreaded = values[2].Value.GetbVal();

                // if changed, write info to log:
                if (!this.UploadOnlyUnreaded.Equals(uploadOnlyUnreaded))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"UploadOnlyUnreaded\" changed to: {0}", uploadOnlyUnreaded.ToString()));
                    this.UploadOnlyUnreaded = uploadOnlyUnreaded;
                }
            }
            else
            {// UploadOnlyUnreaded default = false
                // Because the property starts as false, the default produces no log entry on the
                // first load.
                bool uploadOnlyUnreaded = false;

                // if changed, write info to log:
                if (!this.UploadOnlyUnreaded.Equals(uploadOnlyUnreaded))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"UploadOnlyUnreaded\" changed to: {0}", uploadOnlyUnreaded.ToString()));
                    this.UploadOnlyUnreaded = uploadOnlyUnreaded;
                }
            }

            // AllowMessageDeletionViaPOP3
            if (values[3].Value.Discriminator == DS.ptBoolean.ConstVal)
            {
                bool allowMessageDeletionViaPOP3 = values[3].Value.GetbVal();

                // if changed, write info to log:
                if (!this.AllowMessageDeletionViaPOP3.Equals(allowMessageDeletionViaPOP3))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"AllowMessageDeletionViaPOP3\" changed to: {0}", allowMessageDeletionViaPOP3.ToString()));
                    this.AllowMessageDeletionViaPOP3 = allowMessageDeletionViaPOP3;
                }
            }
            else
            {// AllowMessageDeletionViaPOP3 default = false
                // Because the property starts as false, the default produces no log entry on the
                // first load.
                bool allowMessageDeletionViaPOP3 = false;

                // if changed, write info to log:
                if (!this.AllowMessageDeletionViaPOP3.Equals(allowMessageDeletionViaPOP3))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"AllowMessageDeletionViaPOP3\" changed to: {0}", allowMessageDeletionViaPOP3.ToString()));
                    this.AllowMessageDeletionViaPOP3 = allowMessageDeletionViaPOP3;
                }
            }

            // TypeOfLoggingProtocol
            if (values[5].Value.Discriminator == DS.ptLong.ConstVal)
            {
                // The raw number is kept as is here and only cast to LoggerModeEnum when the
                // SMTP/POP3 logger is initialized below.
                int typeOfLogging = values[5].Value.GetlVal();

                // if changed, write info to log:
                if (!TypeOfLoggingProtocol.Equals(typeOfLogging))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"TypeOfLoggingProtocol\" changed to: {0}", typeOfLogging.ToString()));
                    TypeOfLoggingProtocol = typeOfLogging;
                }
            }
            else
            {// TypeOfLogging default = 0
                // With the property starting at 0, the default produces no log entry on the first
                // load.
                int typeOfLogging = 0;

                // if changed, write info to log:
                if (!TypeOfLoggingProtocol.Equals(typeOfLogging))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"TypeOfLoggingProtocol\" changed to: {0}", typeOfLogging.ToString()));
                    TypeOfLoggingProtocol = typeOfLogging;
                }
            }


            // ErrorTimeOut
            if (values[6].Value.Discriminator == DS.ptLong.ConstVal)
            {
                int errorTimeOut = values[6].Value.GetlVal();

                // if changed, write info to log:
                if (!ErrorTimeOut.Equals(errorTimeOut))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"ErrorTimeOut\" changed to: {0}", errorTimeOut.ToString()));
                    ErrorTimeOut = errorTimeOut;
                }
            }
            else
            {// ErrorTimeOut default - 60
                // The property starts at 0, so on the first load without a stored value this
                // default is always logged as a change.
                int errorTimeOutDefault = 60;

                // if changed, write info to log:
                if (!ErrorTimeOut.Equals(errorTimeOutDefault))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"ErrorTimeOut\" changed to: {0}", errorTimeOutDefault.ToString()));
                    ErrorTimeOut = errorTimeOutDefault;
                }
            }

            // LoggerSMTPPOP3
            _LoggerSMTPPOP3.Initialize((LoggerModeEnum)this.TypeOfLoggingProtocol, _PathHelper.LogsPath);

            // QueueResendCount
            if (values[7].Value.Discriminator == DS.ptLong.ConstVal)
            {
                int queueResendCount = values[7].Value.GetlVal();

                // if changed, write info to log:
                if (!QueueResendCount.Equals(queueResendCount))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"QueueResendCount\" changed to: {0}", queueResendCount.ToString()));
                    QueueResendCount = queueResendCount;
                }
            }
            else
            {// QueueResendCount default - 10 times
                // The property starts at 0, so the first load without a stored value logs this
                // default as a change.
                int queueResendCountDefault = 10;

                // if changed, write info to log:
                if (!QueueResendCount.Equals(queueResendCountDefault))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"QueueResendCount\" changed to: {0}", queueResendCountDefault.ToString()));
                    QueueResendCount = queueResendCountDefault;
                }
            }

            // QueueResendTime
            if (values[8].Value.Discriminator == DS.ptLong.ConstVal)
            {
                int queueResendTime = values[8].Value.GetlVal();

                // if changed, write info to log:
                if (!QueueResendTime.Equals(queueResendTime))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"QueueResendTime\" changed to: {0}", queueResendTime.ToString()));
                    QueueResendTime = queueResendTime;
                }
            }
            else
            {// QueueResendTime default - 1800 second (30 minut)
                // The property starts at 0, so the first load without a stored value logs this
                // default as a change.
                int queueResendTimeDefault = 1800;

                // if changed, write info to log:
                if (!QueueResendTime.Equals(queueResendTimeDefault))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parametr \"QueueResendTime\" changed to: {0}", queueResendTimeDefault.ToString()));
                    QueueResendTime = queueResendTimeDefault;
                }
            }

            // AllowDelegatedSendingMessages
            if (values[9].Value.Discriminator == DS.ptBoolean.ConstVal)
            {
                var allowDelegatedSendingMessages = values[9].Value.GetbVal();

                // if changed, write info to log:
                if (!AllowDelegatedSendingMessages.Equals(allowDelegatedSendingMessages))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null,
                        string.Format("Parametr \"AllowDelegatedSendingMessages\" changed to: {0}",
                            allowDelegatedSendingMessages.ToString()));
                    AllowDelegatedSendingMessages = allowDelegatedSendingMessages;
                }
            }
            else
            {
                // With the property starting as false, the default produces no log entry on the
                // first load.
                const bool allowDelegatedSendingMessagesDefault = false;

                // if changed, write info to log:
                if (!AllowDelegatedSendingMessages.Equals(allowDelegatedSendingMessagesDefault))
                {
                    TransportLoggerFactory.Logger.WriteInformation(null,
                        string.Format("Parametr \"AllowDelegatedSendingMessages\" changed to: {0}",
                            allowDelegatedSendingMessagesDefault.ToString()));
                    AllowDelegatedSendingMessages = allowDelegatedSendingMessagesDefault;
                }
            }
        }

        /// <summary>
        /// Writes to the server settings object rather than the mail server root, so other parts
        /// reading that property see the address book folder chosen here.
        /// </summary>
        private void _UpdateServerAddressBookPath(bool removePath)
        {
            if (removePath)
            {
                _Session.ObjectDataManager.DeleteProperties(new [] { SHS.Schema.Settings.ObjectID },
                    new[] { new[] { GlobalAddressBook.Attributes.FabFolderPath.Tag } });
            }
            else
            {
                _Session.ObjectDataManager.SetProperties(SHS.Schema.Settings.ObjectID, new[]
                {
                    ObjectPropertyBuilder.Create(_PathHelper.AddressBooksPath, GlobalAddressBook.Attributes.FabFolderPath.Tag)
                });
            }
        }

        /// <summary>
        /// True is allow delegation sending messages.
        /// </summary>
        public bool AllowDelegatedSendingMessages
        {
            get;
            protected set;
        }

        /// <summary>
        /// The time when a message, that hasn't been sent due to errors, is to be resent.
        /// </summary>
        public int QueueResendTime
        {
            get;
            protected set;
        }

        /// <summary>
        /// The number of resendings before returning a message to the author.
        /// </summary>
        public int QueueResendCount
        {
            get;
            protected set;
        }

        /// <summary>
        /// Type of logger protocol mode.
        /// </summary>
        public int TypeOfLoggingProtocol
        {
            get;
            protected set;
        }

        /// <summary>
        /// Standard time out for error.
        /// </summary>
        public int ErrorTimeOut
        {
            get;
            protected set;
        }

        /// <summary>
        /// Lazily checks once whether the module named "Active Directory" exists and can be
        /// started; the answer is cached for the life of the session.
        /// </summary>
        internal bool IsNtlmSupported
        {
            get
            {
                // Locking makes concurrent first readers wait for one check, so the module is
                // started at most once from here.
                lock(this)
                {
                    if (_NtlmSupported == null)
                    {
                        // Stays false when the module is not found or when starting it throws
                        // anything other than AlreadyStarted; such errors are logged as warnings
                        // and never retried.
                        _NtlmSupported = false;
                        try
                        {
                            var singularModule = _Session.ExternalModulesManager.GetExternalModuleByName("Active Directory");
                            if (singularModule != null)
                            {
                                try 
                                {
                                    Session.ExternalModulesManager.StartExternalModule(singularModule.ObjectID);
                                    _NtlmSupported = true;
                                    return true;
                                }
                                catch (AlreadyStarted)
                                {
                                    _NtlmSupported = true;
                                    return true;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            TransportLoggerFactory.Logger.WriteWarning(null, ex.ToString());
                        }
                    }

                    return _NtlmSupported.Value;
                }
            }
        }
        private bool? _NtlmSupported;

        /// <summary>
        /// Get server interface
        /// </summary>
        /// <param name="userSession"></param>
        /// <param name="interfaceName"></param>
        /// <returns></returns>
        public override System.MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
        {
            // The task executor and licensing objects are new on every request; the names below
            // are matched exactly, and unknown names throw InterfaceRetrievingError.
            if (String.CompareOrdinal(interfaceName, typeof(ITaskExecutor).FullName) == 0)
            {
                return new TaskExecutor(this);
            }

            if (interfaceName == typeof(IModuleLicensing).FullName)
            {
                return new ModuleLicensing((ISession)InternalUserSession);
            }

            switch (interfaceName)
            {
                // Both names return the same supplier instance, created on the first request and
                // reused afterwards.
                case "Messaging Transports Supplier":
                case "Dravodor.JalmeZo.InternetMail.TransportSupplier":
                    if (_TransportProvidersSupplier == null)
                    {
                        _TransportProvidersSupplier = new TransportProvidersSupplier(this);
                    }
                    return _TransportProvidersSupplier;

                case "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier":
                    if (_TransportSecuritySupplier == null)
                    {
                        // Created on the first request and reused on later ones.
                        _TransportSecuritySupplier = new TransportSecuritySupplier(this);
                    }
                    return _TransportSecuritySupplier;

                case "Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier":
                    // Unlike the transport and security suppliers, this supplier and the two that
                    // follow are created anew on every request.
                    return new AutodetectSmtpPop3BoxSettingsSupplier(
                        this
                    );
                case "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ChannelsSupplier":
                    return new ChannelsSupplier();
                case "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InternetMailTransportSupplier":
                    return new InternetMailTransportSupplier(this);
                case "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.IUsersAddressesManager":
                    if (_UsersAddressesManager == null)
                    {
                        // Created on the first request and reused on later ones.
                        _UsersAddressesManager = new UsersAddressesManager(this);
                    }
                    return _UsersAddressesManager;
                default:
                    throw new EXT.InterfaceRetrievingError();
            }
        }

        public UsersAddressesHolder UsersAddresses
        {
            get
            {
                // Double-checked creation: the first check avoids the lock once the holder exists,
                // and the second stops a thread that waited on the lock from creating a second
                // holder.
                if (_UsersAddresses != null)
                    return _UsersAddresses;

                lock (_LockRoot)
                {
                    if (_UsersAddresses != null)
                        return _UsersAddresses;

                    _UsersAddresses = new UsersAddressesHolder(this);

                    return _UsersAddresses;
                }
            }
        }

        /// <summary>
        /// Cached by GetInterface for both transport supplier names.
        /// </summary>
        private TransportProvidersSupplier _TransportProvidersSupplier;

        private TransportSecuritySupplier _TransportSecuritySupplier;


        /// <summary>
        /// Cached by GetInterface for the users addresses manager name.
        /// </summary>
        private UsersAddressesManager _UsersAddressesManager;

        #endregion

        #region ctor.
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="internalUserSession"></param>
        /// <param name="externalModuleLocationString"></param>
        public ServerSession( FD.IUserSession internalUserSession, string externalModuleLocationString )
            : base( internalUserSession, externalModuleLocationString )
        {

            // The session passed in is cast to ISession here and in the next line; the cast throws
            // if it does not implement that interface.
            _Session = (ISession)internalUserSession;

            var serverSessionHolder = new SessionHolder((ISession)internalUserSession);

            var updater =
                new VersionUpdater(_Session,
                    new SchemaLoader(_Session));
            
            // Runs before anything else reads the module's schema objects, so the channels,
            // settings and tasks below see the updated schema.
            updater.StartUpdate();
         
            var miscProvider = new Channels.DefaultChannelsManager(this);

            // Default channels are created only when the channels manager reports that they are
            // needed.
            if (miscProvider.NeedCreateDefaultChannels)
                miscProvider.CreateDefaultChannels();


            // A null trace source is passed through to Manager.
            _EventsManager = new EventManager(serverSessionHolder, EventSubscriptionName, null);

            // The path helper and the SMTP/POP3 logger must exist before _InitSession, since
            // loading the settings initializes both.
            _PathHelper = new PathHelper(serverSessionHolder.Session);

            _LoggerSMTPPOP3 = new LoggerSMTPPOP3();
            _InitSession();

            // Logging is possible from here on, because _InitSession has initialized the transport
            // logger with the logs path.
            TransportLoggerFactory.Logger.WriteInformation(null, "Start");
            TransportLoggerFactory.Logger.WriteInformation(null, "->ServerSession.ServerSession ");
            // Subscribing after the settings are loaded means OnRowsModified only ever reloads
            // into fully built objects.
            _EventsManager.AddSubscriber( this );

            _MailServerService = new MailServerService(this);
            _MailServerService.Start();

            // Points the log archiving task at the current logs folder; the property is
            // overwritten only when reading it did not return an error value.
            var properties = _Session.ObjectDataManager.GetProperties(
                TMS.Objects.InternetMailLogsArchivingTask,
                new[] {
                          PropertyTags.PathToFolderAddedToArchive
                        }
            );

            if ((properties != null) && properties.Length > 0 && properties[0].Value.Discriminator != DS.ptError.ConstVal)
            {
                // Uses the static PathHelper member here, not the instance field initialized
                // above.
                _Session.ObjectDataManager.SetProperties(
                    TMS.Objects.InternetMailLogsArchivingTask,
                    new[]
                    {
                        ObjectPropertyBuilder.Create(PathHelper.LogsPath, PropertyTags.PathToFolderAddedToArchive)
                    }
                );
            }

            // Failures while copying plugins are logged and do not stop the session from being
            // created.
            _CopyPlugins();

            TransportLoggerFactory.Logger.WriteInformation(null, "<-ServerSession.ServerSession ");
        }
        #endregion

        private void _CopyPlugins()
        {
            try
            {
                // Passes this class's type to the base class overload, which does the copying.
                _CopyPlugins(typeof(ServerSession));
            }
            catch (Exception ex)
            {
                TransportLoggerFactory.Logger.WriteError(null, ex.ToString());
            }
        }
        
        /// <summary>
        /// Gets the mail server service.
        /// </summary>
        public MailServerService MailServerService
        {
            // Null after Dispose has released the service.
            get { return _MailServerService; }
        }

        /// <summary>
        /// Session 
        /// </summary>
        public ISession Session
        {
            get { return _Session; }
        }

        #region Properties
        /// <summary>
        /// Gets the moule for service's file system paths.
        /// </summary>
        public PathHelper PathHelper
        {
            get { return _PathHelper; }
        }

        /// <summary>
        /// Module for sending messages.
        /// </summary>
        public OutboundMessagesController.OutboundMessagesController OutboundMessagesController
        {
            get
            {
                // Created on first access and kept; the ?? form does not lock, so simultaneous
                // first readers are not serialized here.
                return _OutboundMessagesController ?? (_OutboundMessagesController = new OutboundMessagesController.OutboundMessagesController(this));
            }
        }

        /// <summary>
        /// Module for checking and upload of messages.
        /// </summary>
        public InboundMessagesController.InboundMessagesController InboundMessagesController
        {
            get
            {
                // Created on first access and kept, in the same way as the outbound controller.
                return _InboundMessagesController ?? (_InboundMessagesController = new InboundMessagesController.InboundMessagesController(this));
            }
        }

        /// <summary>
        /// Module for checking and upload of messages for external rules.
        /// </summary>
        public ExternalAccountInbountMessagesController ExternalAccountInbountMessagesController
        {
            get
            {
                // Created on first access; _StartServices during construction is normally the
                // first reader.
                return _ExternalAccountInbountMessagesController ?? (_ExternalAccountInbountMessagesController = new ExternalAccountInbountMessagesController(this));
            }
        }
        #endregion

        #region IObjectContainerNotifierEx members
        /// <summary>
        /// This method is called when non-container events occur
        /// </summary>
        /// <param name="events">Array of events</param>
        public void OnNonContainerEvents(_Event[] events)
        {

        }

        /// <summary>
        /// This method is called when rows are added to one or several containers
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs,
                OID[] newObjectCategoryOIDs, _Event[] events)
        {
          
        }

        /// <summary>
        /// This method is called when rows are deleted from one or several containers
        /// </summary>
        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs,
                                OID[] objectCategoryOIDs, _Event[] events)
        {
        }

        /// <summary>
        /// Evetn on change property
        /// </summary>
        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            // Any modified object in the watched category triggers a full reload of every
            // transport setting, not only the changed ones; the loop keeps scanning after a match.
            try
            {
                var transportSettingsChanged = false;
                foreach (var changedCategoryOID in objectCategoryOIDs)
                {
                    if (Category.OID.IsEquals(changedCategoryOID))
                        transportSettingsChanged = true;
                }

                if (transportSettingsChanged)
                    _LoadTransportSettings();
            }
            catch (Exception ex)
            {
                // Exceptions are logged as warnings so a failed reload does not escape into the
                // event delivery that called this method.
                TransportLoggerFactory.Logger.WriteWarning(null, ex.ToString());
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // For finalizer cleanup only the base class runs; managed members are left alone.
            if (!disposing)
            {
                base.Dispose(false);
                return;
            }
            lock (_LockRoot)
            {
                // The mail server service is released first, then the external account receiver is
                // stopped, before the controllers it may use are disposed.
                Disposable.TryDisposeAndClear(ref _MailServerService);
                _StopServices();

                if (this.InboundMessagesController != null)
                    Disposable.TryDisposeAndClear(ref _InboundMessagesController);

                if (this.OutboundMessagesController != null)
                    Disposable.TryDisposeAndClear(ref _OutboundMessagesController);

                // The logger and address holder go last among the members, after the services that
                // could still write logs or read addresses have stopped.
                Disposable.TryDisposeAndClear(ref _LoggerSMTPPOP3);
                Disposable.TryDisposeAndClear(ref _UsersAddresses);

                if (_EventsManager != null)
                {
                    // Unsubscribing before disposing the manager keeps events from reaching this
                    // session while it is being torn down.
                    _EventsManager.RemoveSubscriber(this); // remove notifier
                    _EventsManager.Dispose();
                    _EventsManager = null;
                }
            }
            base.Dispose(true);
        }

        internal ExternalMailServerAccountSettings GetExternalMailAccount(string address)
        {
            // Reading UsersAddresses creates the holder if needed; the first account whose address
            // matches ignoring case is returned, and null when none matches.
            foreach (var externalMailAccount in UsersAddresses.ExternalMailAccounts)
            {
                if (string.Compare(address, externalMailAccount.MailAddress, StringComparison.OrdinalIgnoreCase) == 0)
                    return externalMailAccount;
            }
            return null;
        }

        internal ExternalMailServerAccountSettingsIMAP GetExternalMailIMAPAccount(string address)
        {
            // Same lookup as GetExternalMailAccount, over the IMAP accounts: first
            // case-insensitive match, or null.
            foreach (var externalMailIMAPAccount in UsersAddresses.ExternalMailIMAPAccounts)
            {
                if (string.Compare(address, externalMailIMAPAccount.MailAddress, StringComparison.OrdinalIgnoreCase) == 0)
                    return externalMailIMAPAccount;
            }
            return null;
        }
    }
    #endregion
}
