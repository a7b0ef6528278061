/*
 * Builds the server-side session of the module and wires the background sending machinery. The
 * constructor sets the thread culture from the solution culture, starts the EDMS and Digital
 * signature modules, runs the schema update and copies plugins. It then builds one chain of
 * collaborators: object processor, error notifier, reloader and acknowledgements, all feeding a
 * send queue that a timer polls. GetInterface hands out managers that share this session's single
 * WebRequestFactory, DepartmentFactory and SendQueue, so they reuse the same cached HTTP clients
 * and the same queue. Any exception during construction is traced and rethrown, so no session
 * object is returned.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using System;
  using System.Globalization;
  using System.Net;
  using System.Net.Http;
  using System.Threading;

  using Dravodor.JalmeZo.ApplicationServer;
  using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
  using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
  using Dravodor.JalmeZo.ApplicationServer.Licensing;
  using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
  using Dravodor.JalmeZo.ApplicationServer.VersionControl;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Ack;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Department;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Licensing;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Queue;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Queue.Reload;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Send;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Tasks;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Versioning;
  using Dravodor.JalmeZo.ExternalModules.Vchasno.Queue.DeliveryFail;
  using Dravodor.TemplateLibrary.Queue;
  using ISession = ApplicationServer.ISession;
  using Interfaces;

  /// <summary>
  ///   Реализация клиентской сессии внешнего модуля сервера "Вчасно".
  /// </summary>
  internal class ServerSession : ServerSessionBase
  {
    #region Константы

    /// <summary>
    /// Размер пакета отправки записей из хранилища очереди в память
    /// </summary>
    private const int _SEND_QUEUE_BLOCK_COUNT = 3;

    /// <summary>
    /// В минутах. Следующая попытка отправки записи из очереди через столько минут, если текущая попытка обработки была неудачной
    /// </summary>
    private const int _SEND_QUEUE_NEXT_ATTEMPT_MINUTES = 15;

    /// <summary>
    /// После настольких неудачных попыток запись из очереди будет изъята и обрабатываться отдельным процессом
    /// </summary>
    private const int _SEND_QUEUE_FAIL_TRHESHOLD = 5;

    #endregion Константы

    #region Объявления

    private ISession _Session;
    private ExternalModule _ExternalModule;

    private DepartmentFactory _DepartmentFactory;

    /// <summary>
    /// Очередь на обработку в подразделениях
    /// </summary>
    private SendQueue _SendQueue; 

    /// <summary>
    /// Таймер опроса очереди
    /// </summary>
    private QueueTimer _QueueTimer;

    /// <summary>
    /// The one factory passed to ObjectProcessor, TaskManager and DocumentManager, so all of them
    /// share its per-token HttpClient cache.
    /// </summary>
    private IWebRequestFactory _WebReqFactoryForSendAndDownload;

    protected CookieContainer _CookieContainer = new CookieContainer();

    #endregion Объявления

    #region Конструкторы

    /// <summary>
    ///   Конструктор.
    /// </summary>
    /// <param name="internalUserSession">Клиентская сессия внутреннего сервера.</param>
    /// <param name="externalModuleLS">Строка привязки к объектам приложения при
    ///                                открытии сессии пользователя модуля на клиенте.</param>
    /// <param name="externalModule">Внешний модуль серверной части "Вчасно. Документооборот".</param>
    public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS, ExternalModule externalModule)
        : base(internalUserSession, externalModuleLS)
    {
      try
      {
        ISession session = (ISession)internalUserSession;
        _Session = session;
        // GetCultureInfoByIetfLanguageTag throws on an unknown tag; that exception reaches the
        // catch below, is traced and stops session creation.
        CultureInfo cInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(session.LocalizationManager.SolutionCultureName);
        // Both cultures are set on the current thread, replacing the UI culture that
        // ExternalModule's constructor copied from CurrentCulture, so Resource strings and
        // formatting follow the solution language.
        Thread.CurrentThread.CurrentCulture = cInfo;
        Thread.CurrentThread.CurrentUICulture = cInfo;
        _ExternalModule = externalModule;

        // These modules are started first because SignatureManager later asks the "Digital
        // signature" module for its ISignatureUserProperties interface.
        ExternalModuleHelper.CreateAndStartExternalModules(session, TraceSources.Main.Instance,
            new[] { "EDMS", "Digital signature" });

        // The schema update finishes before any queue object is built below.
        new VersionUpdater(session, new SchemaLoader(session))
          .StartUpdate();
        
        // The wrapper swallows its own errors, so a failed plugin copy is only traced and does not
        // stop the session.
        _CopyPlugins();
        
        #region Создание очередей

        IObjectDataManager objectDataManager = session.ObjectDataManager;
        ITransactionManager transaction = session.TransactionManager;
        // A single DateSupplier is shared by the reloader, the processor and the queue, so they
        // all read time from the same source.
        DateSupplier dateSupplier = new DateSupplier();

        var httpClientHandlerForSendAndDownload = new HttpClientHandler
        {
          CookieContainer = _CookieContainer
        };
        IWebRequestFactory webReqFactoryForSendAndDownload = new WebRequestFactory();
        _WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload;

        DepartmentFactory departmentFactory = new DepartmentFactory(objectDataManager);
        _DepartmentFactory = departmentFactory;

        Queue.DeliveryFail.NonDelivered nonDelivered = new NonDelivered();
        ProcessingErrorNotify processingErrorNotify = new ProcessingErrorNotify(TraceSources.Main.Instance, nonDelivered);
        SendRecordLoader sendRecordLoader = new SendRecordLoader(objectDataManager);
        Reloader reloader = new Reloader(dateSupplier, objectDataManager, sendRecordLoader);
        AckManager ackManager = new AckManager(objectDataManager, transaction);

        ObjectProcessor objectProcessor = new ObjectProcessor(session, departmentFactory, ackManager, dateSupplier, TraceSources.Main.Instance, webReqFactoryForSendAndDownload);
        // The three constants are passed positionally as block size, retry delay in minutes and
        // failure threshold; swapping their order would still compile but change queue behaviour.
        _SendQueue = new SendQueue(objectProcessor, processingErrorNotify, reloader, dateSupplier, TraceSources.Main.Instance, _SEND_QUEUE_BLOCK_COUNT,
          _SEND_QUEUE_NEXT_ATTEMPT_MINUTES, _SEND_QUEUE_FAIL_TRHESHOLD);
        // Stored in a field so the timer stays referenced for as long as the session object lives.
        _QueueTimer = new QueueTimer(_SendQueue, 5,
           30, TraceSources.Main.Instance);
        #endregion
        TraceSources.Main.Instance.TraceInformation("Module started.");
      }
      catch (Exception exception)
      {
        TraceSources.Main.Instance.TraceError(exception.ToString());
        // A bare throw keeps the original stack trace after the error has been logged.
        throw;
      }
    }
    #endregion Конструкторы

    #region Методы

    /// <summary>
    /// Calls the base copy for this assembly's type and turns any exception into a trace entry, so
    /// the caller never sees a failure.
    /// </summary>
    private void _CopyPlugins()
    {
      try
      {
        _CopyPlugins(typeof(ServerSession));
      }
      catch (Exception exception)
      {
        TraceSources.Main.Instance.TraceError(exception.ToString());
      }
    }

    /// <summary>
    /// Matches the requested name against full interface type names and builds a new object on
    /// every call; any other name throws NotSupportedException. ModuleLicensing is built from
    /// InternalUserSession, the other managers from the userSession argument.
    /// </summary>
    public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
    {
      if (interfaceName == typeof(IModuleLicensing).FullName)
        return new ModuleLicensing((ISession)InternalUserSession);

      if (interfaceName == typeof(ITaskExecutor).FullName)
        return new TaskManager(userSession, _WebReqFactoryForSendAndDownload, _DepartmentFactory);

      if (interfaceName == typeof(Interfaces.IDocumentManager).FullName)
        return new DocumentManager(_Session, userSession, _WebReqFactoryForSendAndDownload, _DepartmentFactory);

      // The sending manager receives the same _SendQueue instance that _QueueTimer polls.
      if (interfaceName == typeof(Interfaces.IDocumentSendManager).FullName)
        return new DocumentSendManager(_Session, userSession, _SendQueue);

      throw new NotSupportedException();
    }
    #endregion Методы
  }
}
