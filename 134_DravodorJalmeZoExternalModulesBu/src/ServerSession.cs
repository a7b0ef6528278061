/*
 * Builds the business-logic server session for one internal user session and hands out
 * per-interface service objects to callers. The constructor first applies the solution culture to
 * the current thread, runs the version updater, deploys the work-statistics schema and checks
 * licensing. It then builds caches, controllers and managers and registers most of them as
 * subscribers on a single Events.Manager. Several of these objects are shared: the same cache or
 * settings instances are passed into controllers at construction and into the managers that
 * GetInterface creates later. Dispose re-applies the culture and tears the objects down in a fixed
 * order, with the route scripting controller unadvised before the route objects are disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Globalization;
using System.Threading;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.BusinessLogic.WorkStatistics;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using VCS = Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing.WorkStatistics;
using Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;
using Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2;
using Dravodor.JalmeZo.BusinessLogic.BusinessLogic2;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Versioning;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
    /// <summary>
    /// Session object that owns every controller, cache and subscriber created in its constructor.
    /// It serves interface requests through GetInterface until it is disposed.
    /// </summary>
    class ServerSession
        : ServerSessionBase
    {
        /// <summary>
        /// Wiring order matters here. Subscribers are added to _EventManager only after it exists,
        /// and several objects receive instances built a few lines earlier, so moving a block
        /// upward can pass a null dependency.
        /// </summary>
        public ServerSession(
            FD.IUserSession internalUserSession, 
            string externalModuleLS
            )
            : base(internalUserSession, externalModuleLS)
        {
            // Traces creation before any other setup, so the message appears even if a later step
            // throws.
            TraceSources.Main.Instance.TraceInformation(Resource.ServerSessionCreated);

            // The cast throws InvalidCastException if the internal session does not implement
            // ISession, which aborts construction.
            ISession session = ((ISession)(internalUserSession));
            var dataManager = session.ObjectDataManager;
            // The holder wraps the same session. Some components take the holder and others the
            // raw session or its ObjectDataManager.
            SessionHolder holder = new SessionHolder(session);

            // Set session culture
            _SolutionCultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(holder.SolutionCultureName);
            // Both cultures are set on the thread running the constructor, so the version update
            // and schema deployment below run under the solution culture.
            // GetCultureInfoByIetfLanguageTag throws ArgumentException for a tag it does not
            // recognise.
            Thread.CurrentThread.CurrentCulture = _SolutionCultureInfo;
            Thread.CurrentThread.CurrentUICulture = _SolutionCultureInfo;

            // Update versions
            new Dravodor.JalmeZo.ApplicationServer.VersionControl.VersionUpdater(
                holder.Session,
                new SchemaLoader(holder.Session))
                .StartUpdate();

            // Deletes two fixed objects only when the first one exists. Any exception from the
            // existence check or the deletions is caught and ignored, so construction continues
            // either way.
            try
            {
                if (holder.Session.ObjectDataManager.GetExistance(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000000000000F000000000000000000000000")))
                {
                    holder.Session.ObjectDataManager.DeleteObjects(
                        new DS.OID[] {
                            Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000000000000F000000000000000000000000")
                        });
                    holder.Session.ObjectDataManager.DeleteObjects(
                        new DS.OID[] {
                            Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044D06BAD6BB534DC298E7C63723A51A3C")
                        });
                }
            }
            catch { }

            // Created here but validated only later, after the DepartmentManagement2 controller
            // exists, because Validate takes that controller.
            _DepartmentLicensing = new BusinessLogic2.DepartmentLicensing(session);

            Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Deployer deployer = new Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Deployer(session);
            // Deploys the work-statistics schema before the WorkStatistics.Controller and the
            // statistics-cleanup check further down read its objects.
            deployer.DeploySchema(false);

            {
                // A throwaway Licensing object that runs Check against the holder's session. It is
                // scoped to this block and not kept.
                Licensing.WorkStatistics.Licensing licensing = new Licensing.WorkStatistics.Licensing(holder.Session);
                licensing.Check();

                var allowed = licensing.Allowed;
            }
            
            _UsageController = new UsageAnalytics.UsageAnalyticsController(session);

            // Central event manager. Each controller registered via AddSubscriber below receives
            // its events, and it is also returned directly by GetInterface for
            // IPersistentEventsManager.
            _EventManager = new Events.Manager(holder);

            _DepartmentManagement2Controller = new global::Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2.Controller(session);
            _EventManager.AddSubscriber(_DepartmentManagement2Controller);

            _PublishedFolderController = new Published.PublishedFolderController(holder);
            _EventManager.AddSubscriber(_PublishedFolderController);

            // The ACL validator is shared by the numerators cache and by every
            // Registration.Manager2 that GetInterface builds.
            _NumeratorACLValidator = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.NumeratorACLValidator(session.ObjectDataManager.AccessControlManager);

            _NumeratorAlterInfo = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.NumeratorAlterInfo(dataManager);
            // Kept in a local as well as the field because the same finder instance is passed to
            // the properties monitor as a cache notificator.
            var finder = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.NumeratorFinder(dataManager);
            _NumeratorFinder = finder;
            _NumeratorsCache = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers.NumeratorsCache(session, _NumeratorACLValidator);

            // The monitor notifies both the finder and the numerators cache, so changes to
            // numerator properties reach both once the monitor is subscribed to the event manager.
            _NumeratorsMonitor = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.NumeratorPropertiesMonitor(
                session,
                new Registration.INumeratorCacheNotificator[] {
                    finder,
                    _NumeratorsCache
                    });
            _EventManager.AddSubscriber(_NumeratorsMonitor);

            // Runs only after _DepartmentManagement2Controller has been built and subscribed,
            // since it is the argument.
            _DepartmentLicensing.Validate(_DepartmentManagement2Controller);

            _DepartmentDataCache = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentDataCache(session);
            _EventManager.AddSubscriber(_DepartmentDataCache);

            _DepartmentDataUpdater = new BusinessLogic2.DepartmentDataUpdater(holder);
            _EventManager.AddSubscriber(_DepartmentDataUpdater);

            _EmployeeDataUpdater = new BusinessLogic2.EmployeeDataUpdater(session);
            _EventManager.AddSubscriber(_EmployeeDataUpdater);

            _WorkStatisticsController = new Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Controller(session);

            // The three folder caches are shared by the RecentController and the
            // RecentDocumentManager below, so both see the same cached folder data.
            var docTypeRecentFoldersCache = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments.DocTypesRecentFoldersCache(session.ObjectDataManager);
            var userEntryFoldersCache = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments.UserEntryFoldersCache(session.ObjectDataManager);
            var destinationFoldersCache = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments.DestinationFoldersCache(session.ObjectDataManager);

            _DocTypeRecentFoldersController = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments.RecentController(
                session,
                docTypeRecentFoldersCache,
                userEntryFoldersCache,
                destinationFoldersCache);

            _EventManager.AddSubscriber(_DocTypeRecentFoldersController);

            var recentDocumentManager = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments.RecentDocumentManager(
                session,
                docTypeRecentFoldersCache,
                userEntryFoldersCache,
                destinationFoldersCache);
            // The recent-document manager is attached to the work-statistics controller, not to
            // the event manager. It receives whatever that controller publishes.
            _WorkStatisticsController.Subscribe(recentDocumentManager);
            _EventManager.AddSubscriber(_WorkStatisticsController);

            {
                // Registration controller reuses the department data cache and numerators cache
                // built above instead of creating its own.
                _RegistrationController = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Controller2(session,
                _DepartmentDataCache, _NumeratorsCache);
                _EventManager.AddSubscriber(_RegistrationController);
            }

            // The concentrator is built with the solution culture from the localization manager.
            // It is passed twice to the route manager factory and later advised with the scripting
            // controller.
            _RouteEventConcentrator = new Routes.EventSubscribersConcentrator(
                session.LocalizationManager.SolutionCultureInfo);

            var workflowsLicensing = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.WorkflowsLicensing(session.LicensingManager);

            // The workflows licensing wrapper reaches route handling only through this replacer
            // factory.
            _RoutePointsReplacerFactory = new Routes.RoutePointsSpecialReplacerFactory(workflowsLicensing);
            _RoutePointsFinishProcessor = new Routes.RoutePointsFinishProcessor(
                _RouteEventConcentrator, _RoutePointsReplacerFactory);

            var routeStorage = new Routes.Storage.RouteStorage(session);
            // The factory and the contexts holder depend on each other. The factory is built
            // first, the holder takes the factory, and the holder is then assigned back to
            // factory.ContextsHolder before any route manager is requested.
            var routeManagerFactory = new Routes.RouteManagerFactory(session, _RouteEventConcentrator, _RouteEventConcentrator, _RoutePointsReplacerFactory, _RoutePointsFinishProcessor, routeStorage);
            {
                _RouteManagerFactory = routeManagerFactory;
                _RouteContextsHolder = new Routes.RouteContextsHolder(_RouteManagerFactory);

                routeManagerFactory.ContextsHolder = _RouteContextsHolder;
            }

            _UsersAndDepartmentsCache = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.UsersAndDepartmentsCache(session);

            // Wraps the same RouteStorage instance the factory received, so the storage manager
            // and route managers share one storage object.
            _RouteStorageManager = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteStorageManager(routeStorage);

            // Second-generation users-and-departments cache fed by separate loaders for users,
            // departments and a user search helper. It is shared with the favorites helpers and
            // Controller2.
            _UsersAndDepartmentsCache2 = new UsersAndDepartments.Cache.UsersAndDepartmentsCache2(
                new UsersAndDepartments.Users.UsersLoader(dataManager, session.AccessControlManager.UserManagment),
                new UsersAndDepartments.Departments.DepartmentLoader(dataManager),
                new UsersAndDepartments.Users.SearchUsers()
                );

            {
                var favoritesLoader = new UsersAndDepartments.Favorites.FavoritesLoader(dataManager);
                _FavoritesCache = new UsersAndDepartments.Favorites.FavoritesCache(favoritesLoader);
                _FavoritesAvailability = new UsersAndDepartments.Favorites.FavoritesAvailability(dataManager.CategoriesManager);
                _FavoritesOperations = new UsersAndDepartments.Favorites.FavoritesOperations(dataManager);
                // Resolves generic objects by user group through the shared cache2 instance.
                _GenericObjectByUserGroup = new UsersAndDepartments.Favorites.GenericObjectByUserGroup(_UsersAndDepartmentsCache2);
            }
            {
                var contactFolderLoader = new UsersAndDepartments.Contacts.Folders.ContactFolderLoader(dataManager);
                _ContactFoldersCache = new UsersAndDepartments.Contacts.Folders.ContactFoldersCache(contactFolderLoader);

                var contactLoader = new UsersAndDepartments.Contacts.ContactLoader(dataManager);
                _ContactsCache = new UsersAndDepartments.Contacts.ContactsCache(contactLoader);
            }

            {
                // Each generic dictionary cache loads one dictionary selected by ID. Each instance
                // is kept in an interface-typed field for GetInterface and passed by its concrete
                // local to Controller2.
                var _CacheSpecialExecutors2 = new UsersAndDepartments.GenericDictionary.GenericDictionaryCache(
                    new UsersAndDepartments.GenericDictionary.GenericLoader(dataManager, Routes.Schema.SpecialExecutors.DictionaryID)
                    );
                _CacheSpecialExecutors = _CacheSpecialExecutors2;
                var _CacheDepartmentHeads2 = new UsersAndDepartments.GenericDictionary.GenericDictionaryCache(
                    new UsersAndDepartments.GenericDictionary.GenericLoader(dataManager, Routes.Schema.DepartmentHeadsDictionary.DictionaryID)
                    );
                _CacheDepartmentHeads = _CacheDepartmentHeads2;
                var _CacheEDMSWorkflowLists2 = new UsersAndDepartments.GenericDictionary.GenericDictionaryCache(
                    new UsersAndDepartments.GenericDictionary.GenericLoader(dataManager, UsersAndDepartments.Consts.EDMS_WORKFLOW_LISTS_DICTIONARY)
                    );
                _CacheEDMSWorkflowLists = _CacheEDMSWorkflowLists2;
                // Controller2 receives the same cache instances that UsersAndDepartmentsManager2
                // later receives in GetInterface. Updates it makes are therefore visible to those
                // managers.
                _UsersAndDepartmentsController2 = new UsersAndDepartments.Controller2(session, _UsersAndDepartmentsCache2, _FavoritesCache, _CacheSpecialExecutors2, _CacheDepartmentHeads2, _CacheEDMSWorkflowLists2, _ContactFoldersCache);
                _EventManager.AddSubscriber(_UsersAndDepartmentsController2);
            }
            // The older controller uses the first-generation cache, which is kept separate from
            // cache2.
            _UsersAndDepartmentsController = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Controller(holder, _UsersAndDepartmentsCache);
            _EventManager.AddSubscriber(_UsersAndDepartmentsController);

            // Route controller shares the contexts holder, replacer factory, concentrator and
            // finish processor with the factory. Only its EventsFilter is subscribed to the event
            // manager.
            _RoutesController = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Controller(session,
                _RouteContextsHolder, _RoutePointsReplacerFactory, _RouteEventConcentrator, _RoutePointsFinishProcessor);
            _RoutesScriptingController = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Scripting.Controller(_RouteContextsHolder);
            // Advised for every route manager event type. Dispose unadvises it before disposing it
            // or the concentrator.
            _RouteEventConcentrator.Advise(_RoutesScriptingController, Routes.RouteManagerEventType.All);

            _EventManager.AddSubscriber(_RoutesController.EventsFilter);


            // The department-heads record helpers all use the same data manager. The garbage
            // collector reuses the finder to locate records.
            var recordCreator = new Routes.DepartmentsHeads.RecordCreator(dataManager);
            var recordFinder = new Routes.DepartmentsHeads.RecordFinder(dataManager);
            var recordUpdater = new Routes.DepartmentsHeads.RecordUpdater(dataManager);
            var recordGC = new Routes.DepartmentsHeads.RecordGarbageCollector(dataManager, recordFinder);
            _RoutesDepartmentHeadsController = new Routes.DepartmentsHeads.ControllerDepartmentHeads(session, recordCreator, recordFinder, recordUpdater, recordGC);
            _EventManager.AddSubscriber(_RoutesDepartmentHeadsController);

            _DocumentTypeExtenderCategoryController = new DocumentTypeExtenderCategory.Controller(holder);
            // The manager wraps the controller and is returned as a shared instance from
            // GetInterface. It is not subscribed itself.
            _DocumentTypeExtenderCategoryManager = new DocumentTypeExtenderCategory.Manager(_DocumentTypeExtenderCategoryController);

            _HumanResourcesController = new HumanResources.Controller(holder);
            _EventManager.AddSubscriber(_HumanResourcesController);

            _CalendarController = new Calendar.Controller(holder.Session);
            _EventManager.AddSubscriber(_CalendarController);

            _AttributesController = new Attributes.Controller(holder.Session);
            _EventManager.AddSubscriber(_AttributesController);

            _NotificationController = new NotificationManager.Controller(holder);
            _EventManager.AddSubscriber(_NotificationController);

            _EmployeeController = new Employee.Controller(holder);
            _EventManager.AddSubscriber(_EmployeeController);
            
            _NumerationController = new Numeration.Controller(session);
            _EventManager.AddSubscriber(_NumerationController);

            _MailingController = new Mailing.Controller(holder.Session);
            _EventManager.AddSubscriber(_MailingController);

            _TypeNumerationController = new Numeration.TypeNumeration.Controller(holder);
            _EventManager.AddSubscriber(_TypeNumerationController);

            _OrganizationEntitiesDepartmentController = new OrganizationEntities.DepartmentController(holder.Session);
            _EventManager.AddSubscriber(_OrganizationEntitiesDepartmentController);

            _OrganizationEntitiesEmployeeController = new OrganizationEntities.EmployeeController(holder.Session);
            _EventManager.AddSubscriber(_OrganizationEntitiesEmployeeController);

            _DeferredAddLinksManager = new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeferredAddLinks.DeferredAddLinksManager(holder.Session);
            _EventManager.AddSubscriber(_DeferredAddLinksManager);

            // The two settings objects are shared by the file handling controller and every
            // FileHandlingManager built in GetInterface.
            FileHandlingSettings.Controller.GlobalSettings fileHandlingGlobalSettings = new FileHandlingSettings.Controller.GlobalSettings(holder.Session.ObjectDataManager);
            FileHandlingSettings.Controller.DocTypeSettings fileHandlingDocTypeSettings = new FileHandlingSettings.Controller.DocTypeSettings(holder.Session.ObjectDataManager);

            _FileHandlingController = new FileHandlingSettings.Controller.FileHandlingController(holder.Session, fileHandlingGlobalSettings, fileHandlingDocTypeSettings);
            _EventManager.AddSubscriber(_FileHandlingController);
            _FileHandlingDocTypeSettings = fileHandlingDocTypeSettings;
            _FileHandlingGlobalSettings = fileHandlingGlobalSettings;


            // Удаление старых записей статистики
            var properties = holder.ObjectDataManager.GetProperties(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version });
            // Cleanup starts only when the statistics settings return a Version property whose
            // integer value is at least 4 and the entry storage object exists. For example,
            // version 3 skips cleanup, while version 4 with existing storage starts it.
            if ((properties != null) && (properties.Length != 0) && DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version) && (properties[0].Value.GetlVal() >= 4) && holder.ObjectDataManager.GetExistance(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Object.OID))
            {
                // Cleanup runs on a thread-pool task, so the constructor returns without waiting
                // for the deletions.
                System.Threading.Tasks.Task.Factory.StartNew(() => {
                    _DeleteOldStatisticsEntries(session);
                });
            }


            // Runs last. Failures are traced and do not abort construction.
            _CopyPlugins();
        }

        /// <summary>
        /// Deletes the children of the entry storage in batches, then deletes the storage object
        /// itself. The final deletion runs even when there are no children. For 120 children it
        /// deletes 50, sleeps, deletes 50, sleeps, deletes the last 20 and then the storage.
        /// </summary>
        private void _DeleteOldStatisticsEntries(Dravodor.JalmeZo.ApplicationServer.ISession session)
        {
            // Удаление старых записей статистики
            var entries = session.ObjectDataManager.GetChildren(Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Object.OID, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Attributes.Entries.Tag);
            if ((entries != null) && (entries.Length > 0))
            {
                int deleted = 0;

                List<DS.OID> subset = new List<DS.OID>();
                for (int i = 0; i < entries.Length; i++)
                {
                    subset.Add(entries[i]);
                    // Batches are capped at 50 IDs. The one-second pause after each full batch
                    // spaces out the delete requests.
                    if (subset.Count >= 50)
                    {
                        _DeleteOldStatisticsEntries(session, subset.ToArray());

                        deleted += subset.Count;

                        subset.Clear();
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                // Deletes the remainder that did not fill a batch. When the count is an exact
                // multiple of 50, nothing is left here.
                if (subset.Count > 0)
                {
                    _DeleteOldStatisticsEntries(session, subset.ToArray());

                    deleted += subset.Count;
                }
            }

            _DeleteOldStatisticsEntries(session, new[] { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.EntryStorage.Object.OID });
        }
        /// <summary>
        /// Attempts one deletion of the given IDs. Any exception other than AccessDenied is
        /// ignored. On AccessDenied it rewrites the rights on each ID and retries once.
        /// </summary>
        private void _DeleteOldStatisticsEntries(Dravodor.JalmeZo.ApplicationServer.ISession session, DS.OID[] entries)
        {
            try
            {
                session.ObjectDataManager.DeleteObjects(entries);
            }
            catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied)
            {
                try
                {
                    // ACL that sets every listed permission to Allowed. It is applied to the
                    // current user on each entry.
                    var acl = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL()
                    {
                        ChangeOwner = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
                        ,
                        CreateChildren = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
                        ,
                        Delegate = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
                        ,
                        Delete = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
                        ,
                        DeleteChildren = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
                        ,
                        Modify = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
                        ,
                        ModifyAccessRights = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
                        ,
                        Read = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed
                    };

                    var am = session.ObjectDataManager.AccessControlManager;

                    foreach (DS.OID objectOID in entries)
                    {
                        // Inheritance is reset first, then ResetACLs pairs the user array with the
                        // ACL array by position, so the current user gets the single ACL above.
                        am.ChangeInheritance(objectOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.InheritanceModificationFlags.Reset);
                        am.ResetACLs(objectOID, new[] { session.AccessControlManager.CurrentUserOID }, new[] { acl });
                    }
                }
                catch (Exception)
                {
                    // If any rights change fails, the retry is skipped entirely.
                    return;
                }

                // Second attempt after the rights change; an exception here is dropped.
                try
                {
                    session.ObjectDataManager.DeleteObjects(entries);
                }
                catch (Exception)
                { }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Delegates to the base overload with this type. Any exception is written to the main
        /// trace as an error instead of being thrown.
        /// </summary>
        void _CopyPlugins()
        {
            try
            {
                _CopyPlugins(typeof(ServerSession));
            }
            catch (Exception flaEx)
            {
                TraceSources.Main.Instance.TraceError(flaEx.ToString());
            }
        }

        #region Fields & Data types

        BusinessLogic2.DepartmentLicensing _DepartmentLicensing;
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsageAnalytics.UsageAnalyticsController _UsageController;

        BusinessLogic2.EmployeeDataUpdater _EmployeeDataUpdater;
        
        BusinessLogic2.DepartmentDataUpdater _DepartmentDataUpdater;

        /// <summary>
        /// Shared with GetInterface callers requesting IPersistentEventsManager. Every subscriber
        /// added in the constructor hangs off it.
        /// </summary>
        Events.Manager _EventManager;

        BusinessLogic2.DepartmentDataCache _DepartmentDataCache;

        Registration.NumeratorPropertiesMonitor _NumeratorsMonitor;

        Registration.Helpers.NumeratorsCache _NumeratorsCache;

        Registration.INumeratorACLValidator _NumeratorACLValidator;
        Registration.INumeratorAlterInfo _NumeratorAlterInfo;
        Registration.INumeratorFinder _NumeratorFinder;

        DocumentTypeExtenderCategory.Manager _DocumentTypeExtenderCategoryManager;

        /// <summary>
        /// Non-null from construction until Dispose clears it. Dispose uses it to restore thread
        /// culture and to trace the kill message only once.
        /// </summary>
        System.Globalization.CultureInfo _SolutionCultureInfo;

        Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Controller _WorkStatisticsController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Controller2 _RegistrationController;
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Controller _DocumentTypeExtenderCategoryController;

        /// <summary>
        /// Routes objects below share references with each other. Dispose releases them in a set
        /// order, starting with unadvising the scripting controller.
        /// </summary>
        Routes.IRouteContextsHolder _RouteContextsHolder;
        Routes.EventSubscribersConcentrator _RouteEventConcentrator;
        Routes.IRouteManagerFactory _RouteManagerFactory;
        Routes.IRoutePointsSpecialReplacerFactory _RoutePointsReplacerFactory;
        Routes.Scripting.Controller _RoutesScriptingController;
        Routes.Controller _RoutesController;
        Routes.RoutePointsFinishProcessor _RoutePointsFinishProcessor;
        Routes.DepartmentsHeads.ControllerDepartmentHeads _RoutesDepartmentHeadsController;

        global::Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2.Controller _DepartmentManagement2Controller;
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.Controller _HumanResourcesController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Published.PublishedFolderController _PublishedFolderController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar.Controller _CalendarController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attributes.Controller _AttributesController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Controller _NotificationController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Employee.Controller _EmployeeController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Numeration.Controller _NumerationController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Numeration.TypeNumeration.Controller _TypeNumerationController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.Controller _MailingController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.DepartmentController _OrganizationEntitiesDepartmentController;
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.EmployeeController _OrganizationEntitiesEmployeeController;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments.RecentController _DocTypeRecentFoldersController;

        /// <summary>
        /// First-generation cache, used only by UsersAndDepartments.Controller.
        /// </summary>
        UsersAndDepartments.IUsersAndDepartmentsCache _UsersAndDepartmentsCache;
        UsersAndDepartments.Controller _UsersAndDepartmentsController;

        /// <summary>
        /// Second-generation cache, shared by Controller2, the favorites helper and each
        /// UsersAndDepartmentsManager2.
        /// </summary>
        UsersAndDepartments.Cache.UsersAndDepartmentsCache2 _UsersAndDepartmentsCache2;
        UsersAndDepartments.Controller2 _UsersAndDepartmentsController2;

        UsersAndDepartments.Favorites.FavoritesCache _FavoritesCache;
        UsersAndDepartments.Favorites.FavoritesAvailability _FavoritesAvailability;
        UsersAndDepartments.Favorites.FavoritesOperations _FavoritesOperations;
        UsersAndDepartments.Favorites.IGenericObjectByUserGroup _GenericObjectByUserGroup;

        UsersAndDepartments.Contacts.Folders.IContactFoldersCache _ContactFoldersCache;
        UsersAndDepartments.Contacts.IContactsCache _ContactsCache;

        /// <summary>
        /// Interface-typed views of the generic dictionary caches built in the constructor.
        /// GetInterface passes them to UsersAndDepartmentsManager2.
        /// </summary>
        UsersAndDepartments.GenericDictionary.IGenericDictionaryCache _CacheSpecialExecutors;
        UsersAndDepartments.GenericDictionary.IGenericDictionaryCache _CacheDepartmentHeads;
        UsersAndDepartments.GenericDictionary.IGenericDictionaryCache _CacheEDMSWorkflowLists;
        
        global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteStorageManager _RouteStorageManager;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeferredAddLinks.DeferredAddLinksManager _DeferredAddLinksManager;

        Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller.FileHandlingController _FileHandlingController;
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller.IGlobalSettings _FileHandlingGlobalSettings;
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller.IDocTypeSettings _FileHandlingDocTypeSettings;

        /// <summary>
        /// Full type names matched against InterfaceName in GetInterface, alongside the two literal
        /// names.
        /// </summary>
        private static readonly string _BUSINESS_LOGIC_INTERFACES = typeof(CallaTia.IBusinessLogic).FullName;
        private static readonly string _BUSINESS_LOGIC_INTERFACES2 = typeof(Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2).FullName;

        #endregion

        /// <summary>
        /// Used by GetInterface to pass the shared department controller into each new
        /// BusinessLogic instance.
        /// </summary>
        internal global::Dravodor.JalmeZo.BusinessLogic.BusinessLogic2.DepartmentManagement2.Controller DepartmentManagement2Controller
        {
            get { return _DepartmentManagement2Controller; }
        }

        /// <summary>
        /// Resolves a service by comparing InterfaceName against each known name in turn, and the
        /// first match wins. Some branches build a new object per call bound to the caller's
        /// session, others return a shared instance owned by this session. An unknown name throws
        /// InterfaceRetrievingError.
        /// </summary>
        public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string InterfaceName)
        {
            using (new Dravodor.JalmeZo.ApplicationServer.ExecutionTimeTrace("Business logic.ServerSession.GetInterface"))
            {
                // Both literal names and both full interface type names produce a new
                // BusinessLogic bound to the caller's session.
                if ((InterfaceName == "Business logic") || (InterfaceName == "Business logic 2"))
                    return new BusinessLogic((ISession)userSession, DepartmentManagement2Controller);
                if ((InterfaceName == _BUSINESS_LOGIC_INTERFACES) || (InterfaceName == _BUSINESS_LOGIC_INTERFACES2))
                    return new BusinessLogic((ISession)userSession, DepartmentManagement2Controller);

                // The task manager gets the caller's session and the shared published folder
                // controller.
                if (InterfaceName == typeof(ITaskExecutor).FullName)
                    return new Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.TaskManager(userSession, _PublishedFolderController);

                if (InterfaceName == typeof(IWorkStatistics).FullName)
                {
                    return new Manager(_WorkStatisticsController,
                        ((ISession)userSession)
                        );
                }

                if (InterfaceName == typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.IRegistrationManager2).FullName)
                {
                    // Gets both the caller's session and the internal session, plus the shared
                    // caches, validator, finder and alter-info objects.
                    return new global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Manager2(
                        _DepartmentDataCache,
                        _NumeratorsCache,
                        (ISession)userSession,
                        (ISession)InternalUserSession,
                        _NumeratorACLValidator,
                        _NumeratorFinder,
                        _NumeratorAlterInfo
                        );
                }
                
                if (InterfaceName ==typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.IDocumentTypeExtenderCategory).FullName)
                {
                    // Returns the single manager built in the constructor, so every caller shares
                    // it.
                    return _DocumentTypeExtenderCategoryManager;
                }

                if ( /*Для обратной совместимости с внешними пользователями*/
                    (InterfaceName == typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager).FullName)
                    || (InterfaceName == typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager2).FullName)
                    || (InterfaceName == typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager3).FullName)
                    )
                {
                    // All three route manager interface names map to one factory call. The cast
                    // throws InvalidCastException if the returned object is not a
                    // MarshalByRefObject.
                    return (MarshalByRefObject)_RouteManagerFactory.CreateRouteManager((ISession)userSession);
                }

                if (InterfaceName == typeof(ApplicationServer.Utilities.Events.IPersistentEventsManager).FullName)
                {
                    // The event manager is handed out only to in-process sessions. A session that
                    // arrives as a remoting transparent proxy gets an exception instead.
                    if (RemotingServices.IsTransparentProxy(userSession))
                        throw new Exception(Resource.FailedToGetPersistentEventManager);

                    return _EventManager;
                }

                if (InterfaceName == typeof (Calendar.ICalendarManager).FullName)
                {
                    return new Calendar.CalendarManager(userSession, _CalendarController);
                }

                if (InterfaceName == typeof(NotificationManager.INotificationManager).FullName)
                {
                    // Built with the internal session and the caller's session.
                    return new NotificationManager.Manager((ISession)InternalUserSession, (ISession)userSession);
                }

                if (
                    (InterfaceName == typeof(DocumentsLibrary.ImportExport.IDocumentLibraryManagement).FullName)
                    ||
                    (InterfaceName == typeof(DocumentsLibrary.ImportExport.IDocumentLibraryManagement2).FullName)
                    )
                {
                    return new DocumentsLibrary.DocumentLibraryManagement((ISession)userSession);
                }

                if (InterfaceName == typeof(Routes.ITemplateRouteManager).FullName)
                {
                    return new Routes.TemplateRouteManager((ISession)userSession);
                }

                if (InterfaceName == typeof(WordTemplates.IWordTemplateManager).FullName)
                {
                    return new WordTemplates.WordTemplateManager((ISession)userSession);
                }

                if (InterfaceName == typeof(Scanning.IOCRManager).FullName)
                {
                    return new Scanning.OCRManager((ISession)userSession);
                }

                if (InterfaceName == typeof(Attachments.IAttachmentsManager).FullName)
                {
                    return new Attachments.AttachmentsManager((ISession)userSession);
                }

                if (InterfaceName == typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager).FullName)
                {
                    // The first-generation manager name is recognised but always rejected with
                    // NotSupportedException.
                    throw new NotSupportedException("IUsersAndDepartmentsManager deprecated, use IUsersAndDepartmentsManager2");
                }

                if (InterfaceName == typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2).FullName)
                {
                    // Scoped to the user the caller acts as, from its role manager. It shares the
                    // cache2, favorites, generic dictionary and contacts instances with
                    // Controller2.
                    return new Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.UsersAndDepartmentsManager2(
                         ((ISession)userSession).AccessControlManager.RoleManager.ActAsUserOID, _UsersAndDepartmentsCache2
                        , _FavoritesCache, _FavoritesAvailability, _FavoritesOperations
                        , _CacheSpecialExecutors, _CacheDepartmentHeads, _CacheEDMSWorkflowLists
                        , _GenericObjectByUserGroup
                        , _ContactFoldersCache, _ContactsCache
                        );
                }

                if (InterfaceName == typeof(ApplicationServer.Licensing.IModuleLicensing).FullName)
                {
                    // Uses the internal session rather than the caller's, together with the shared
                    // work-statistics controller.
                    return new Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing.ModuleLicensing((ISession)InternalUserSession, _WorkStatisticsController);
                }

                if (InterfaceName == typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteStorageManager).FullName)
                {
                    // Shared storage manager wrapping the constructor's RouteStorage.
                    return _RouteStorageManager;
                }

                if (InterfaceName == typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.PDFConverter.IPDFConverterManager).FullName)
                {
                    return new Dravodor.JalmeZo.ExternalModules.BusinessLogic.PDFConverter.PDFConverterManager((ISession)userSession);
                }

                if (InterfaceName == typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeferredAddLinks.IDeferredAddLinksManager).FullName)
                {
                    return _DeferredAddLinksManager;
                }

                if (InterfaceName == typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement).FullName)
                {
                    return new Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.MailingManagement((ISession)userSession);
                }

                if (InterfaceName == typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.IFileHandling).FullName)
                {
                    // Each call builds a new manager over the shared doc-type and global settings
                    // objects.
                    return new Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Manager.FileHandlingManager(_FileHandlingDocTypeSettings, _FileHandlingGlobalSettings);
                }

                // Reached only when no branch above matched InterfaceName.
                throw new EXT.InterfaceRetrievingError();
            }
        }

        /// <summary>
        /// Teardown runs only when the flag is true. The thread culture is re-applied first, so
        /// disposal code runs under the solution culture even on a different thread.
        /// </summary>
        protected override void Dispose(bool disposed)
        {
            if (disposed)
            {
                if (_SolutionCultureInfo != null)
                {
                    Thread.CurrentThread.CurrentCulture = _SolutionCultureInfo;
                    Thread.CurrentThread.CurrentUICulture = _SolutionCultureInfo;
                }

                // Controller2 is released before the event manager and caches it depends on.
                Disposable.TryDisposeAndClear(ref _UsersAndDepartmentsController2);


                Disposable.TryDisposeAndClear(ref _UsageController);

                Disposable.TryDisposeAndClear(ref _EmployeeDataUpdater);

                Disposable.TryDisposeAndClear(ref _DepartmentDataUpdater);

                Disposable.TryDisposeAndClear(ref _EventManager);

                Disposable.TryDisposeAndClear(ref _WorkStatisticsController);

                Disposable.TryDisposeAndClear(ref _DepartmentDataCache);

                Disposable.TryDisposeAndClear(ref _NumeratorsMonitor);

                Disposable.TryDisposeAndClear(ref _NumeratorsCache);

                Disposable.TryDisposeAndClear(ref _RegistrationController);

                Disposable.TryDisposeAndClear(ref _DocumentTypeExtenderCategoryController);
                // The manager only wraps the controller just disposed, so its reference is simply
                // dropped.
                _DocumentTypeExtenderCategoryManager = null;

                Disposable.TryDisposeAndClear(ref _RoutePointsFinishProcessor);

                // The scripting controller is unadvised before either it or the concentrator is
                // disposed. This call is skipped when the concentrator is not set.
                if (_RouteEventConcentrator != null)
                    _RouteEventConcentrator.Unadvise(_RoutesScriptingController);

                // The scripting controller, route controller, contexts holder and department-heads
                // controller are disposed before the concentrator they were wired to.
                Disposable.TryDisposeAndClear(ref _RoutesScriptingController);
                Disposable.TryDisposeAndClear(ref _RoutesController);
                Disposable.TryDisposeAndClear(ref _RouteContextsHolder);
                Disposable.TryDisposeAndClear(ref _RoutesDepartmentHeadsController);
                Disposable.TryDisposeAndClear(ref _RouteEventConcentrator);

                Disposable.TryDisposeAndClear(ref _PublishedFolderController);

                Disposable.TryDisposeAndClear(ref _CalendarController);
                Disposable.TryDisposeAndClear(ref _AttributesController);
                Disposable.TryDisposeAndClear(ref _NotificationController);
                Disposable.TryDisposeAndClear(ref _EmployeeController);
                Disposable.TryDisposeAndClear(ref _NumerationController);
                Disposable.TryDisposeAndClear(ref _MailingController);
                Disposable.TryDisposeAndClear(ref _TypeNumerationController);
                Disposable.TryDisposeAndClear(ref _OrganizationEntitiesDepartmentController);
                Disposable.TryDisposeAndClear(ref _OrganizationEntitiesEmployeeController);

                Disposable.TryDisposeAndClear(ref _DepartmentManagement2Controller);
                Disposable.TryDisposeAndClear(ref _DocTypeRecentFoldersController);
                

                Disposable.TryDisposeAndClear(ref _FileHandlingController);

                // Reference dropped without disposal; the shared RouteStorage is not disposed
                // here.
                _RouteStorageManager = null;
                
                // Base disposal runs after the controllers above and before the deferred-links
                // manager below.
                base.Dispose(disposed);

                // Clearing the culture here means a second Dispose(true) call skips this trace and
                // the culture restore at the start.
                if (_SolutionCultureInfo != null)
                {
                    _SolutionCultureInfo = null;

                    TraceSources.Main.Instance.TraceVerbose(Resource.ServerSessionKilled);
                }

                // The deferred-links manager is the last object released, after base disposal.
                Disposable.TryDisposeAndClear(ref _DeferredAddLinksManager);
            }
        }
    }
}
