/*
 * Keeps an ExecutionController's script cache in step with data changes. The constructor opens an
 * internal administrative session, builds an EventManager over it, and subscribes itself. It then
 * validates the script dictionary data through DataValidator, and only after that creates the
 * ExecutionController on the same session. Every row notification goes to
 * _DropScriptCacheIfNeeded, which clears the cache when a touched object is a script or file, or
 * when a touched category is or inherits from the Script category. Dispose and both property
 * getters take _LockRoot, and Dispose tears down the subscription, event manager, execution
 * controller and session in that order.
 */
using System;
using System.Globalization;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    /// <summary>
    ///  Provides functions for use in scripting control
    /// </summary>
    internal class Controller : IDisposable, IObjectContainerNotifierEx
    {
        #region Constructors

        public Controller(ISessionFactory sessionFactory)
        {
            // The null check runs before any session is opened, so a null factory leaves nothing
            // to dispose.
            _SessionFactory = sessionFactory ?? throw new ArgumentNullException("sessionFactory");

            _Session = sessionFactory.CreateInternalAdministrativeSession();

            _EventManager = new EventManager(new SessionHolder(_Session));

            // Subscription happens before _ExecutionController is assigned, so notifications
            // arriving during the rest of the constructor see a null controller.
            _EventManager.AddSubscriber(this);

            _SolutionCultureInfo = _Session.LocalizationManager.SolutionCultureInfo;

            DataValidator.Validate(_Session);

            // This is the constructor's last step; the notification handler checks for null until
            // it has run.
            _ExecutionController = new ExecutionController(_Session, _SessionFactory);
        }

        #endregion

        #region Properties

        private object _LockRoot = new object();

        internal ExecutionController ExecutionController
        {
            get
            {
                lock (_LockRoot)
                {
                    return _ExecutionController;
                }
            }
        }

        internal EventManager EventManager
        {
            get
            {
                lock (_LockRoot)
                {
                    return _EventManager;
                }
            }
        }

        #endregion

        #region Methods

        #region IDisposable Members

        public void Dispose()
        {
            lock (_LockRoot)
            {
                // Unsubscribing comes first, so this object is no longer a subscriber when the
                // event manager is disposed.
                if (_EventManager != null)
                {
                    _EventManager.RemoveSubscriber(this);
                }

                TemplateLibrary.Disposable.TryDisposeAndClear(ref _EventManager);

                TemplateLibrary.Disposable.TryDisposeAndClear(ref _ExecutionController);

                TemplateLibrary.Disposable.TryDisposeAndClear(ref _Session);
            }
        }

        #endregion

        #region Other Stuff

        private void _DropScriptCacheIfNeeded(DS.OID[] objectOIDs, DS.OID[] categoryOIDs)
        {
            // The property is read once under the lock, and the local copy is used for the rest of
            // the check.
            var executionController = ExecutionController;

            // The controller is null until the constructor's last step, or after the field has
            // been cleared, and then a notification does nothing.
            if (executionController == null)
            {
                return;
            }

            // Objects are checked first, and a hit returns before the category hierarchy query is
            // made.
            if (executionController.AreScriptsOrFiles(objectOIDs))
            {
                // If some object has Script category, so cache should be dropped.
                executionController.ClearCache();
                return;
            }

            /* Checking category hierarchy.
             * The Category or its owns both belong to
             * the Script category. In this case, the 
             * cache should be dropped. */

            var scriptCategoryOIDs =
                DS.OIDExtensions.CreateArray(Schema.Script.Category.OID, categoryOIDs.Length);

            // CreateArray gives one Script category OID per input category, so IsOrInheritedFrom
            // returns one flag per category. For example, three categories give three flags, and
            // the first true flag clears the cache and ends the loop.
            var categoryInheritances = _Session.ObjectDataManager.CategoriesManager
                .IsOrInheritedFrom(categoryOIDs, scriptCategoryOIDs);

            for (int i = 0; i < categoryInheritances.Length; ++i)
            {
                if (categoryInheritances[i])
                {
                    // If some of the categories has Script category, so cache should be dropped.
                    executionController.ClearCache();
                    return;
                }
            }
        }

        public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            // For additions only the parents and their categories are checked, not the new
            // objects.
            _DropScriptCacheIfNeeded(parentOIDs, parentCategoryOIDs);
        }

        public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            // Parents and deleted objects are checked in two separate calls, so the cache can be
            // cleared twice for one deletion.
            _DropScriptCacheIfNeeded(parentOIDs, parentCategoryOIDs);
            _DropScriptCacheIfNeeded(objectOIDs, objectCategoryOIDs);
        }

        public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            _DropScriptCacheIfNeeded(objectOIDs, objectCategoryOIDs);
        }

        #endregion

        #endregion

        #region Data

        #region IObjectContainerNotifierBase Members

        /// <summary>
        /// The EventManager passes this name to its base as the subscription name.
        /// </summary>
        public const string SUBSCRIPTION_NAME = "Async triggers and scripts";

        #endregion

        #region Other Stuff

        private ISessionFactory _SessionFactory;

        private ISession _Session;

        private ExecutionController _ExecutionController;

        private CultureInfo _SolutionCultureInfo = null;

        private EventManager _EventManager = null;

        #endregion

        #endregion
    }
}
