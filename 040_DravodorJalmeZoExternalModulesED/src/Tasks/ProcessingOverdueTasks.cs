/*
 * Processes overdue route points whose category derives from the transfer-to-another-executor
 * point category, in two passes inside Execute. The first pass completes points flagged to report
 * automatically: it marks them inactive, writes finish and report dates and a report text, adds a
 * coordination result for approval-type categories, and then deletes the flags. The second pass
 * handles points flagged for transfer. It looks up the old executor in the overdue-tasks
 * dictionary, picks a replacement (the only candidate, or the active candidate with the fewest
 * recent active points), can extend the estimated finish date, and sets the new executor. Both
 * passes share the session, the category and date restrictions and the sort order built at the
 * start, and Stop sets a flag that is checked between points.
 */
#region #using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.Resources;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

#endregion

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks
{
    /// <summary>
    /// Once Stop has been called the flag is never cleared, so a later Execute on the same instance
    /// still runs the first query but processes no points.
    /// </summary>
    class ProcessingOverdueTasks
    {
        #region Private Fields

        /// <summary>
        /// Every query and write goes through this session, except the automatic completion, which
        /// uses a clone of it so that it can act as the executor.
        /// </summary>
        private ISession _Session;

        /// <summary>
        /// Categories that are skipped even when they are not abstract; only the keys are read, and
        /// lookups compare OIDs with the OID equality comparer.
        /// </summary>
        private static Dictionary<OID, Object> _ExclusionCategory = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance)
                                                                    {
                                                                        { EDMS.Schema.EDMS_Routes_CopyReferencePoint.CategoryID, null },
                                                                        { ScriptRoutePoint.Category.OID, null },
                                                                        { PublicationOfDocumentInFolder.Category.OID, null },
                                                                        { Schema.ApprovalWithAddOthers.Category.ID, null },
                                                                        { ExaminationPoint.Category.OID, null }
                                                                    };
        
        /// <summary>
        /// Abstract categories are normally skipped; a key here lets that abstract category
        /// through, though the exclusion set still wins because the test groups as (abstract and
        /// not included) or excluded.
        /// </summary>
        private static Dictionary<OID, Object> _IncludeCategory = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance)
                                                                    {
                                                                        { EDMS.Schema.CA_Task.CategoryId, null }
                                                                    };

        /// <summary>
        /// Volatile so that a Stop call from another thread is seen by the checks inside the
        /// running loops.
        /// </summary>
        private volatile Boolean _StopRequested;

        /// <summary>
        /// A point of any of these categories, or of one inheriting from them, gets the report text
        /// with the agreement result plus a coordination result when it is completed automatically.
        /// </summary>
        private static readonly OID[] _CATEGORIES_APPROVAL_RESULT_REQUIRED = new[]
        {
            EDMS.Schema.RoutePoint.ViseOfExecution.Category.OID,
            EDMS.Schema.Approval.Signature.Category.OID,
            EDMS.Schema.Approval.EDMS_Approval.Category.OID,
            Schema.ApprovalWithAddOthers.Category.ID,
            EDMS.Schema.Resolution.Category.OID,
            EDMS.Schema.Approval.Registration.Category.OID
        };

        #endregion

        #region Construct and Destruct

        /// <summary>
        /// A null session is rejected at once, so the rest of the class can use _Session without
        /// checks.
        /// </summary>
        public ProcessingOverdueTasks(ISession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }
            else
            {
                _Session = session;
            }
        }

        #endregion

        #region Methods

        
        /// <summary>
        /// Only requests a stop: the point being handled finishes all its writes, and the flag is
        /// checked before each point and between the two passes.
        /// </summary>
        public void Stop()
        {
            _StopRequested = true;
        }

        
        /// <summary>
        /// The order of the passes matters because the transfer pass reuses restriction,
        /// controlDateRestriction and orderSet from the first; an early return before they are
        /// built skips both passes.
        /// </summary>
        public void Execute()
        {
            #region Processing automatically reported points

            IObjectDataManager objectDataMan = _Session.ObjectDataManager;
            var categoryMan = objectDataMan.CategoriesManager;

            // Gets the children of the route point category; the descriptions are requested with
            // their parent category OIDs so the loop below can test which categories have the
            // transfer category as a parent.
            OID[] children = categoryMan.GetChildCategories(RoutePoint.Category.OID, false);
            CategoryDescription[] descriptions = categoryMan.GetCategoryDescriptions(children, CategoryDescription.Fields.AllExceptParentCategoryOIDsAndIcon | CategoryDescription.Fields.ParentCategoryOIDs, AttributeDescription.Fields.All, true);
            // With no category descriptions there is nothing to query, and neither pass runs.
            if (descriptions == null || descriptions.Length == 0)
            {
                return;
            }

            var categoriesApprovalList = new List<OID>();
            foreach (var desc in descriptions)
            {
                // Example: the abstract CA_Task category passes the first clause because it is in
                // the include set, while a non-abstract category in the exclusion set is still
                // skipped.
                if (desc.Abstract && !_IncludeCategory.ContainsKey(desc.CategoryOID) || _ExclusionCategory.ContainsKey(desc.CategoryOID))
                {
                    continue;
                }

                // A category is kept only if the transfer-to-another-executor category is among
                // its listed parents; the break adds it at most once even if that parent appears
                // twice.
                foreach (var parentOID in desc.ParentCategoryOIDs)
                {
                    if (!parentOID.IsEquals(RoutePointTransferToAnotherExecutor.Category.ID))
                    {
                        continue;
                    }

                    categoriesApprovalList.Add(desc.CategoryOID);
                    break;
                }
            }

            // Returning here also skips the transfer pass, which would filter on the same empty
            // category list.
            if (categoriesApprovalList.Count == 0)
            {
                return;
            }

            // Found points come back sorted by their creation time, so both loops handle them in
            // that order.
            SortOrderSet orderSet = new SortOrderSet();
            orderSet.SortOrders = new SortOrder[1];
            orderSet.SortOrders[0].Order = 0;
            orderSet.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.ObjectCreationTime);

            var containerRestrictions = new List<TableRestrictionHelper>();
            // Builds one category-equality restriction per candidate category and wraps them all
            // in `restriction`, which the transfer pass reuses.
            for (int i = 0; i < categoriesApprovalList.Count; i++)
            {
                var categoryRestriction = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, categoriesApprovalList[i], 4);
                containerRestrictions.Add(new TableRestrictionHelper(4, categoryRestriction));
            }

            TableRestrictionHelper restriction = new TableRestrictionHelper(1, containerRestrictions.ToArray());
            // Limits the first pass to points whose ReportAutomatically flag is true.
            PropertyRestrictionHelper automaticallyTransferHelper = new PropertyRestrictionHelper(RoutePointTransferToAnotherExecutor.Attributes.ReportAutomatically.Tag, true, 4);
            TableRestrictionHelper automaticallyRestriction = new TableRestrictionHelper(4, automaticallyTransferHelper);
            
            //проверка отсатка контрольного срока по задаче
            PropertyRestrictionHelper controlDateHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.EstimatedFinishDate.Tag, DateTime.Now, 0);
            // The estimated finish date is compared with the local time taken once here, and the
            // transfer pass reuses this restriction, so both passes test against the same moment.
            TableRestrictionHelper controlDateRestriction = new TableRestrictionHelper(4, controlDateHelper);
            
            // The final query requires the category, the automatic-report flag and the date
            // condition together.
            TableRestrictionHelper fullRestriction = new TableRestrictionHelper(0,restriction, automaticallyRestriction, controlDateRestriction);

            var results = objectDataMan.GetObjectsInContainers(null, fullRestriction, orderSet);
            if (results != null && results.Length != 0)
            {
                // The loop relies on each returned row following this tag order: executor,
                // positive result, category. It checks the tags at positions 0 and 2 before
                // reading them.
                ObjectProperty[][] properties1 = objectDataMan.GetProperties(results, new[] {
                    RoutePoint.Attributes.Executor.Tag,
                    RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag,
                    PropertyTags.ObjectCategoryOID
                });
                // If the property rows can't be paired one-to-one with the found points, the whole
                // first pass is skipped.
                if (properties1 != null && properties1.Length == results.Length)
                {
                    for (int i = 0; i < results.Length; i++)
                    {
                        // Checked before each point, so a stop never interrupts the writes for a
                        // point that has already started.
                        if (_StopRequested)
                        {
                            break;
                        }

                        ObjectProperty[] props = properties1[i];
                        // Executor and category are required. PositiveResult is optional: if slot
                        // 1 carries another tag, errorInSystem stays false.
                        if (props == null
                            || !props[0].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag)
                            || !props[2].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                        {
                            continue;
                        }
                        OID categoryOID = props[2].Value.GetoidVal();
                        OID userOID = props[0].Value.GetoidVal();
                        Boolean errorInSystem = false;
                        if (props[1].PropertyTag.IsEquals(RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag))
                        {
                            errorInSystem = props[1].Value.GetbVal();
                        }

                        // Defaults to the not-agreed result. Example: PositiveResult true sets
                        // errorInSystem, so reslutOID becomes AgreeOID and the report uses the
                        // agreed text.
                        OID reslutOID = Result.NotAgreeOID;
                        string resultText = AgreementResult_NotAgree;
                        if (errorInSystem)
                        {
                            reslutOID = Result.AgreeOID;
                            resultText = AgreementResult_Agree;
                        }

                        // Every completed point is made inactive, and its finish date and report
                        // date get the session's UTC time.
                        List<ObjectProperty> setRouteProperties = new List<ObjectProperty>();
                        setRouteProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(false, RoutePoint.Attributes.Active.Tag));
                        setRouteProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_Session.UTCTime, RoutePoint.Attributes.FinishDate.Tag));
                        setRouteProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_Session.UTCTime, EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE));

                        string executorReport = Resources.ProcessedSystemReactionTimeOutReportText;
                        bool isApprovalResult = false;
                        // The point's category is repeated once for each of the six approval
                        // categories and tested against them pair by pair; any true means it is
                        // one of them or inherits from one.
                        if (categoryMan.IsOrInheritedFrom(OIDExtensions.CreateArray(categoryOID, _CATEGORIES_APPROVAL_RESULT_REQUIRED.Length), _CATEGORIES_APPROVAL_RESULT_REQUIRED).Contains(true))
                        {
                            executorReport = String.Format(Resources.ProcessedSystemReactionTimeOutWithApprovalResultReportText, resultText);
                            isApprovalResult = true;
                        }
                        setRouteProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(executorReport, EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT));
                        // The coordination result is written only for approval-type categories;
                        // other points get only the plain timeout report.
                        if (isApprovalResult)
                        {
                            setRouteProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(reslutOID, CoordinatePoint.Attributes.CoordinationResult.Tag));
                        }

                        // The properties are set in a cloned session acting as the executor;
                        // finally ends the act-as even if SetProperties throws, and using disposes
                        // the clone.
                        using (var session = _Session.Clone())
                        {
                            session.AccessControlManager.RoleManager.BeginActAs(userOID);
                            try
                            {
                                session.ObjectDataManager.SetProperties(results[i], setRouteProperties.ToArray());
                            }
                            finally
                            {
                                session.AccessControlManager.RoleManager.EndActAs();
                            }
                        }

                        // Deleting both flags on the main session, with object locks ignored,
                        // stops the point from matching the automatic-report query again. If
                        // SetProperties threw, this is not reached and the exception leaves
                        // Execute.
                        var lst = new List<TPropertyTag[]>();
                        lst.Add(new[] { RoutePointTransferToAnotherExecutor.Attributes.ReportAutomatically.Tag, RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag });
                        using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                            _Session.ObjectDataManager.DeleteProperties(new[] { results[i] }, lst.ToArray());

                        // Records which point was completed automatically by the system.
                        TraceSources.Main.Instance.TraceInformation(String.Format(Resources.PointWasAutomaticallyCompletedSystemText, results[i].ToStringRepresentation()));
                    }
                }
            }
            #endregion

            #region Processing Transfer to another executor

            // A stop requested during the first pass prevents the transfer pass from starting.
            if (_StopRequested)
            {
                return;
            }

            // The transfer pass keeps the same categories and date condition but requires
            // TransferToAnotherEmployee to be true instead of ReportAutomatically.
            PropertyRestrictionHelper transferHelper = new PropertyRestrictionHelper(RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag, true, 4);
            TableRestrictionHelper transferRestriction = new TableRestrictionHelper(4, transferHelper);
            TableRestrictionHelper fullRestrictionExecutorTransfer = new TableRestrictionHelper(0, restriction, transferRestriction, controlDateRestriction);
            results = null;
            results = _Session.ObjectDataManager.GetObjectsInContainers(null, fullRestrictionExecutorTransfer, orderSet);
            if (results != null && results.Length != 0)
            {
                // Only the current executor is needed here; each row is checked for exactly that
                // one tag below.
                ObjectProperty[][] properties1 = _Session.ObjectDataManager.GetProperties(results, new[] {
                    RoutePoint.Attributes.Executor.Tag
                });

                // The defaults mean no extension. The dictionary options are read once per run,
                // not once per point.
                bool extendTaskTime = false;
                int termInDays = -1;

                ObjectProperty[] optionsProperties = _Session.ObjectDataManager.GetProperties(TransferOfOverdueTasksDictionary.Objects.TransferOfOverdueTasksDictionaryOID,
                  new TPropertyTag[]
                      {
                          TransferOfOverdueTasksDictionary.Attributes.ExtendTaskExecutionTime.Tag,
                          TransferOfOverdueTasksDictionary.Attributes.TermInDays.Tag
                      });
                // Each option is used only if its own tag matches; if the count isn't two, both
                // defaults stay.
                if (optionsProperties != null
                    && optionsProperties.Length == 2)
                {
                    if (optionsProperties[0].PropertyTag.IsEquals(TransferOfOverdueTasksDictionary.Attributes.ExtendTaskExecutionTime.Tag))
                    {
                        extendTaskTime = optionsProperties[0].Value.GetbVal();
                    }
                    if (optionsProperties[1].PropertyTag.IsEquals(TransferOfOverdueTasksDictionary.Attributes.TermInDays.Tag))
                    {
                        termInDays = optionsProperties[1].Value.GetlVal();
                    }
                }

                // If the executor rows don't match the found points one-to-one, no transfer is
                // done.
                if (properties1 != null && properties1.Length == results.Length)
                {
                    for (int i = 0; i < results.Length; i++)
                    {
                        if (_StopRequested)
                        {
                            break;
                        }

                        // A point is skipped, and keeps its flag, unless it has exactly one
                        // executor property.
                        if (properties1[i] == null || properties1[i].Length != 1 || !properties1[i][0].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))
                        {
                            continue;
                        }

                        // executorOID starts unspecified and is set only by one of the selection
                        // branches below.
                        OID oldExecutorOID = properties1[i][0].Value.GetoidVal();
                        OID executorOID = Converters.OID.Unspecified;

                        // Finds the dictionary records whose Employee equals the old executor,
                        // among the Records children of the overdue-tasks dictionary; only the
                        // first match is used.
                        PropertyRestrictionHelper transferToAnotherEmployee = new PropertyRestrictionHelper(TransferToAnotherExecutor.Attributes.Employee.Tag, oldExecutorOID, 4);
                        TableRestrictionHelper rootRestriction = new TableRestrictionHelper(4, transferToAnotherEmployee);
                        OID[] rootOID = _Session.ObjectDataManager.GetChildren(new[] { TransferOfOverdueTasksDictionary.Objects.TransferOfOverdueTasksDictionaryOID }, new[] { TransferOfOverdueTasksDictionary.Attributes.Records.Tag }, rootRestriction);
                        // When the executor has no record, the message is traced and the transfer
                        // flag deleted, so the point is not tried again on later runs.
                        if (rootOID == null || rootOID.Length == 0)
                        {
                            _TraceInfoAndDeleteProperties(String.Format(Resources.NoRecordsInDictionaryText, _Session.ObjectDataManager.GetObjectDisplayName(oldExecutorOID)), results[i]);
                            continue;
                        }

                        // Employees is a multi-valued list of candidate replacements; a missing or
                        // mismatched property is handled like a missing record.
                        ObjectProperty[] recordEmployees = _Session.ObjectDataManager.GetProperties(rootOID[0], new[] { TransferToAnotherExecutor.Attributes.Employees.Tag });
                        if (recordEmployees == null || recordEmployees.Length == 0 || !recordEmployees[0].PropertyTag.IsEquals(TransferToAnotherExecutor.Attributes.Employees.Tag))
                        {
                            _TraceInfoAndDeleteProperties(String.Format(Resources.NoRecordsInDictionaryText, _Session.ObjectDataManager.GetObjectDisplayName(oldExecutorOID)), results[i]);
                            continue;
                        }

                        OID[] employees = recordEmployees[0].Value.GetMVoidVal();
                        if (employees == null || employees.Length == 0)
                        {
                            _TraceInfoAndDeleteProperties(String.Format(Resources.NoRecordsInDictionaryText, _Session.ObjectDataManager.GetObjectDisplayName(oldExecutorOID)), results[i]);
                            continue;
                        }
                        // With several candidates, inactive ones are dropped, and the active one
                        // with the fewest matching points in their inbox is chosen.
                        if (employees.Length > 1)
                        {
                            List<OID> activeUsers = new List<OID>();

                            for (int j = 0; j < employees.Length; j++)
                            {
                                if (!_IsActiveUser(employees[j]))
                                {
                                    continue;
                                }
                                activeUsers.Add(employees[j]);
                            }

                            // Maps each active candidate to their point count; candidates whose
                            // inbox property is missing get no entry.
                            Dictionary<OID, int> employeeRoutes = new Dictionary<OID, int>();
                            ObjectProperty[][] properties2 = _Session.ObjectDataManager.GetProperties(activeUsers.ToArray(), new[] { EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskInbox });
                            // A null or mismatched result leaves the map empty, which leads to the
                            // no-active-users branch below.
                            if (properties2 != null && properties2.Length == activeUsers.Count)
                            {
                                for (int j = 0; j < activeUsers.Count; j++)
                                {
                                    if (properties2[j] == null || properties2[j].Length != 1 || !properties2[j][0].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskInbox))
                                    {
                                        continue;
                                    }

                                    OID taskFolderOid = properties2[j][0].Value.GetoidVal();

                                    // Counts inbox points that are active and executed by this
                                    // candidate, with a start date compared against both now and
                                    // fourteen days before now.
                                    PropertyRestrictionHelper isActivePoint = new PropertyRestrictionHelper(RoutePoint.Attributes.Active.Tag, true, 4);
                                    TableRestrictionHelper activePointRestriction = new TableRestrictionHelper(4, isActivePoint);

                                    PropertyRestrictionHelper userPoint = new PropertyRestrictionHelper(RoutePoint.Attributes.Executor.Tag, activeUsers[j], 4);
                                    TableRestrictionHelper userPointRestriction = new TableRestrictionHelper(4, userPoint);

                                    PropertyRestrictionHelper startDate = new PropertyRestrictionHelper(RoutePoint.Attributes.StartDate.Tag, DateTime.Now, 1);
                                    TableRestrictionHelper startDateRestriction = new TableRestrictionHelper(4, startDate);

                                    PropertyRestrictionHelper startDateMin = new PropertyRestrictionHelper(RoutePoint.Attributes.StartDate.Tag, DateTime.Now.AddDays(-14), 3);
                                    TableRestrictionHelper startDateMinRestriction = new TableRestrictionHelper(4, startDateMin);

                                    TableRestrictionHelper taskRestriction = new TableRestrictionHelper(0, activePointRestriction, userPointRestriction, startDateRestriction, startDateMinRestriction);

                                    // The count is taken over the Documents children of the
                                    // candidate's inbox folder under the combined restriction.
                                    int routesCount = _Session.ObjectDataManager.GetChildrenCount(taskFolderOid, Folder.Attributes.Documents.Tag, taskRestriction);
                                    employeeRoutes[activeUsers[j]] = routesCount;
                                }
                            }

                            // No counted candidate means no one can take the point: the message is
                            // traced, the transfer flag deleted and the point skipped.
                            if (employeeRoutes.Count == 0)
                            {
                                _TraceInfoAndDeleteProperties(String.Format(Resources.NotActiveUsersText, _Session.ObjectDataManager.GetObjectDisplayName(oldExecutorOID), oldExecutorOID.ToStringRepresentation()), results[i]);
                                continue;
                            }

                            // The first entry seeds the minimum and only a strictly smaller count
                            // replaces it, so ties keep the entry met first. Example: A=3, B=1,
                            // C=1 selects B.
                            OID minRouteOID = Converters.OID.Unspecified;
                            Int32 minRouteCount = 0;
                            foreach (var emRoutes in employeeRoutes)
                            {
                                if (minRouteOID.IsEmptyOrUnspecified())
                                {
                                    minRouteOID = emRoutes.Key;
                                    minRouteCount = emRoutes.Value;
                                    executorOID = minRouteOID;
                                    continue;
                                }

                                if (emRoutes.Value >= minRouteCount)
                                {
                                    continue;
                                }

                                minRouteOID = emRoutes.Key;
                                minRouteCount = emRoutes.Value;
                                executorOID = minRouteOID;
                            }
                        }
                        else
                        {
                            // A single candidate is taken only if active; otherwise the point's
                            // transfer flag is deleted after tracing.
                            if (_IsActiveUser(employees[0]) == false)
                            {
                                _TraceInfoAndDeleteProperties(String.Format(Resources.NotActiveExecutorText, results[i].ToStringRepresentation(),
                                    _Session.ObjectDataManager.GetObjectDisplayName(employees[0]),
                                    employees[0].ToStringRepresentation()), results[i]);
                                continue;
                            }

                            executorOID = employees[0];
                        }

                        if (!executorOID.IsEmptyOrUnspecified())
                        {
                            // Object locks are ignored so the executor change can be written even
                            // while the point is locked.
                            using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                            {
                                List<ObjectProperty> objectProperties = new List<ObjectProperty>();

                                // The deadline is extended only when the option is on and the term
                                // is positive. Example: termInDays 5 sets the estimated finish
                                // date to the local time now plus five days.
                                if (extendTaskTime && termInDays > 0)
                                {
                                    DateTime estimatedFinishDate = DateTime.Now.AddDays(termInDays);
                                    objectProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(estimatedFinishDate, RoutePoint.Attributes.EstimatedFinishDate.Tag));
                                }

                                // The executor is written in the same SetProperties call as any
                                // new estimated finish date.
                                objectProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(executorOID, RoutePoint.Attributes.Executor.Tag));

                                _Session.ObjectDataManager.SetProperties(results[i], objectProperties.ToArray());
                            }
                        }

                        // The trace names the point and both the old and new executors, each by
                        // display name and OID string.
                        TraceSources.Main.Instance.TraceInformation(
                            String.Format(Resources.AutomaticallyChangedExecutorText,
                                results[i].ToStringRepresentation(),
                                _Session.ObjectDataManager.GetObjectDisplayName(oldExecutorOID),
                                oldExecutorOID.ToStringRepresentation(),
                                _Session.ObjectDataManager.GetObjectDisplayName(executorOID),
                                executorOID.ToStringRepresentation()));
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Traces the message, then deletes only the TransferToAnotherEmployee flag, ignoring
        /// locks, so the point drops out of the transfer query; its other properties are left
        /// unchanged.
        /// </summary>
        private void _TraceInfoAndDeleteProperties(String infoMess, OID userPointOID)
        {
            TraceSources.Main.Instance.TraceInformation(infoMess);

            var lst = new List<TPropertyTag[]>();
            lst.Add(new[] { RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag });

            using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                _Session.ObjectDataManager.DeleteProperties(new[] { userPointOID }, lst.ToArray());
        }

        /// <summary>
        /// A user counts as active only if their account exists and is not disabled, and their
        /// employee State equals the Active state; any missing data gives false.
        /// </summary>
        private Boolean _IsActiveUser(OID userOID)
        {
            #region Проверка активности учетной записи и состояния сотрудника

            // проверка активности учетной записи пользоваетля
            UserInfo[] userInfo = _Session.AccessControlManager.UserManagment.GetUserInfos(new[] { userOID });
            if (userInfo == null
                || userInfo.Length == 0)
                return false;
            // Tests the Disabled bit of the account options flags, so other set options don't
            // matter.
            if ((userInfo[0].AccountOptions & AccountOptions.Disabled) != 0)
                return false;

            // проверка состояния сотрудника
            var state = _Session.ObjectDataManager.GetProperties(userOID, new[] { BusinessLogic.Schema.Employee.Attributes.State.Tag });
            if (state == null
                || state.Length == 0
                || !state[0].PropertyTag.IsEquals(BusinessLogic.Schema.Employee.Attributes.State.Tag))
                return false;
            // Any state other than the Active employee state, including an unset one, makes the
            // user inactive.
            if (!state[0].Value.GetoidVal().IsEquals(EmployeeState.States.Active.OID))
                return false;

            return true;
            #endregion
        }

        #endregion
    }
}
