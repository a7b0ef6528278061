/*
 * Reacts to route manager events for routes and their points. When a route starts it prepares the
 * route's display name. When a route is created, and again when points start, it recalculates
 * dates on base points from each point's stored date corrections, using the executor's work
 * calendar where it can. Started base points also get hidden properties of the linked document and
 * colour highlighting, and started examination points that are waiting for an executor report are
 * closed at once. When base points finish, each point that has no report gets a "discarded by
 * author" report, and the acting user is recorded where licensing and the point category allow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.AllPoints;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Licensing;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.Close;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TaskHiddenProps;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;
using Dravodor.TemplateLibrary;

using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using OdmPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RoutePoint;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.AllPoints
{
    /// <summary>
    /// Handles route events for the four event types passed to the base constructor; each override
    /// below matches one of those flags.
    /// </summary>
    class Processor : BaseRouteEventsReciever
    {

        /// <summary>
        /// Supplies the linked document's hidden properties that are copied onto started base
        /// points.
        /// </summary>
        readonly ITaskHiddenProperties _TaskHiddenProperties;

        /// <summary>
        /// Applies colour highlighting to base points when they start.
        /// </summary>
        readonly IColorTaskOnStart _ColorTaskOnStart;

        /// <summary>
        /// Both dependencies are required; a null argument throws before the object is usable.
        /// </summary>
        public Processor(ISession session, ITaskHiddenProperties taskHiddenProperties,
            IColorTaskOnStart colorTaskOnStart)
            : base(
                session,
                RouteManagerEventType.OnAfterRouteStarted | RouteManagerEventType.OnAfterRouteCreated |
                    RouteManagerEventType.OnAfterPointsStarted | RouteManagerEventType.OnAfterPointsFinished,
                "AllPoints.Processor", TraceSources.Main.Instance)
        {
            if (taskHiddenProperties == null)
                throw new ArgumentNullException(nameof(taskHiddenProperties));
            _TaskHiddenProperties = taskHiddenProperties;
            if (colorTaskOnStart == null)
                throw new ArgumentNullException(nameof(colorTaskOnStart));

            _ColorTaskOnStart = colorTaskOnStart;
        }

        /// <summary>
        /// Delegates to RouteProcessor, passing the route and its category, so the display name is
        /// built from both.
        /// </summary>
        protected override void _OnAfterRouteStarted(IRouteContext evContext)
        {
            RouteProcessor.PrepareDisplayNameForRoute(_Session, evContext.Route.OID, evContext.Route.CategoryOID);
        }

        /// <summary>
        /// A route with no points has nothing to correct and returns early. Otherwise every point
        /// is passed with the OnAfterRouteCreated context, so only corrections whose Context
        /// includes that flag are applied.
        /// </summary>
        protected override void _OnAfterRouteCreated(IRouteContext evContext)
        {
            var points = evContext.Route.PointsOIDs;
            if (points == null || points.Length == 0)
                return;

            _FixRelativeDates(evContext, points, RouteManagerEventType.OnAfterRouteCreated);
        }

        /// <summary>
        /// The order of steps is: correct dates, copy hidden properties, colour, and finally close
        /// examination points. The first three steps see only points in the base point category,
        /// while the examination filter runs again on the full original list.
        /// </summary>
        protected override void _OnAfterPointsStarted(IRouteContext evContext, params OID[] pointsOIDs)
        {
            if (pointsOIDs == null || pointsOIDs.Length == 0)
                return;

            RoutePoint[] routePoints;
            // Only points in the base point category go on; if none of the started points are base
            // points, nothing further runs, including the examination point step.
            var basePointOids = RoutePointsByCategory.FilterByCategory(evContext,
                                                                  EDMS_Routes_BasePoint.CategoryId,
                                                                  pointsOIDs, out routePoints);
            if (basePointOids == null || basePointOids.Length == 0)
                return;

            _FixRelativeDates(evContext, basePointOids, RouteManagerEventType.OnAfterPointsStarted);
            _SetHiddenRegistrationInformationForPoints(evContext, basePointOids);

            _ColorTaskOnStart.SetColorHighlightingForPoints(basePointOids);

            // The examination filter uses its own category, so a point is closed here only if it
            // belongs to that category.
            RoutePoint[] examPointsProps;
            var examPointOids = RoutePointsByCategory.FilterByCategory(evContext,
                                                                  EDMS.Schema.Routes.ExaminationPoint.Category.OID,
                                                                  pointsOIDs, out examPointsProps);
            if (examPointOids != null && examPointOids.Length != 0)
                _CloseExaminationPointIfNeed(examPointOids);
        }

        /// <summary>
        /// Reads the WaitingForExecutorReport flag of each point. Every flagged point is then
        /// finished in a single write: Active is set to false, FinishDate to the session's UTC
        /// time, and the coordination result to Agree.
        /// </summary>
        private void _CloseExaminationPointIfNeed(params OID[] pointsOIDs)
        {
            if (pointsOIDs == null || pointsOIDs.Length == 0)
                return;

            // The result rows line up with pointsOIDs by index, and the loop below depends on
            // that.
            var props = _Session.ObjectDataManager.GetProperties(pointsOIDs, EDMS.Schema.Routes.ExaminationPoint.Attributes.WaitingForExecutorReport.Tag);
            if (props == null)
                return;

            var waitingForReportOids = new List<OID>();
            for (int i = 0; i < pointsOIDs.Length; i++)
            {
                // A row counts only when its first property really carries the
                // WaitingForExecutorReport tag and is true; a missing row, an empty row or a row
                // under another tag leaves the point open.
                if (props[i] != null && props[i].Length != 0 && props[i][0].PropertyTag.IsEquals(EDMS.Schema.Routes.ExaminationPoint.Attributes.WaitingForExecutorReport.Tag) && props[i][0].Value.GetbVal())
                    waitingForReportOids.Add(pointsOIDs[i]);
            }
            if(waitingForReportOids.Count == 0) return;

            var propsForWaitingForReportPoints = new List<ObjectProperty>();
            propsForWaitingForReportPoints.Add(ObjectPropertyBuilder.Create(false, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Active.Tag));
            propsForWaitingForReportPoints.Add(ObjectPropertyBuilder.Create(_Session.UTCTime, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag));
            propsForWaitingForReportPoints.Add(ObjectPropertyBuilder.Create(Result.AgreeOID, CoordinatePoint.Attributes.CoordinationResult.Tag));

            // The write goes through a cloned session that ignores object locks. The using blocks
            // end the lock bypass before the clone is disposed.
            using (var session = _Session.Clone())
            using (session.ObjectDataManager.BeginIgnoreObjectLocks())
                session.ObjectDataManager.SetProperties(waitingForReportOids.ToArray(), propsForWaitingForReportPoints.ToArray());
        }

        /// <summary>
        /// Copies the hidden properties of the route's linked document onto the given points. It
        /// stops early when there are no points, no linked document or no properties to copy.
        /// </summary>
        private void _SetHiddenRegistrationInformationForPoints(IRouteContext evContext, params OID[] pointsOIDs)
        {
            if (pointsOIDs == null || pointsOIDs.Length == 0)
                return;

            var linkedDocument = evContext.Route.LinkedDocument;
            if (linkedDocument.IsEmptyOrUnspecified())
                return;

            var propertiesToSet = _TaskHiddenProperties.GetTaskHiddenDocumentProperties(linkedDocument);
            if (propertiesToSet == null || propertiesToSet.Length == 0)
                return;

            // ReSharper disable once PossiblyMistakenUseOfUsingKeyword
            using (var session = _Session.Clone())
            using (session.ObjectDataManager.BeginIgnoreObjectLocks())
                session.ObjectDataManager.SetProperties(pointsOIDs, propertiesToSet);
        }

        /// <summary>
        /// Recalculates destination dates on points from their DateCorrections. Each correction
        /// descriptor names a source tag, a destination tag, a TimeSpan and the event contexts in
        /// which it applies. The result is either a calendar deadline for the executor or the
        /// executor's department, or the plain sum of source time and TimeSpan. All changes are
        /// gathered and written in one batch at the end.
        /// </summary>
        private void _FixRelativeDates(IRouteContext evContext, OID[] oids, RouteManagerEventType context)
        {
            // Two properties are requested for each point: index 0 is DateCorrections and index 1
            // is the executor.
            var props = evContext.Session.ObjectDataManager.GetProperties(oids, PropertyTags.EDMS_Routes_BasePoint.DateCorrections, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag);

            var OIDToExecutor = new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance);
            var OIDToCategoryParent = new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance);
            var OIDToParent = new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance);
            var OIDToDataCorrectionInfoHolder = new Dictionary<OID, DateTimeCorrectionInfoHolder>(OIDConverter.EqualityComparer.Instance);
            var OIDsToCalculate = new List<OID>();
            var tagsToFetch = new List<TPropertyTag[]>();

            // A point is used only if its first property has the DateCorrections type. Its
            // executor is recorded only when index 1 really carries the Executor tag.
            for (int i = 0; i < oids.Length; i++)
            {
                if (props[i] != null && props[i][0].PropertyTag.Type == PropertyTags.EDMS_Routes_BasePoint.DateCorrections.Type)
                {
                    if (PropertyTag.Equals(props[i][1].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag))
                    {
                        var executor = props[i][1].Value.GetoidVal();
                        OIDToExecutor[oids[i]] = executor;
                        // The keys of this dictionary also act as a set of distinct executors, so
                        // an executor shared by several points is looked up only once.
                        OIDToCategoryParent[executor] = OIDConverter.Unspecified; // Values will be set later
                    }
                    var dateTimeCorrectionInfoHolder = new DateTimeCorrectionInfoHolder();
                    dateTimeCorrectionInfoHolder.Deserialize(props[i][0].Value.GetMVstrVal());
                    // The dictionary is used as a set, so a source tag named by several
                    // descriptors of one point is fetched only once.
                    var tagsToGet = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
                    foreach (var descriptor in dateTimeCorrectionInfoHolder)
                        tagsToGet[descriptor.SrcTag] = null;
                    // Points whose corrections name no source tag are left out of every later
                    // step. OIDsToCalculate and tagsToFetch stay aligned by index.
                    if (tagsToGet.Count != 0)
                    {
                        OIDsToCalculate.Add(oids[i]);
                        tagsToFetch.Add(tagsToGet.GetKeyArray());
                        OIDToDataCorrectionInfoHolder[oids[i]] = dateTimeCorrectionInfoHolder;
                    }
                }
            }
            if (OIDsToCalculate.Count == 0) return;

            // Reads the category and the parent of each distinct executor. A value is replaced
            // only when the returned tag matches the one requested.
            var tmp = OIDToCategoryParent.GetKeyArray();
            var session = _Session;
            var executorsProps = session.ObjectDataManager.GetProperties(tmp, OdmPropertyTags.ObjectCategoryOID, AccessControlPropertyTags.ParentObjectOID);
            for (int i = 0; i < tmp.Length; i++)
            {
                if (executorsProps[i] != null)
                {
                    var oid = tmp[i];
                    if (executorsProps[i][0].PropertyTag.IsEquals(OdmPropertyTags.ObjectCategoryOID))
                        OIDToCategoryParent[oid] = executorsProps[i][0].Value.GetoidVal();
                    if (executorsProps[i][1].PropertyTag.IsEquals(AccessControlPropertyTags.ParentObjectOID))
                        OIDToParent[oid] = executorsProps[i][1].Value.GetoidVal();
                }
            }

            var usersCache = UsersCache.GetCurrentInstance(session);
            // The calendar manager is obtained from the "Business logic" module by interface name.
            // It is disposed together with both property holders when this block ends.
            using (var calendarManager = (ICalendarManager)session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(ICalendarManager).FullName))
            using (var objectPropertiesHolderForUpdate = new ObjectPropertiesHolder(session))
            using (var objectPropertiesHolderForGet = new ObjectPropertiesHolder(session))
            {
                // Fetches, in one call, every source tag that any point's corrections need.
                objectPropertiesHolderForGet.GetProperties(OIDsToCalculate.ToArray(), tagsToFetch.ToArray());
                foreach (var route in OIDToDataCorrectionInfoHolder)
                {
                    var objectOid = route.Key;
                    var routePointsDates = route.Value;
                    foreach (var routePointDates in routePointsDates)
                    {
                        // A descriptor applies only if the point has its source property and its
                        // Context flags share at least one bit with the current event. For
                        // example, a descriptor with only OnAfterRouteCreated set is skipped while
                        // points are starting.
                        if (objectPropertiesHolderForGet.TryGetObjectProperty(objectOid, routePointDates.SrcTag, out var objectProperty)
                            && (context & routePointDates.Context) != RouteManagerEventType.None)
                        {
                            // The source value is a Windows file time and is converted to a local
                            // DateTime before the offset is added.
                            var srcDateTime = DateTime.FromFileTime(objectProperty.Value.GettVal());
                            var localSrcDateTime = srcDateTime.ToLocalTime(); // This prevents the daylight-saving switch time concern.
                            var dstDateTime = default(DateTime);
                            var dateTimeWasEvaluated = false;
                            if (OIDToExecutor.TryGetValue(objectOid, out var executor)
                                && OIDToCategoryParent.TryGetValue(executor, out var parentCategory))
                            {
                                // The same category is passed twice so that one call answers both
                                // questions: index 0 tells whether it is or inherits from
                                // Employee, and index 1 whether it is or inherits from Department.
                                var isOrInherited = session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(new[] { parentCategory, parentCategory }, new[] { Employee.Category.OID, Department.Category.OID });
                                var needCounted = isOrInherited[0];
                                var departmentFounded = isOrInherited[1];

                                var objectWhichWaitingForCorrection = OIDConverter.Unspecified;
                                // Department is checked first, so a department executor's own
                                // calendar is used directly without any user lookup.
                                if (departmentFounded)
                                {
                                    objectWhichWaitingForCorrection = executor;
                                    dstDateTime = calendarManager.EvaluateDeadLine(objectWhichWaitingForCorrection, localSrcDateTime, routePointDates.TimeSpan);
                                    dateTimeWasEvaluated = true;
                                }
                                else if (needCounted)
                                {
                                    try
                                    {
                                        // An employee counts only if its parent is the actors
                                        // dictionary. Any other parent is reported with the
                                        // deleted-user text, and a missing parent gets its own
                                        // message.
                                        if (OIDToParent.TryGetValue(executor, out var parentOid))
                                        {
                                            if (!parentOid.IsEquals(Objects.ActorsDictionaryOID))
                                                throw new ApplicationException(string.Format(Resource.DeletedUserText,
                                                    session.ObjectDataManager.GetObjectDisplayName(executor)));
                                            // For an employee, the deadline is evaluated on the
                                            // calendar of the user's department.
                                            objectWhichWaitingForCorrection = usersCache.GetUser(executor).Department;
                                            dstDateTime = calendarManager.EvaluateDeadLine(objectWhichWaitingForCorrection, localSrcDateTime, routePointDates.TimeSpan);
                                            dateTimeWasEvaluated = true;
                                        }
                                        else
                                        {
                                            throw new ApplicationException(
                                                $"User {executor.ToStringRepresentation()} has no Parent property!");
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // Any failure in the employee branch closes the task with
                                        // the exception's message. dateTimeWasEvaluated stays
                                        // false, so the plain sum below is still written.
                                        TaskPointExceptionClose.CloseTaskWithException(session, objectOid, e.Message);
                                    }
                                }
                            }
                            // Used when there is no executor, the executor is neither an employee
                            // nor a department, or the evaluation failed. For example, 09:00 with
                            // a TimeSpan of 3 hours gives 12:00 local time.
                            if (!dateTimeWasEvaluated)
                                dstDateTime = localSrcDateTime + routePointDates.TimeSpan;

                            objectPropertiesHolderForUpdate.AddProperties(objectOid, ObjectPropertyBuilder.Create(dstDateTime, routePointDates.DstTag));
                        }
                    }
                }

                // The batched update is written only if at least one destination date was
                // produced.
                if (objectPropertiesHolderForUpdate.OIDsToProps.Count != 0)
                    objectPropertiesHolderForUpdate.SetProperties();
            }
        }

        /// <summary>
        /// For each finished base point that has neither a report date nor an executor report, and
        /// is not waiting for one, it writes a "discarded by author" report. Where allowed, it also
        /// records the acting executor. Points with nothing to write are skipped.
        /// </summary>
        protected override void _OnAfterPointsFinished(IRouteContext evContext, params OID[] pointsOIDs)
        {
            RoutePoint[] routePoints;
            var basePointOids = RoutePointsByCategory.FilterByCategory(evContext, EDMS_Routes_BasePoint.CategoryId, pointsOIDs, out routePoints);
            if (basePointOids == null || basePointOids.Length == 0)
                return;

            var session = evContext.Session;
            var odm = session.ObjectDataManager;
            // Despite its name, this array holds the category OID of each base point. It is
            // indexed in parallel with basePointOids and with props below.
            var allRouteOids = evContext.Route.GetRoutePointsFromOIDs(basePointOids).Select(p => p.CategoryOID).ToArray();
            var pointWithActingInformationCategoryOidInheritedArray = (bool[])null;
            // The category check runs only when licensing allows storing acting users. Otherwise
            // the array stays null and no acting executor is written.
            if (ActingUsersInWorkflowPoints.StoreActingUsersInWorkflowPointsAllowed(session.LicensingManager))
                pointWithActingInformationCategoryOidInheritedArray = odm.CategoriesManager
                    .IsOrInheritedFrom(allRouteOids, OIDExtensions.CreateArray(Schema.PointWithActingInformation.Category.ID, allRouteOids.Length));

            var roleManager = session.AccessControlManager.RoleManager;
            var currentUser = roleManager.ActAsUserOID;
            var currentActingUser = roleManager.ActingUserOID;
            // An acting user is recorded only when someone acts on behalf of a different user, and
            // never when that someone is the administrator.
            if (currentUser.IsEquals(currentActingUser) || currentActingUser.IsEquals(Objects.AdministratorUserOID))
                currentActingUser = OIDConverter.Unspecified;

            // Index 0 is the report date, index 1 the executor report, and index 2 the waiting
            // flag.
            var props = odm.GetProperties(basePointOids,
                PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
                PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT,
                EDMS.Schema.Routes.ExaminationPoint.Attributes.WaitingForExecutorReport.Tag);

            var routePointOidToFinishedNow = new List<OID>();
            var propsNow = new List<ObjectProperty[]>();

            var weHaveDiscardedByAuthorIn = false;
            var discardedByAuthorOidsForTraceOnly = new List<OID>();

            for (int i = 0; i < props.Length; i++)
            {
                var prop = props[i];
                if (prop != null)
                {
                    var propsToSet = new List<ObjectProperty>();
                    // The discard branch is entered only when neither the report date nor the
                    // executor report came back under its own tag.
                    if (!prop[0].PropertyTag.IsEquals(PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE) && !prop[1].PropertyTag.IsEquals(PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT)) // EDMS_FIELD_REPORT_DATE
                    {
                        var waitingForReport = false;
                        if (prop[2].PropertyTag.IsEquals(EDMS.Schema.Routes.ExaminationPoint.Attributes.WaitingForExecutorReport.Tag))
                            waitingForReport = prop[2].Value.GetbVal();

                        if (!waitingForReport) // Only if we are not waiting for Executor report -- discard Executor report by author right now.
                        {
                            // The text is built from the current user's display name. The same
                            // text goes into both the executor report and the notification
                            // contents.
                            var discardedByAuthor = string.Format(Resource.DiscardedByAuthor, odm.GetObjectDisplayName(currentUser));
                            weHaveDiscardedByAuthorIn = true;
                            discardedByAuthorOidsForTraceOnly.Add(basePointOids[i]);
                            var discardedByAuthorProps = new[]
                            {
                                ObjectPropertyBuilder.Create(discardedByAuthor, PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT),
                                ObjectPropertyBuilder.Create(discardedByAuthor, PropertyTags.EDMS_Routes_BasePoint.NotificationContents),
                                ObjectPropertyBuilder.Create(currentUser, PropertyTags.CA_Task.EDMS_FIELD_AUTHOR_FINISH_DEADLINE_REAL)
                            };
                            propsToSet.AddRange(discardedByAuthorProps);
                        }
                    }
                    // This is checked separately from the discard branch, so a point that already
                    // has a report can still receive the acting executor.
                    if (pointWithActingInformationCategoryOidInheritedArray != null && pointWithActingInformationCategoryOidInheritedArray[i]
                        && !currentActingUser.IsEmptyOrUnspecified())
                        propsToSet.Add(ObjectPropertyBuilder.Create(currentActingUser, Schema.PointWithActingInformation.Attributes.ActingExecutor.Tag));

                    // Points with nothing to set are left out, which keeps
                    // routePointOidToFinishedNow and propsNow aligned for the batch write.
                    if (propsToSet.Count > 0)
                    {
                        routePointOidToFinishedNow.Add(basePointOids[i]);
                        propsNow.Add(propsToSet.ToArray());
                    }
                }
            }

            // The trace lists every base point of the event and the subset that was discarded by
            // the author.
            if (weHaveDiscardedByAuthorIn)
            {
                string routePointsStr = string.Join(";", OIDConverter.ToStrings(basePointOids));
                string discardedStr = string.Join(";", OIDConverter.ToStrings(discardedByAuthorOidsForTraceOnly.ToArray()));

                _TraceInfo($"_OnAfterPointsFinished: evContext.Route {evContext.Route.OID.ToStringRepresentation()} realPointsOIDs: " +
                            $"{routePointsStr},  discarded by author applied: {discardedStr}");
            }

            // The write uses the event's object data manager directly, without the cloned session
            // and lock bypass used by the other writers.
            if (routePointOidToFinishedNow.Count != 0)
                odm.SetProperties(routePointOidToFinishedNow.ToArray(), propsNow.ToArray());
        }

    }
}
