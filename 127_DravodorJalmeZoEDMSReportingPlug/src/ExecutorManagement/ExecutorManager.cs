/*
 * Builds the data for an executor workload report by querying the object store through the
 * session. GetTasksInfo drives the flow: it reads all users and groups, finds documents of the
 * given categories registered in a period, and collects the routes attached to those documents. It
 * then selects route points in one of three ways: all of them by category, those past their
 * deadline, or those whose deadline falls within a reminder window. Each point's properties are
 * read in one batch, turned into TaskInfo records grouped per executor in a ReportInfo, and then
 * given the registration number, date, summary and correspondent of their linked documents.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement
{
	using System;
	using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
	using Object = System.Object;
	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
	using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
	using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using DS;
	using Dravodor.TemplateLibrary;
	using System.Collections.Generic;

	using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
	using Routes = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
	using EdmsPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
	using RegistrationRecord = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord;
	using RegistrationDocument = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;
	using RoutesDocument = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document;
	using BusinessLogicObjects = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects;

    /// <summary>
    /// Класс предоставляет методы для работы с исполнителями.
    /// </summary>
    public class ExecutorManager
    {
        /// <summary>
        /// Категории пунктов исполнения.
        /// </summary>
        private static readonly Dictionary<OID, Object> _EXECUTION_POINTS_CATEGORIES = new Dictionary<OID, Object>(OIDHelper.EqualityComparer.Instance)
        {
            {CA_Task.CategoryId, null},
            {Routes.ExecutionAutoClosePoint.Category.OID, null},
            {Routes.ExecutionPoint.Category.OID, null},
        };

		/// <summary>
		/// Lazily built OR restriction over point categories; _GetPointCategoryRestrict caches it
		/// here, so the overdue and approaching queries of this instance reuse the same helper
		/// object.
		/// </summary>
		TableRestrictionHelper _PointCategoryRestrict;

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        /// <param name="session">Сессия.</param>
        public ExecutorManager(IJalmeZoSession session)
        {
            // No check is made here; with a null session, every method that queries the store
            // throws on its first access to Session.
            Session = session;
        }

        /// <summary>
        /// Отдает все подразделения и сотрудников системы.
        /// </summary>        
        public Dictionary<OID, string> GetExecutors()
        {
            // Uses the platform's OID equality comparer, so OIDs returned by different queries
            // match as dictionary keys.
            Dictionary<OID, string> exec = new Dictionary<OID, string>(OIDHelper.EqualityComparer.Instance);

            // Reads the child records of the users-and-groups dictionary object through its
            // records property, passing a restriction with no fields set.
            OID[] userOIDs = Session.ObjectDataManager.GetChildren(new OID[] { BusinessLogicObjects.UsersAndGroupsDictionaryOID },
                new TPropertyTag[] { DictionaryProperties.DictionaryRecordsTag }, new TableRestriction());

            // Names are paired with userOIDs by index in the loop below, so both arrays must have
            // the same order; an OID listed twice keeps the last name.
            string[] userNames = Session.ObjectDataManager.GetObjectDisplayNames(userOIDs);

            for (int i = 0; i < userOIDs.Length; i++)
            {
                exec[userOIDs[i]] = userNames[i];
            }

            return exec;
        }

        /// <summary>
        /// Отдает документы заданных типов, зарегистрированные за период.
        /// </summary>        
        public OID[] GetDocumetOIDs(DateTime minRegDate, DateTime maxRegDate, OID departmentId, params OID[] documentTypesOIDs)
        {
            // Type filter: one equality condition on the object category per requested type,
            // joined with OR, so a document matches if it has any of the given categories.
            var docTypeRestr = new TableRestriction();
            docTypeRestr.RestrictionType = DS.resOR.ConstVal;
            docTypeRestr.Restriction = new object[documentTypesOIDs.Length];
            for (int index = 0; index < documentTypesOIDs.Length; index++)
            {
                ((object[])docTypeRestr.Restriction)[index] = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, documentTypesOIDs[index], DS.relopEQ.ConstVal).GetRestriction();
            }

            TableRestriction regRestrict;
            // The department condition is added only for a real department OID; an empty or
            // unspecified OID leaves the department unrestricted.
            if (!OIDHelper.IsEmptyOrUnspecified(departmentId))
            {
                var departmentRestrict = new PropertyRestrictionHelper();
                departmentRestrict = new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDepartment.Tag, departmentId, DS.relopEQ.ConstVal);            

                // Both date bounds are inclusive (GE and LE), so a record whose registration date
                // equals minRegDate or maxRegDate is kept.
                regRestrict = (TableRestriction)new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
                {
                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDate.Tag, minRegDate, DS.relopGE.ConstVal),
                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDate.Tag, maxRegDate, DS.relopLE.ConstVal),
                    departmentRestrict
                });
            }
            else
            {
                regRestrict = (TableRestriction)new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
                {
                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDate.Tag, minRegDate, DS.relopGE.ConstVal),
                    new PropertyRestrictionHelper(RegistrationRecord.Attributes.RegDate.Tag, maxRegDate, DS.relopLE.ConstVal)                    
                });
            }

            // The registration conditions apply to the document's registration records, not to the
            // document itself. A sub-restriction over the RegistrationRecords property therefore
            // wraps them.
            SubRestriction subRestrict = new SubRestriction();            
            subRestrict.PropertyTagSubObject = RegistrationDocument.Attributes.RegistrationRecords.Tag;
            subRestrict.Restriction = (TableRestriction)regRestrict;

            TableRestriction regExtendRestrict = new TableRestriction();
            regExtendRestrict.RestrictionType = DS.resSubRestriction.ConstVal;
            regExtendRestrict.Restriction = new object[] { subRestrict };

            // A document must pass both the type filter and the registration filter.
            TableRestriction finalRestrict = new TableRestriction();
            finalRestrict.RestrictionType = DS.resAND.ConstVal;
            finalRestrict.Restriction = new object[2];            
            ((object[])finalRestrict.Restriction)[0] = docTypeRestr;
            ((object[])finalRestrict.Restriction)[1] = regExtendRestrict;

            // No sort order is set, so callers must not rely on the order of the returned OIDs.
            return Session.ObjectDataManager.GetObjectsInContainers(null, finalRestrict, new SortOrderSet());
        }

        /// <summary>
        /// Отдает все OID маршрутов по переданным OID объектов.
        /// </summary>
        public OID[] GetAllRoutes(OID[] documentOIDs)
        {
            // Used as a set: keys are route OIDs and values are always null, so a route shared by
            // several documents is returned once.
            var resultSet = new Dictionary<OID, object>(OIDHelper.EqualityComparer.Instance);

            // One row per document, in the order of documentOIDs; column 0 is the Routes property.
            IPropertyValueHolder[][] allRoutesProps = Session.GetObjectsProperties(
                documentOIDs, new TPropertyTag[] { RoutesDocument.Attributes.Routes.Tag });

            // A null answer from the store is raised as an exception rather than treated as having
            // no routes.
            if (allRoutesProps == null) { throw new NullReferenceException("props = null"); }

            for (int i = 0; i < allRoutesProps.Length; i++)
            {
                // Documents whose Routes value is missing or empty add nothing.
                if (allRoutesProps[i][0].Exists)
                {
                    OID[] routes = allRoutesProps[i][0].Property.GetMVoidVal();
                    if (routes != null && routes.Length != 0)
                    {
                        for (int j = 0; j < routes.Length; j++)
                        {
                            resultSet[routes[j]] = null;
                        }
                    }
                }
            }

            return Sets.GetKeyArray(resultSet);
        }

        /// <summary>
        /// Отдает все OID поручений по переданным OID объектов.
        /// </summary>        
        public OID[] GetExecutionPointOIDs(OID[] documentOIDs)
        {
            // This empty array is returned on each early exit, so callers get an empty result
            // rather than null when there are no routes or no points.
            OID[] result = new OID[] { };

            OID[] allRoutes = GetAllRoutes(documentOIDs);

            if (allRoutes == null || allRoutes.Length == 0)
            {
                return result;
            }

            // Rows line up with allRoutes; the loop below indexes both arrays with the same i.
            IPropertyValueHolder[][] allPointsProps = Session.GetObjectsProperties(
                allRoutes, new TPropertyTag[] { Route.Attributes.RoutePoints.Tag });

            if (allPointsProps == null) { throw new NullReferenceException("props = null"); }

            List<OID> tempPointOIDs = new List<OID>();

            for (int i = 0; i < allRoutes.Length; i++)
            {
                if (allPointsProps[i][0].Exists)
                {
                    OID[] routes = allPointsProps[i][0].Property.GetMVoidVal();
                    if (routes != null && routes.Length != 0)
                    {
                        // Points from all routes are gathered into one list in route order, so a
                        // single batched category query can follow.
                        tempPointOIDs.AddRange(routes);
                    }
                }
            }

            if (tempPointOIDs.Count == 0)
            {
                return result;
            }

            // Fetches the category of every collected point in one call; row i belongs to
            // tempPointOIDs[i].
            IPropertyValueHolder[][] allCategories = Session.GetObjectsProperties(
                tempPointOIDs.ToArray(), new TPropertyTag[] { PropertyTags.ObjectCategoryOID });

            if (allCategories == null) { throw new NullReferenceException("props = null"); }

            // tempOIDsArr[i] holds the category of tempPointOIDs[i]. The two are kept parallel so
            // that the filter loop can map a matching category back to its point.
            OID[] tempOIDsArr = new OID[tempPointOIDs.Count];

            for (int i = 0; i < tempPointOIDs.Count; i++)
            {
                if (allCategories[i][0].Exists)
                {
                    tempOIDsArr[i] = allCategories[i][0].Property.GetoidVal();
                }
            }

            List<OID> executionOIDs = new List<OID>();

            for (int i = 0; i < tempPointOIDs.Count; i++)
            {
                // Keeps a point only when its category is one of the three keys of
                // _EXECUTION_POINTS_CATEGORIES; the dictionary is used purely for key lookup.
                if (_EXECUTION_POINTS_CATEGORIES.ContainsKey(tempOIDsArr[i]))
                {
                    executionOIDs.Add(tempPointOIDs[i]);
                }
            }

            return executionOIDs.ToArray();
        }

        /// <summary>
        /// Builds an OR of equality conditions on the executor field, one per executor OID, so a
        /// point matches if it is assigned to any listed executor. For a null or empty list it
        /// returns a TableRestriction with no type or items set. The callers place that result
        /// inside an AND with their date and category conditions.
        /// </summary>
        TableRestriction _GetExecutorsRestrict(OID[] executorOIDs)
        {
            TableRestriction executorsRestrict = new TableRestriction();
            if (executorOIDs != null && executorOIDs.Length != 0)
            {                
                executorsRestrict.RestrictionType = DS.resOR.ConstVal;
                executorsRestrict.Restriction = new object[executorOIDs.Length];
                for (int i = 0; i < executorOIDs.Length; i++)
                {
                    ((object[])executorsRestrict.Restriction)[i] =
                        new PropertyRestrictionHelper(EdmsPropertyTags.CA_Task.EDMS_FIELD_EXECUTOR, executorOIDs[i],
                        DS.relopEQ.ConstVal).GetRestriction();
                }
            }

            return executorsRestrict;
        }

        /// <summary>
        /// Отдает все OID поручений с приближающимся сроком исполнения по переданным OID объектов и исполнителям.
        /// </summary>        
        public OID[] GetApproachingExecutionPoints(OID[] documentOIDs, OID[] executorOIDs, int reminderTerm)
        {
            // The upper bound of the window is local now plus reminderTerm + 1 days. For example,
            // reminderTerm 3 at 10:00 on a Monday gives Friday 10:00, a window four days long. The
            // current time comes from the session's UTC clock, converted to local time.
            DateTime plusTerm = (Session.Session.UTCTime.ToLocalTime()).AddDays(reminderTerm + 1);

            // The lower bound is now, so deadlines that have already passed are left out of this
            // query; GetOverdueExecutionPoints selects those.
            var minDateRestrict = new PropertyRestrictionHelper(EdmsPropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                Session.Session.UTCTime.ToLocalTime(),DS.relopGE.ConstVal);

            var maxDateRestrict = new PropertyRestrictionHelper(EdmsPropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, plusTerm, DS.relopLE.ConstVal);            

            // A point must fall within the deadline window, have one of the cached point
            // categories, and pass the shared active-task and non-reported-task conditions from
            // CommonRestricts.
            TableRestrictionHelper datesRestricts = new TableRestrictionHelper(DS.resAND.ConstVal,
                new IRestrictionHelper[] { minDateRestrict, maxDateRestrict, _GetPointCategoryRestrict, CommonRestricts.GetRestrictActiveTask(), CommonRestricts.GetRestrictNonReportedTask() });

            TableRestriction pointsRestrict = new TableRestriction();
            pointsRestrict.RestrictionType = DS.resAND.ConstVal;
            // The executor filter and the date and category filter are joined with AND into the
            // restriction applied to route points.
            pointsRestrict.Restriction = new object[] { _GetExecutorsRestrict(executorOIDs), datesRestricts.GetRestriction() };

            // With no routes the method returns null, whereas GetExecutionPointOIDs returns an
            // empty array in the same case; GetTasksInfo checks for both.
            OID[] allRoutes = GetAllRoutes(documentOIDs);

            if (allRoutes == null || allRoutes.Length == 0)
            {
                return null;
            }

            // Queries the RoutePoints children of all routes in one call, filtered by
            // pointsRestrict.
            return Session.ObjectDataManager.GetChildren(allRoutes,
                new TPropertyTag[] { Route.Attributes.RoutePoints.Tag }, pointsRestrict);
        }

        /// <summary>
        /// Отдает все OID просроченных поручений по переданным OID объектов и исполнителям.
        /// </summary>        
        public OID[] GetOverdueExecutionPoints(OID[] documentOIDs, OID[] executorOIDs)
        {
            // Keeps points whose deadline is at or before local now.
            PropertyRestrictionHelper minDateRestrict = new PropertyRestrictionHelper(EdmsPropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                Session.Session.UTCTime.ToLocalTime(), DS.relopLE.ConstVal);
            

            // Uses the same category, active and non-reported conditions as the approaching query,
            // with this single date bound.
            TableRestrictionHelper datesRestricts = new TableRestrictionHelper(DS.resAND.ConstVal,
                new IRestrictionHelper[] { minDateRestrict, _GetPointCategoryRestrict, CommonRestricts.GetRestrictActiveTask(), CommonRestricts.GetRestrictNonReportedTask() });

            TableRestriction pointsRestrict = new TableRestriction();
            pointsRestrict.RestrictionType = DS.resAND.ConstVal;
            pointsRestrict.Restriction = new object[] { _GetExecutorsRestrict(executorOIDs), datesRestricts.GetRestriction() };

            OID[] allRoutes = GetAllRoutes(documentOIDs);

            if (allRoutes == null || allRoutes.Length == 0)
            {
                return null;
            }

            return Session.ObjectDataManager.GetChildren(allRoutes,
                new TPropertyTag[] { Route.Attributes.RoutePoints.Tag }, pointsRestrict);
        }

        /// <summary>
        /// Returns a cached OR over four categories: CA_Task, Routes.Approval, Routes.Execution and
        /// Routes.ExecutionAutoClosePoint. It is built on first use and reused by both deadline
        /// queries. This set is not the same as _EXECUTION_POINTS_CATEGORIES, which
        /// GetExecutionPointOIDs uses: it has Routes.Approval and Routes.Execution where that one
        /// has Routes.ExecutionPoint.
        /// </summary>
        TableRestrictionHelper _GetPointCategoryRestrict
        {
            get
            {
                if (_PointCategoryRestrict != null)
                {
                    return _PointCategoryRestrict;
                }

                var unicCategories = new OID[] {CA_Task.CategoryId, Routes.Approval.Category.OID, 
                    Routes.Execution.Category.OID, Routes.ExecutionAutoClosePoint.Category.OID    
                };

                var restricts = new List<IRestrictionHelper>();

                for (int i = 0; i < unicCategories.Length; i++)
                {
                    restricts.Add(new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, unicCategories[i], DS.relopEQ.ConstVal));
                }

                _PointCategoryRestrict = new TableRestrictionHelper(DS.resOR.ConstVal, restricts.ToArray());

                return _PointCategoryRestrict;
            }
        }

        /// <summary>
        /// Данные для построения отчета по работе исполнителей.
        /// </summary>       
        public ReportInfo GetTasksInfo(DateTime beginOfPeriod, DateTime endOfPeriod, OID[] executors, OID departmentId, int reminderTerm, ReportType reportType, params OID[] documentTypesOIDs)
        {
            // A null executor list is treated as empty, which turns off the executor filter
            // applied to tasks below.
            if (executors == null) {
                executors = new OID[0]; 
            }

            // Period bounds are stored as short date strings formatted with the current culture.
            ReportInfo result = new ReportInfo();
            result.BeginPeriod = beginOfPeriod.ToShortDateString();
            result.EndPeriod = endOfPeriod.ToShortDateString();

            // All users and groups, used both to name the chosen executors and to drop tasks whose
            // executor is not in this dictionary.
            var allExecutors = GetExecutors();
            var chosenExecutors = new Dictionary<OID, Object>(OIDHelper.EqualityComparer.Instance);

            string executorName;
            // Each requested executor with a known name is added to the report up front, so it
            // appears even with no tasks. chosenExecutors keeps every requested OID, including
            // ones without a name, for the task filter.
            for (int index = 0; index < executors.Length; index++)
            {
                executorName = String.Empty;
                chosenExecutors[executors[index]] = null;
                if(allExecutors.TryGetValue(executors[index], out executorName))
                {
                    ExecutorDescription executorInfo = new ExecutorDescription(executors[index], executorName);              
                    result.AddExecutorInfo(executorInfo, null);
                }                
            }

            // Documents of the requested types registered in the period, optionally limited to
            // departmentId.
            OID[] documentOIDs = GetDocumetOIDs(beginOfPeriod, endOfPeriod, departmentId, documentTypesOIDs);

            if (documentOIDs == null || documentOIDs.Length == 0)
            {
                return result; //нет входящих документов за указанный период
            }

            OID[] pointOIDs = null;
            // Unspecified selects all execution points by category, while Expired and Reminder
            // apply the deadline and executor filters in the query itself. Any other value leaves
            // pointOIDs null, and the report is returned without tasks.
            switch (reportType)
            {
                case ReportType.Unspecified: pointOIDs = GetExecutionPointOIDs(documentOIDs); break;
                case ReportType.Expired: pointOIDs = GetOverdueExecutionPoints(documentOIDs, executors);  break;
                case ReportType.Reminder: pointOIDs = GetApproachingExecutionPoints(documentOIDs, executors, reminderTerm); break;
                default: break;
            }

            if (pointOIDs == null || pointOIDs.Length == 0) 
            {
                return result; //нет выданых поручений
            }

            TPropertyTag[] extraProps;
            // The all-tasks report also needs StartDate (column 4) and the report date (column 5)
            // to work out each task's status; the deadline reports take the status from the query.
            if (reportType == ReportType.Unspecified)
            {                                
                extraProps = new TPropertyTag[] 
                { 
                    RoutePoint.Attributes.LinkedDocument.Tag, RoutePoint.Attributes.Executor.Tag, 
                    EdmsPropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, RoutePoint.Attributes.Content.Tag, 
                    RoutePoint.Attributes.StartDate.Tag, EdmsPropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE 
                };
            }
            else
            {
                extraProps = new TPropertyTag[] 
                { RoutePoint.Attributes.LinkedDocument.Tag, RoutePoint.Attributes.Executor.Tag, 
                    EdmsPropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, RoutePoint.Attributes.Content.Tag 
                };
            }

            // Row i belongs to pointOIDs[i], which is used again when task.PointId is set. The
            // columns are 0 linked document, 1 executor, 2 deadline and 3 content, plus 4 start
            // date and 5 report date for Unspecified.
            IPropertyValueHolder[][] allExecutionsProps = Session.GetObjectsProperties(pointOIDs, extraProps);

            if (allExecutionsProps == null) { throw new NullReferenceException("props = null"); }


            var executionDocumentOIDs = new Dictionary<OID, DocumentInfo>(OIDHelper.EqualityComparer.Instance);

            for (int index = 0; index < allExecutionsProps.Length; index++)
            {
                // Points without a linked document or an executor are skipped; in the all-tasks
                // report, a point without a start date is skipped too.
                if (!allExecutionsProps[index][0].Exists || 
                    !allExecutionsProps[index][1].Exists ||
                    (reportType == ReportType.Unspecified && !allExecutionsProps[index][4].Exists))
                { 
                    continue;
                }

                OID executorId = allExecutionsProps[index][1].Property.GetoidVal();

                // When executors are given, tasks of any other executor are dropped; this is the
                // only executor filter for Unspecified, whose query has none.
                if (executors != null && executors.Length != 0)
                {
                    if (!chosenExecutors.ContainsKey(executorId))
                    {
                        continue;
                    }
                }

                string execName = String.Empty;
                // Executors missing from the users-and-groups dictionary are skipped, so their
                // tasks never reach the report.
                if (!allExecutors.TryGetValue(executorId, out execName))
                {
                    continue;
                }
                ExecutorDescription executorInfo = new ExecutorDescription(executorId, allExecutors[executorId]);

                OID docLink = allExecutionsProps[index][0].Property.GetoidVal();
                string resolutionContent = String.Empty;

                TaskInfo task = new TaskInfo();
                DateTime plannedDate = DateTime.MinValue;
                bool hasPlannedDate = false;                

                if (allExecutionsProps[index][2].Exists)
                {
                    // The deadline is stored as a file time; DateTime.FromFileTime yields local
                    // time, the same kind as the local now compared below.
                    plannedDate = DateTime.FromFileTime(allExecutionsProps[index][2].Property.GettVal());
                    hasPlannedDate = true;
                }

                // Status rules for the all-tasks report: a report date means Executed. Without
                // one, a task is Overdue only if it has a deadline earlier than now; otherwise it
                // is OnPerfomance. For example, a deadline of 5 May with no report date gives
                // Overdue on 6 May, and the same task with a report date gives Executed.
                if (reportType == ReportType.Unspecified)
                {
                    bool hasActualDate = false;
                    if (allExecutionsProps[index][5].Exists)
                    {
                        hasActualDate = true;
                    }               

                    DateTime nowDate;
                    nowDate = Session.Session.UTCTime;

                    DateTime localTime = nowDate.ToLocalTime();
                    if (!hasPlannedDate)
                    {
                        task.Status = hasActualDate ? TaskStatus.Executed : TaskStatus.OnPerfomance;
                    }
                    else if (hasActualDate)
                        task.Status = TaskStatus.Executed;
                    else                    
                        task.Status = localTime > plannedDate ? TaskStatus.Overdue : TaskStatus.OnPerfomance;
                }
                else {
                    // Deadline reports take the status from the query: Expired points are Overdue
                    // and Reminder points are OnPerfomance.
                    task.Status = (reportType == ReportType.Expired ? TaskStatus.Overdue : TaskStatus.OnPerfomance);
                }
                if (allExecutionsProps[index][3].Exists)
                {
                    resolutionContent = allExecutionsProps[index][3].Property.GetstrVal();
                }

                // A missing deadline gives an empty PlannedDate string.
                task.PlannedDate = hasPlannedDate ? plannedDate.ToShortDateString() : String.Empty;
                task.ResolutionContent = resolutionContent;
                task.PointId = pointOIDs[index];
                task.DocumentId = docLink;

                // AddExecutorTasks files the task into the list for its status, creating the
                // executor entry if needed.
                result.AddExecutorTasks(executorInfo, task);

                // Collects each linked document once; the DocumentInfo values are filled in after
                // the loop.
                executionDocumentOIDs[docLink] = null;
            }

            // From here, documentOIDs holds only documents linked to at least one task kept above,
            // not every document found for the period.
            documentOIDs = Sets.GetKeyArray(executionDocumentOIDs);
            
            // One batch read of registration number, registration date, summary and correspondent
            // reference; rows follow documentOIDs.
            IPropertyValueHolder[][] allDocuments = Session.GetObjectsProperties(
                documentOIDs, new TPropertyTag[] { RegistrationRecord.Attributes.RegNumber.Tag, RegistrationRecord.Attributes.RegDate.Tag,
                                                    EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT, EdmsPropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT });
            // kOIDs[i] is the correspondent of documentOIDs[i], or the empty OID when the document
            // has none, so the display-name query below stays aligned by index.
            OID[] kOIDs = new OID[allDocuments.Length];
            for (int i = 0; i < allDocuments.Length; i++)
            {
                OID kOID = OIDHelper.Empty;
                if (allDocuments[i][3].Exists)
                    kOID = allDocuments[i][3].Property.GetoidVal();

                kOIDs[i] = kOID;
            }

            // Fetches all correspondent display names in one call; rows for empty OIDs are passed
            // over by the IsEmpty check below.
            IPropertyValueHolder[][] korrespondents = Session.GetObjectsProperties(kOIDs, new TPropertyTag[] { PropertyTags.DisplayName });

            if (allDocuments == null) { throw new System.ApplicationException("props = null"); }

            for (int i = 0; i < allDocuments.Length; i++)
            {
                DocumentInfo docInfo = new DocumentInfo();
                if (allDocuments[i][0].Exists)
                {
                    docInfo.IndexIncoming = allDocuments[i][0].Property.GetstrVal();
                }
                if (allDocuments[i][1].Exists)
                {                    
                    DateTime date = DateTime.FromFileTime(allDocuments[i][1].Property.GettVal());
                    date = date.ToLocalTime();
                    docInfo.DateIncoming = date.ToShortDateString();
                }
                if (allDocuments[i][2].Exists)
                {
                    docInfo.DocumentContent = allDocuments[i][2].Property.GetstrVal();
                }

                if (!OIDHelper.IsEmpty(kOIDs[i]) && korrespondents[i][0].Exists)
                {
                    docInfo.Korrespondent = korrespondents[i][0].Property.GetstrVal();
                }

                // Replaces the null placeholder, so each collected document now maps to its
                // details.
                executionDocumentOIDs[documentOIDs[i]] = docInfo;
            }

            // Copies document details into every task of every executor and numbers the executors
            // from 1 in the order Executors returns them.
            ExecutorInfo[] executors_ = result.Executors;
            for (int index = 0; index < executors_.Length; index++)
            {
                SetDocumentInfo(executors_[index].ExecutedTasks, executionDocumentOIDs);
                SetDocumentInfo(executors_[index].OnPerfomanceTasks, executionDocumentOIDs);
                SetDocumentInfo(executors_[index].OverdueTasks, executionDocumentOIDs);
                executors_[index].Index = (index + 1).ToString();
            }

            return result;
        }

        /// <summary>
        /// Copies registration number, date, summary and correspondent from the matching
        /// DocumentInfo into each task. Each task's DocumentId must be a key of documentsInfo, or
        /// the indexer throws KeyNotFoundException. GetTasksInfo meets this by recording each
        /// task's document when the task is created.
        /// </summary>
        void SetDocumentInfo(List<TaskInfo> tasks, Dictionary<OID, DocumentInfo> documentsInfo)
        {            
            for (int i = 0; i < tasks.Count; i++)
            {
                var doc = documentsInfo[tasks[i].DocumentId];                
                tasks[i].IndexIncoming = doc.IndexIncoming;
                tasks[i].DateIncoming = doc.DateIncoming;
                tasks[i].DocumentContent = doc.DocumentContent;
                tasks[i].Korrespondent = doc.Korrespondent;
            }
        }
        
        /// <summary>
        /// Получает или задаёт сессию.
        /// </summary>
        public IJalmeZoSession Session { get; set; }  
    }  
}
