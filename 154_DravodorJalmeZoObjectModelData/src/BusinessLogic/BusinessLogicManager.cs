/*
 * Serves as a session-bound entry point to business-logic services. It creates the two
 * field-settings managers on first use, loads a work-statistics collector by reflection from an
 * assembly beside the process executable, hands out serial-route helpers, and works out which
 * objects must be deleted along with the objects being deleted. The collector is resolved at most
 * once per instance, using a volatile flag and a lock. Deletion expansion merges three sources
 * into one deduplicated dictionary: inherited children from the business-logic service, route
 * containers read through the session, and the points of those routes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using DS;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.WorkStatistics;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.TemplateLibrary;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic
{
    internal class BusinessLogicManager : DisposableMarshalByRefObject, IBusinessLogicManager
    {
        /// <summary>
        /// The session is passed to the extended field-settings manager and to the collector's
        /// constructor, and every property read during deletion expansion goes through it.
        /// </summary>
        private readonly JalmeZoSession _Session;
        private FieldSettingsManager _FieldSettingsManager;
        private FieldSettingsManagerEx _FieldSettingsManagerEx;
        /// <summary>
        /// The flag is volatile so that the unlocked first check in WorkStatisticsCollector sees a
        /// write made inside the lock by another thread. Once true it stays true, even after a
        /// failed load, so a failed load is never retried and the property keeps returning null.
        /// </summary>
        private volatile bool _IsWorkStatisticsInitialized;
        private IWorkStatisticsCollector _WorkStatisticsCollector;
        private object _LockRoot = new object();


        public BusinessLogicManager(JalmeZoSession session)
        {
            _Session = session;
        }
        #region IBusinessLogicManager Members
        public DocumentType.FieldSettings.IManager DocumentTypeFieldSettingsManager
        {
            get
            {
                // The manager is created on the first read and reused afterwards, and no lock
                // guards this check.
                if (_FieldSettingsManager == null)
                    _FieldSettingsManager = new FieldSettingsManager();

                return _FieldSettingsManager;
            }
        }

        public DocumentType.FieldSettings.IManager ContainerViewFieldSettingsManager
        {
            get
            {
                if (_FieldSettingsManagerEx == null)
                    _FieldSettingsManagerEx = new FieldSettingsManagerEx(_Session);

                return _FieldSettingsManagerEx;
            }
        }

        public IWorkStatisticsCollector WorkStatisticsCollector
        {
            get
            {
                // This is double-checked locking: the outer test skips the lock on every call
                // after initialization, and the inner test stops a thread that waited on the lock
                // from loading the assembly a second time.
                if (!_IsWorkStatisticsInitialized)
                    lock (_LockRoot)
                        if (!_IsWorkStatisticsInitialized)
                        {
                            if (_DisabledWorkStatisticCollector)
                            {
                                _IsWorkStatisticsInitialized = true;
                                return null;
                            }

                            // Any exception from locating, loading or constructing the collector
                            // is swallowed below and leaves the collector null.
                            try
                            {
                                // The assembly is looked for in the directory of the running
                                // executable, not the current directory, and a missing file leaves
                                // the collector null.
                                string fileName = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                                fileName = Path.Combine(fileName, "Dravodor.JalmeZo.IdleTracker.dll");
                                if (!File.Exists(fileName))
                                {
                                    _IsWorkStatisticsInitialized = true;
                                    return null;
                                }

                                Assembly collectorAssembly = Assembly.LoadFrom(fileName);
                                foreach (Type exportedType in collectorAssembly.GetExportedTypes())
                                {
                                    // Types are matched by the interface's simple name, and the
                                    // first exported match is used; if nothing matches, the
                                    // collector stays null.
                                    if (exportedType.GetInterface(typeof(IWorkStatisticsCollector).Name) != null)
                                    {
                                        // The instance is built with the session as its only
                                        // constructor argument, so a collector type needs a public
                                        // constructor that accepts it.
                                        _WorkStatisticsCollector = (IWorkStatisticsCollector)collectorAssembly.CreateInstance(exportedType.FullName, true, BindingFlags.Default, null, new object[] { _Session }, null, null);
                                        break;
                                    }
                                }
                            }
                            catch { }
                            _IsWorkStatisticsInitialized = true;
                        }

                return _WorkStatisticsCollector;
            }
        }

        private bool _DisabledWorkStatisticCollector
        {
            get
            {
                try
                {
                    // If this marker file exists in the user's application-data folder, the
                    // collector is turned off; an error while checking counts as not disabled.
                    if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DRAVODOR-On-Line", "disable_work_statistics.txt")))
                        return true;
                }
                catch (Exception)
                {
                }

                return false;
            }
        }
        /// <summary>
        /// Creates the helper that builds serial routes for a document; a new helper on every call.
        /// </summary>
        public ISerialRoutesCreationHelper CreateSerialRoutesCreationHelper(IObjectHolder documentObject, InterfaceHolder<IRouteManager> routeManager)
        {
            return new Routes.SerialRoutes.SerialRoutesCreationHelper(documentObject, routeManager);
        }
        #endregion

        public override object InitializeLifetimeService()
        {
            // Returning null gives this remoting object a lease that never expires.
            return null;
        }

        /// <summary>
        /// These are the property tags read from each object being deleted. Indexes into the
        /// returned value rows follow this order, and index 0 must stay the routes attribute
        /// because the route-point step reads it.
        /// </summary>
        private static TPropertyTag[] CONTAINERS_FOR_DELETE_SUBOBJECTS = new TPropertyTag[]
        {
            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag
        };

        public OID[] GetChildObjectsForDeleteObjects(params OID[] deleteObjects)
        {
            // Each OID is stored once under the OID comparer, so an object reached by several
            // paths appears only once in the result.
            Dictionary<OID, object> resultHash = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
            // список всех потомков
            using (InterfaceHolder<IBusinessLogic2> businessLogic = new InterfaceHolder<IBusinessLogic2>("Business logic", "Business logic 2"))
            {
                businessLogic.Session = _Session;
                // A null or empty array means there are no inherited children; both are tolerated.
                OID[] inherited = businessLogic.Interface.GetAllInheritedChildren(deleteObjects);
                if (inherited != null && inherited.Length > 0)
                    Sets.FillDictionary(resultHash, inherited);
                // для удаляемых объектов - их контейнеры (тоже считаем что они должны быть удалены)
                IPropertyValueHolder[][] containers = _Session.GetObjectsProperties(deleteObjects, CONTAINERS_FOR_DELETE_SUBOBJECTS);
                // containers[i] belongs to deleteObjects[i], and a null row means nothing was read
                // for that object, so it is skipped.
                for (int i = 0; i < deleteObjects.Length; i++)
                {
                    IPropertyValueHolder[] containerResults = containers[i];
                    if (containerResults == null)
                        continue;

                    for (int j = 0; j < CONTAINERS_FOR_DELETE_SUBOBJECTS.Length; j++)
                    {
                        if (!containerResults[j].Exists)
                            continue;
                        if (j == 5)
                            Sets.FillDictionary(resultHash, new[] { containerResults[j].Property.GetoidVal() });
                        else
                            Sets.FillDictionary(resultHash, containerResults[j].Property.GetMVoidVal());
                    }
                    // Routes attached to the object are expanded one level further by also
                    // collecting each route's points, where routePointsContainers[r] matches
                    // routeIds[r].
                    if (containerResults[0].Exists)
                    {
                        OID[] routeIds = containerResults[0].Property.GetMVoidVal();
                        IPropertyValueHolder[][] routePointsContainers = _Session.GetObjectsProperties(routeIds, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag });
                        if (routePointsContainers != null && routePointsContainers.Length > 0)
                        {
                            for (int r = 0; r < routeIds.Length; r++)
                            {
                                if (routePointsContainers[r] != null && routePointsContainers[r][0].Exists)
                                {
                                    OID[] routePointsOIDs = routePointsContainers[r][0].Property.GetMVoidVal();
                                    Sets.FillDictionary(resultHash, routePointsOIDs);
                                }
                            }
                        }
                    }
                }
            }

            // Only the collected keys are returned, so the objects passed in appear only if one of
            // the steps above reached them.
            return Sets.GetKeyArray(resultHash);
        }
    }
}
