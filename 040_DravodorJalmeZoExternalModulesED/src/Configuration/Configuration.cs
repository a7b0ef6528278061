/*
 * Builds and starts the routing-documents module for one session. The constructor first runs the
 * schema version update, task initialization and a series of license checks. It then creates the
 * shared caches, task type manager, task delivery and notification pieces, and hands those same
 * instances to the processors and controllers that need them. It also sets up a timed close-point
 * queue, adds execution-status handling only when that license is enabled, and finally starts the
 * controllers. Dispose releases the components roughly in reverse order and destroys the shared
 * user and department caches.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.AllPoints;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.CopyReference;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.DifferenceBetweenReportAndPeriod;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.ReadByUser;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.StepClose;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.PublicationOfDocumentInFolder;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Close;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryEvents;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ObjectIsUser;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ReadStatus;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.RemovedBy;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.UsersInbox;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified.DueDateModify;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Templates;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Approach;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Overdue;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Send;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Settings;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Notifications.Subscriber;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TaskHiddenProps;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Versioning;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Queue;
using ITaskTypesCacheReload = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ITaskTypesCacheReload;
using TaskTypeManager = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.TaskTypeManager;
using qc = Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue;
using qti = Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Configuration
{
  /// <summary>
  /// The class is not partial, so its whole lifetime is the constructor below plus one Dispose call
  /// through the Disposable base.
  /// </summary>
  internal class Configuration : Disposable
  {
    /// <summary>
    /// Passed to nearly every component the constructor builds.
    /// </summary>
    private ISession _Session;
    /// <summary>
    /// Used only by SchemaLoader during the schema version update.
    /// </summary>
    private readonly string _ServerInstanceName;

    private Routes.Notifications.Processor _NotificationsProcessor;
    private Routes.AllPoints.Processor _AllPointsProcessor;
    private Routes.Tasks.Processor _TasksProcessor;
    private Routes.Templates.Processor _TemplatesProcesor;
    private Routes.PublicationOfDocumentInFolder.Processor _PublicationOfDocumentInFolderProcessor;
    private Routes.CopyReference.Processor _CopyReferenceProcessor;

    /// <summary>
    /// Internal fields let other code in the assembly reach these instances. Each holds the same
    /// object the constructor also wires into other components; for example, _NotificationCreator
    /// is the NotificationCreator given to SelfRoutingSubscriber, StepCloseProcessor and the
    /// notifications processor.
    /// </summary>
    internal Routes.Notifications.INotificationCreator _NotificationCreator;
    internal Routes.Tasks.TaskInternalManager _TaskInternalManager;
    internal Routes.Tasks.UsersInbox.IUsersInboxFolders _UsersInboxFolders;
    internal Routes.Tasks.TaskNotifier _TaskNotifier;
    internal Notifications.NotificationInternalManager _NotificationInternalManager;

    /// <summary>
    /// These task-notification pieces are created here but never started or disposed by this class.
    /// _NotificationsSender holds the same _NotificationInternalManager the notifications
    /// controller uses.
    /// </summary>
    internal Tasks.Notifications.Settings.ISettingsLoader _SettingsLoaderForTaskNotifications;
    internal Tasks.Notifications.Approach.IApproachRestricts _ApproachRestricts;
    internal Tasks.Notifications.Overdue.IOverdueRestricts _OverdueRestricts;
    internal Tasks.Notifications.Send.INotificationsSender _NotificationsSender;
    internal Tasks.Notifications.Subscriber.ISelfRoutingSubscriber _SelfRoutingSubscriber;

    private Routes.Tasks.ChangeExecutorController _ChangeExecutorController;
    private Notifications.Controller _NotificationsController;
    private EventBasedManagement _EventBasedManagement;
    private Versioning.Controller _VersioningController;
    private Routes.DifferenceBetweenReportAndPeriod.Controller _DifferenceController;
    private Routes.ExecutionStatus.ExecutionStatusController _ExecutionStatusController;
    private Routes.ExecutionStatus.ExecutionStatusProcessor _ExecutionStatusProcessor;

    /// <summary>
    /// Dispose does not dispose these references; it calls the static Destroy on each cache type
    /// instead.
    /// </summary>
    private UsersCache _UsersCacheRef;
    private DepartmentsCache _DepartmentsCacheRef;


    /// <summary>
    /// The timer is built over the queue, so Dispose releases the timer before the queue.
    /// </summary>
    private QueueTimer _QueueForPointCloseTimer;
    private qc.QueueForPointClose _QueueForPointClose;

    /// <summary>
    /// Kept so Dispose can release the delivery event controller that TaskDelivery and
    /// TaskInternalManager both received.
    /// </summary>
    private Routes.Tasks.DeliveryEvents.ITaskDeliveryEventController _TaskDeliveryEventController;

    /// <summary>
    /// The same TaskDelivery instance that NotificationCreator, ChangeExecutorController and the
    /// tasks processor receive.
    /// </summary>
    internal Routes.Tasks.ITaskDeliveryInternal _TaskDeliveryInternal;

    public Configuration(
      ISession session,
      string serverInstanceName
      )
    {
      _Session = session;
      _ServerInstanceName = serverInstanceName;

      var obj = session.ObjectDataManager;
      var amgr = session.AccessControlManager;

      // Schema update, task initialization and every Validate call run before any component
      // exists. An exception from any of them leaves the constructor, so nothing is built or
      // started.
      new VersionUpdater(
        _Session,
        new SchemaLoader(
          _Session,
          _ServerInstanceName
        )
      ).StartUpdate();
      var tasksLoader = new Tasks.TasksInitializer(_Session.ObjectDataManager);
      tasksLoader.InitializeTasks();

      new TasksRedirect(_Session).Validate();
      new ActingUsersInWorkflowPoints(session.LicensingManager, obj).Validate();
      new RestrictFreeRouting(session.LicensingManager, obj).Validate();
      // Kept in a variable, unlike the other license checks, because its Enabled flag decides
      // further down whether execution-status handling is built.
      var executionStatusLicensing = new Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing.WorkflowExecutionStatus(session.LicensingManager, obj);
      executionStatusLicensing.Validate();
      new RoutingRequiresDigitSign(session.LicensingManager, obj).Validate();

      // A single instance shared by NotificationCreator and the all-points processor.
      var taskHiddenProperties = new TaskHiddenProperties(obj);

      // Both caches are shared instances built with the session that asks first; Dispose releases them,
      // so a restarted module builds them again with its own session.
      _UsersCacheRef = UsersCache.GetCurrentInstance(_Session);
      _DepartmentsCacheRef = DepartmentsCache.GetCurrentInstance(_Session);

      var taskTypeManager = new TaskTypeManager(_Session);
      // The same object viewed through its reload interface. TaskTypesReload therefore reloads the
      // very manager that delivery, self-routing subscription, point closing and the task-modified
      // processor use.
      ITaskTypesCacheReload taskTypesReloader = taskTypeManager;
      var belongToUser = new Routes.Tasks.ObjectIsUser.BelongToUser(amgr);
      // belongToUser is shared by read-status-on-delivery and due-date-modified handling.
      var readStatusOnDelivery = new Routes.Tasks.ReadStatus.ReadStatusOnDelivery(obj, belongToUser);

      var taskDeliveryEventController = new Routes.Tasks.DeliveryEvents.TaskDeliveryEventController();
      _TaskDeliveryEventController = taskDeliveryEventController;

      var taskDelivery = new Routes.Tasks.TaskDelivery(
        obj,
        session.TransactionManager,
        taskDeliveryEventController,
        taskTypeManager,
        _UsersCacheRef,
        _DepartmentsCacheRef,
        readStatusOnDelivery
        );
      _TaskDeliveryInternal = taskDelivery;

      // TaskInternalManager receives the same delivery object and event controller that
      // TaskDelivery was built with.
      _TaskInternalManager = new Routes.Tasks.TaskInternalManager(_Session, taskDelivery, taskDeliveryEventController);

      var notificationCreator = new Routes.Notifications.NotificationCreator(session, taskHiddenProperties, taskDelivery);
      _NotificationCreator = notificationCreator;

      _TaskNotifier = new Routes.Tasks.TaskNotifier();
      _NotificationInternalManager = new Notifications.NotificationInternalManager();

      _SettingsLoaderForTaskNotifications = new Tasks.Notifications.Settings.SettingsLoader(obj);
      _ApproachRestricts = new Tasks.Notifications.Approach.ApproachRestricts();
      _OverdueRestricts = new Tasks.Notifications.Overdue.OverdueRestricts();
      _NotificationsSender = new Tasks.Notifications.Send.NotificationsSender(obj, _NotificationInternalManager);
      var selfRoutingSubscriber = new Tasks.Notifications.Subscriber.SelfRoutingSubscriber(obj, notificationCreator, taskTypeManager);
      _SelfRoutingSubscriber = selfRoutingSubscriber;
      // Subscribes the self-routing subscriber to delivery through the internal manager that
      // NotificationsSender and Notifications.Controller also hold.
      _NotificationInternalManager.AdviseOnDelivery(selfRoutingSubscriber);

      _NotificationsController = new Notifications.Controller(_Session, _NotificationInternalManager);
      // Wraps the reload interface of the task type manager and is handed only to
      // EventBasedManagement.
      var taskTypesReload = new TaskTypesReload(taskTypesReloader);

      var notificationsController = new Routes.Notifications.NotificationsController(obj, notificationCreator);
      var taskDueDateModified = new TaskDueDateModified(_Session, belongToUser);

      var usersInboxFolders = new UsersInboxFolders(_UsersCacheRef);
      _UsersInboxFolders = usersInboxFolders;

      var taskMoveToFinishedReviewNonBlocking = new TaskMoveToFinishedReviewNonBlocking(_Session.ObjectDataManager);
      var reviewPointNonBlocking = new ReviewPointNonBlocking(_Session.ObjectDataManager);
      var taskMoveToFinished = new TaskMoveToFinished(
        _UsersCacheRef,
        _DepartmentsCacheRef,
        _Session,
        taskTypeManager,
        usersInboxFolders,
        taskMoveToFinishedReviewNonBlocking
      );
      // taskPointClose wraps taskMoveToFinished. Both are shared by the read-notification
      // processor and the task-modified processor.
      var taskPointClose = new TaskPointClose(taskTypeManager, taskMoveToFinished);


      var notificationReadProcessor = new NotificationReadProcessor(_Session, taskTypeManager, taskPointClose);
      var taskRemovedByUser = new TaskRemovedByUser(_Session, _UsersCacheRef);

      // Gathers every task-change handler built above into one processor, which
      // EventBasedManagement receives.
      var taskModifiedProcessor = new TaskModifiedProcessor(
        _Session,
        taskTypeManager,
        notificationsController,
        taskDueDateModified,
        notificationReadProcessor,
        taskPointClose,
        taskRemovedByUser,
        reviewPointNonBlocking,
        taskMoveToFinished
      );

      // Coloring settings use a different SettingsLoader type from the notification one above.
      // They are wrapped in a cache whose single instance EventBasedManagement and
      // ColorTaskOnStart share.
      var settingsLoaderCached = new SettingsLoaderCached(new Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring.SettingsLoader(_Session.ObjectDataManager));
      _EventBasedManagement = new EventBasedManagement(_Session, taskTypesReload, taskModifiedProcessor, settingsLoaderCached);

      _VersioningController = new Versioning.Controller(_Session);
      _ChangeExecutorController = new Routes.Tasks.ChangeExecutorController(_Session, taskDelivery);
      _DifferenceController = new Routes.DifferenceBetweenReportAndPeriod.Controller(_Session);

      var colorSetter = new ColorSetter(_Session);
      var taskColors = new TaskColors();
      var taskColorOnStart = new ColorTaskOnStart(_Session, settingsLoaderCached, colorSetter, taskColors);

      // Processors are only constructed here, never started. The all-points processor gets the
      // start-coloring step and the hidden task properties.
      _AllPointsProcessor = new Routes.AllPoints.Processor(
        _Session,
        taskHiddenProperties,
        taskColorOnStart);
      _TasksProcessor = new Routes.Tasks.Processor(_Session, taskDelivery, _TaskNotifier, taskMoveToFinished);
      var stepCloseProcessor = new StepCloseProcessor(_Session, notificationCreator);
      _NotificationsProcessor = new Routes.Notifications.Processor(_Session, notificationCreator, stepCloseProcessor);


      // Collaborators of the close-point queue: the point-closing processor, error reporting to
      // the main trace source, a reloader and a date supplier.
      var procClosePoint = new qc.Processor(_Session);
      var procNotifyError = new ProcessingErrorNotify(TraceSources.Main.Instance);
      var reloader = new QueueReloader();
      var dateSupplier = new DateSupplier();

      _QueueForPointClose = new qc.QueueForPointClose(
        procClosePoint,
        procNotifyError,
        reloader,
        dateSupplier,
        TraceSources.Main.Instance,
        5,
        5,
        3
      );
      // The timer is built over the queue and logs to the same main trace source.
      _QueueForPointCloseTimer = new QueueTimer(_QueueForPointClose, 5, 30, TraceSources.Main.Instance);

      _TemplatesProcesor = new Routes.Templates.Processor(_Session);
      // Both processors receive the same close-point queue, which is why Dispose releases them
      // before the timer and the queue.
      _PublicationOfDocumentInFolderProcessor = new Routes.PublicationOfDocumentInFolder.Processor(_Session, _QueueForPointClose);
      _CopyReferenceProcessor = new Routes.CopyReference.Processor(_Session, _QueueForPointClose);

      // Without the execution-status license both execution-status fields stay null, which is why
      // Start below is guarded. When licensed, one StatusApplier is shared by the controller and
      // the processor.
      if (executionStatusLicensing.Enabled)
      {
        var statusSetter = new Routes.ExecutionStatus.StatusSetter(session);
        var statusDescription = new Routes.ExecutionStatus.StatusDescription(obj);
        var routeManagerFactory = new Routes.ExecutionStatus.RouteManagerFactory(session.ExternalModulesManager);
        var routeCloseReasonDetector = new Routes.ExecutionStatus.RouteCloseReasonDetector(obj);
        var statusApplier = new Routes.ExecutionStatus.StatusApplier(obj, statusDescription, statusSetter, routeManagerFactory, routeCloseReasonDetector);
        _ExecutionStatusController = new Routes.ExecutionStatus.ExecutionStatusController(session, statusApplier);
        _ExecutionStatusProcessor = new ExecutionStatusProcessor(_Session, statusApplier);
      }

      // Controllers start only after all wiring is done. The processors, the queue and the timer
      // get no Start call from this class.
      _NotificationsController.Start();
      _EventBasedManagement.Start();
      _VersioningController.Start();
      _DifferenceController.Start();
      _ChangeExecutorController.Start();
      if (_ExecutionStatusController != null)
        _ExecutionStatusController.Start();
    }

    /// <summary>
    /// With disposing true, this releases the processors holding the close-point queue first, then
    /// the timer and queue, then the other processors, controllers and internal managers, and last
    /// the delivery event controller and the shared caches. The base Dispose runs in either case.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        TryDisposeAndClear(ref _CopyReferenceProcessor);
        TryDisposeAndClear(ref _PublicationOfDocumentInFolderProcessor);
        TryDisposeAndClear(ref _TemplatesProcesor);
        TryDisposeAndClear(ref _QueueForPointCloseTimer);
        TryDisposeAndClear(ref _QueueForPointClose);

        TryDisposeAndClear(ref _NotificationsProcessor);
        TryDisposeAndClear(ref _TasksProcessor);
        TryDisposeAndClear(ref _AllPointsProcessor);

        TryDisposeAndClear(ref _DifferenceController);
        TryDisposeAndClear(ref _ChangeExecutorController);
        TryDisposeAndClear(ref _VersioningController);
        TryDisposeAndClear(ref _EventBasedManagement);
        TryDisposeAndClear(ref _ExecutionStatusProcessor);
        // Both execution-status fields are null when the license was not enabled at construction.
        TryDisposeAndClear(ref _ExecutionStatusController);
        TryDisposeAndClear(ref _TaskNotifier);
        TryDisposeAndClear(ref _TaskInternalManager);
        TryDisposeAndClear(ref _NotificationsController);
        TryDisposeAndClear(ref _NotificationInternalManager);
        TryDisposeAndClear(ref _TaskDeliveryEventController);
        // These are static calls on the cache types. _UsersCacheRef and _DepartmentsCacheRef still
        // reference the old instances afterwards.
        UsersCache.Destroy();
        DepartmentsCache.Destroy();
      }

      base.Dispose(disposing);
    }
  }
}
