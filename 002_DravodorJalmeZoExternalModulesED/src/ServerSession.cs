/*
 * Sets up one EDI server session. The constructor switches the thread culture to the solution's
 * culture, starts the modules this one depends on, runs the schema version update and copies
 * plugins. It then builds one object graph of loaders, processors, the send queue and its timer
 * over the session's object data manager. The long-lived pieces are kept in fields and shared by
 * every interface GetInterface hands out later. GetInterface matches the requested interface's
 * full type name and builds a new licensing, task, document manager or acceptance object on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.EDI.Ack;
using Dravodor.JalmeZo.ExternalModules.EDI.Ack.Incoming;
using Dravodor.JalmeZo.ExternalModules.EDI.Ack.Multiside;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.DocumentSigns;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FileSignsLoader;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FullPackFromRecords;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.P7Splitter;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SignsLoader;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SinglePackCreation;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.UserSigns;
using Dravodor.JalmeZo.ExternalModules.EDI.Document;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.PostProcessing;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.SignOnClient;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Answer;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Attaches;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.B64;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Kvt;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Ready;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.RecordParentDocument;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.UserGroup;
using Dravodor.JalmeZo.ExternalModules.EDI.Licensing;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.DeliveryFail;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Record;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Reload;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logger;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logging;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Make;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Attach;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Logging;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.NotifyByRouteTask;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Preprocess;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Processors;
using Dravodor.JalmeZo.ExternalModules.EDI.Versioning;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
    internal class ServerSession : ServerSessionBase
    {
        #region Fields

        /// <summary>
        /// These send queue settings go to the SendQueue constructor in this order, after the date
        /// supplier and the trace source.
        /// </summary>
        const int _SEND_QUEUE_BLOCK_COUNT = 3;
        const int _SEND_QUEUE_NEXT_ATTEMPT_MINUTES = 15;
        const int _SEND_QUEUE_FAIL_TRHESHOLD = 5;

        #endregion Fields

        #region Properties

        private ExternalModule _ExternalModule;
        private ITaskFactory _DocumentsTaskFactory;
        private IRecordCreator _RecordCreator;
        private SendQueue _SendQueue;
        private QueueTimer _QueueTimer;
        private DepartmentFactory _DepartmentFactory;
        private IXMLBodyAndPDFCreator _XMLBodyAndPDFCreator;
        private IFilesWithSignatures2 _FilesWithSignatures;
        private IDigitalSignLoader _DigitalSignLoader;
        private IFileSignaturesLoader _FileSignaturesLoader;
        private IB64FileBody _Base64File;
        private IDecryptor _Decryptor;
        private JalmeZo.ApplicationServer.ISession _Session;
        private IIncomingFromEDIDocumentLoader _IncomingEDIDocumentLoader;
        private IDocumentPostAcceptProcessing _DocumentPostAcceptProcessing;
        /// <summary>
        /// This client has a five-minute timeout and is used for ordinary requests: XML/PDF
        /// creation, object processing, document managers, receipts, answers and package splitting.
        /// </summary>
        private HttpClient _HttpClient;
        /// <summary>
        /// This client has a two-hour timeout and is used only to download incoming documents.
        /// </summary>
        private HttpClient _HttpClientLongRunning;
        private SyncManager _SyncManager;
        private ISendLogger _SendLogger;
        /// <summary>
        /// Both HTTP clients use this container through their shared handler, so a cookie set by a
        /// response on either client is also sent by the other.
        /// </summary>
        protected CookieContainer _CookieContainer = new CookieContainer();

        #endregion Properties

        #region Instanse members

        public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS, ExternalModule externalModule): base(internalUserSession, externalModuleLS)
        {
            try
            {
                var session = (JalmeZo.ApplicationServer.ISession)internalUserSession;
                _Session = session;

                // The solution culture name is read as an IETF language tag. Culture and UI
                // culture are set only on the thread running this constructor.
                var cultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(session.LocalizationManager.SolutionCultureName);
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;

                _ExternalModule = externalModule;

                // The EDMS and digital signature modules are started before any of this module's
                // own services are built.
                ExternalModuleHelper.CreateAndStartExternalModules(session, TraceSources.Main.Instance, new[] { "EDMS", "Digital signature" });

                //====== Updating
                var updater = new VersionUpdater(session, new SchemaLoader(session));
                // The schema update is started after the dependent modules and before any EDI
                // service below is constructed.
                updater.StartUpdate();

                _CopyPlugins();

                // One handler backs both clients, so they share its cookie container; only their
                // timeouts differ.
                var httpClientHandler = new HttpClientHandler() { CookieContainer = _CookieContainer };

                _HttpClient = new HttpClient(httpClientHandler);
                _HttpClient.Timeout = new TimeSpan(hours: 0, minutes: 5, seconds: 0);

                _HttpClientLongRunning = new HttpClient(httpClientHandler);
                _HttpClientLongRunning.Timeout = new TimeSpan(hours: 2, minutes: 0, seconds: 0);

                var om = session.ObjectDataManager;
                var tm = session.TransactionManager;

                // One date supplier is shared by route notification, the object processor, the
                // reloader and the send queue.
                var dates = new DateSupplier();

                // The decryptor is kept in a field because document managers get it later, as well
                // as the department factory built here.
                _Decryptor = new Decryptor(session.AccessControlManager);

                var syncManager = new SyncManager(session);
                _SyncManager = syncManager;

                // Every lookup resolves departments through this one factory: the task factory,
                // the object processor, document managers and the acceptance client's department
                // lookup.
                var departmentFactory = new DepartmentFactory(om, _Decryptor, syncManager);
                _DepartmentFactory = departmentFactory;

                _IncomingEDIDocumentLoader = new IncomingFromEDIDocumentLoader(om);
                _DocumentPostAcceptProcessing = new DocumentPostAcceptProcessing(session);

                // One signature loader is shared by the accepted-ack manager and the file
                // signatures loader.
                _DigitalSignLoader = new DigitalSignLoader(om);

                // The same attach creator serves document processing and acknowledgement
                // processing, and IncomingPreProcessor combines the two for incoming items.
                var attachCreator = new AttachCreator(session);

                var documentProcessor = new DocumentProcessor(session, attachCreator);

                var legalDocumentManager = new RecordDocument(om);
                var notificationCreator = new AcceptedAckManager(om, _DigitalSignLoader, session.WorkablingMonitoring);
                var rep = new RecordUserAndDocumentLoader(om);
                var notifyUser = new NotifyUserByRouteTask(session, rep, dates);

                var acknowledgementProcessor = new AcknowledgementProcessor(session, attachCreator,
                                                                          legalDocumentManager, notificationCreator, notifyUser);

                var incomingPreProcessor = new IncomingPreProcessor(documentProcessor, acknowledgementProcessor);

                var recieveLogger = new RecieveLogger();
                // An existing folder named by the debug environment variable replaces the network
                // downloader. Otherwise the helper returns null, and the real downloader is built
                // with the two-hour client.
                IIncomingDocumentsDownloader incomingDocsDownloader = _GetDebugIncomingDownloader(_HttpClientLongRunning);
                if (incomingDocsDownloader == null)
                    incomingDocsDownloader = new IncomingDocumentsDownloader(recieveLogger, _HttpClientLongRunning);

                var fileNamesFromRecord = new UniqueFileNamesFromRecords(om);
                var fileNamesSourceLoader = new UniqueFileNamesSourceLoader(om, fileNamesFromRecord);

                // The task factory joins the incoming side: downloader, preprocessor, departments,
                // sync manager and unique file name loader. It is exposed later only through the
                // task executor interface.
                _DocumentsTaskFactory = new DocumentsTaskFactory(om, syncManager, departmentFactory, incomingPreProcessor,
                                                                            incomingDocsDownloader, fileNamesSourceLoader);

                _RecordCreator = new RecordCreator();

                var documentPropFactory = new DocumentPropertiesFactory(om);

                var datasetCreator = new DatasetCreator(om);

                _Base64File = new B64FileBody(om);

                _FileSignaturesLoader = new FileSignaturesLoader(om, _DigitalSignLoader);

                _FilesWithSignatures = new FilesWithSignatures2(om, _FileSignaturesLoader);
                // SenderLogger here and SendLogger below are separate instances. The first goes to
                // the XML/PDF creator; the second goes to the client signature and, through the
                // field, to each acceptance client.
                var senderLogger = new SenderLogger();
                _XMLBodyAndPDFCreator = new XMLBodyAndPDFCreator(om, documentPropFactory, datasetCreator, _Base64File, senderLogger, _HttpClient);

                var sidesProcessor = new SideRecordsPropertiesApplier();

                var acknowledgementManager = new AckManager(om, tm, sidesProcessor);

                var sendLogger = new SendLogger();
                var signer = new EdiSenderClientSignature(sendLogger);
                _SendLogger = sendLogger;

                var objectProcessor = new ObjectProcessor(departmentFactory, signer, acknowledgementManager, dates, TraceSources.Main.Instance, _HttpClient);

                var delivery = new NonDelivered();

                var processingErrorProducer = new ProcessingErrorNotify(TraceSources.Main.Instance, delivery);

                // The reloader loads send records through sendRecordLoader, which in turn uses the
                // full pack loader.
                var fullpackLoader = new FullpackFromSendRecordLoader(om);
                var sendRecordLoader = new SendRecordLoader(om, fullpackLoader);
                var reloader = new Reloader(dates, om, sendRecordLoader);

                // The object processor, the error notifier and the reloader are the collaborators
                // given to the queue, together with the three settings constants.
                _SendQueue = new SendQueue(objectProcessor, processingErrorProducer, reloader,
                                                   dates, TraceSources.Main.Instance, _SEND_QUEUE_BLOCK_COUNT, 
                                                   _SEND_QUEUE_NEXT_ATTEMPT_MINUTES, _SEND_QUEUE_FAIL_TRHESHOLD);

                // The timer and every document manager get this same SendQueue instance, so
                // documents sent from any client go into one queue.
                _QueueTimer = new QueueTimer(_SendQueue, 5, 30, TraceSources.Main.Instance);

                // Reads the library object's char code and template owner code. The block runs
                // only when exactly two properties come back.
                var props = session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID, new[] { Library.Attributes.CharCode.Tag, Library.Attributes.TmplOwnerCode.Tag });
                if (props != null && props.Length == 2)
                {
                    var set = new List<DS.ObjectProperty>();

                    // A property gets its fixed value only when its returned tag differs from the
                    // tag requested. Any such values are written together in one SetProperties
                    // call, and nothing is written when both tags match.
                    if (!DS.TPropertyTagExtensions.IsEquals(props[0].PropertyTag, Library.Attributes.CharCode.Tag))
                        set.Add(ObjectPropertyBuilder.Create("MULTIDOC", Library.Attributes.CharCode.Tag));
                    if (!DS.TPropertyTagExtensions.IsEquals(props[1].PropertyTag, Library.Attributes.TmplOwnerCode.Tag))
                        set.Add(ObjectPropertyBuilder.Create("311131113", Library.Attributes.TmplOwnerCode.Tag));

                    if (set.Count > 0)
                        session.ObjectDataManager.SetProperties(Library.Objects.LibraryOID, set.ToArray());
                }


                TraceSources.Main.Instance.TraceInformation("Module started.");
            }
            catch (System.Exception ex)
            {
                // The full exception text is traced and the exception is rethrown with its
                // original stack, so session construction fails.
                TraceSources.Main.Instance.TraceError(ex.ToString());
                throw;
            }
        }

        /// <summary>DEBUG!!!!</summary>
        IIncomingDocumentsDownloader _GetDebugIncomingDownloader(HttpClient httpClient)
        {
            IIncomingDocumentsDownloader result = null;
            // When the variable is unset or empty, or names a folder that does not exist, the
            // method returns null.
            string path = Environment.GetEnvironmentVariable("EDI_DEBUG_INCOMING_DOCUMENTS_JSON_FOLDER");
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                TraceSources.Main.Instance.TraceInformation($"DEBUG - завантаження документів НЕ відбувається, беремо json-файли з папки: {path}");
                result = new IncomingDocumentsDownloaderForDebugJson(path, httpClient);
            }
            return result;
        }

        private void _CopyPlugins()
        {
            try
            {
                _CopyPlugins(typeof(ServerSession));
            }
            catch (Exception err)
            {
                // Copy errors are traced and swallowed, so the session keeps starting without the
                // plugins.
                TraceSources.Main.Instance.TraceError(err.ToString());
            }
        }

        public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
        {
            // Interfaces are matched by their full type name string. Each branch builds a new
            // object, and any other name throws NotSupportedException.
            if (interfaceName == typeof(JalmeZo.ApplicationServer.Licensing.IModuleLicensing).FullName)
                return new ModuleLicensing((JalmeZo.ApplicationServer.ISession)this.InternalUserSession);

            if (interfaceName == typeof(JalmeZo.ApplicationServer.Managment.TaskManager.ITaskExecutor).FullName)
                return new TaskManager(_DocumentsTaskFactory);

            // The document manager gets both the module's constructor session and the caller's
            // session. Validators and the signature loader are built from the caller's object data
            // manager; the queue, the creators and the department factory are the shared
            // instances.
            if (interfaceName == typeof(IDocumentManager).FullName)
            {
                var session = (JalmeZo.ApplicationServer.ISession)userSession;
                var om = session.ObjectDataManager;


                var userGroupValidator = new UserGroupValidator(session.AccessControlManager.UserManagment);

                var correspondentsSendValidator = new CorrespondentsSendValidator(om);

                var docSigLoader = new DocumentDigitalSignaturesLoader(new UserSignsLoader(om, _FileSignaturesLoader));

                return new Document.Manager(_Session, session, _Decryptor, _RecordCreator,_SendQueue, _DepartmentFactory,
                    _XMLBodyAndPDFCreator, _FilesWithSignatures, correspondentsSendValidator, userGroupValidator, docSigLoader, _HttpClient);
            }


            if (interfaceName == typeof(IDocumentAcceptanceClient).FullName)
            {
                var session = (JalmeZo.ApplicationServer.ISession)userSession;
                var om = session.ObjectDataManager;
                var mm = session.MessagingManager;

                // The department is chosen by the user the caller acts as, and its URL becomes the
                // endpoint of the signing package splitter.
                var groupId = session.AccessControlManager.RoleManager.ActAsUserOID;
                var department = _DepartmentFactory.GetDepartment(groupId);

                var kvtMaker = new KvtMaker(_HttpClient);
                var answerSender = new AnswerSender(_HttpClient);
                var filesLoader = new FilesIncomingFromEDILoader(om);

                var userSignsLoader = new UserSignsLoader(om, _FileSignaturesLoader);

                var registrationValidator = new RegistrationValidator(om);

                var signPackageSplitter = new SinglePackRequestSplitter(_HttpClient, department.URL);

                return new DocumentAcceptanceClient(_Session, groupId, session.ObjectDataManager, mm, _IncomingEDIDocumentLoader, userSignsLoader, _FilesWithSignatures,
                    department, kvtMaker, answerSender, _Base64File, filesLoader, _DocumentPostAcceptProcessing, registrationValidator, signPackageSplitter,
                    _SendLogger);
            }
            throw new NotSupportedException();
        }

        #endregion Instanse members
    }
}
