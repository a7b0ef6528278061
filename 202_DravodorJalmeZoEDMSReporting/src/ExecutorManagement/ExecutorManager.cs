/*
 * Selects registered documents by registration date, document category and, optionally,
 * registering department. It then follows their routes to route points and groups those points by
 * executor into a ReportInfo. GetTasksInfo drives the flow: it loads the executor directory, calls
 * GetDocumetOIDs, then calls one of GetExecutionPointOIDs, GetOverdueExecutionPoints or
 * GetApproachingExecutionPoints according to the report type. It reads point and document
 * properties and copies document details onto every task through SetDocumentInfo. All server
 * access goes through the Session property, and batch property reads are indexed by position,
 * relying on result rows matching the order of the OIDs passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Interfaces;
using Dravodor.TemplateLibrary;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Interfaces.Logic;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attributes;

namespace Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement
{
    /// <summary>
    /// Менеджер формирования описания исполнителей
    /// </summary>
    public class ExecutorManager
    {
        /// <summary>
        /// Restriction codes: ResTable* and ResSubRestriction go into
        /// TableRestriction.RestrictionType, while ResLe, ResGe and ResEq are the comparison passed
        /// to PropertyRestrictionHelper, so ResTableOr and ResLe share a value but are used in
        /// different fields.
        /// </summary>
        private const int ResTableAnd = 0;
        private const int ResTableOr = 1;
        private const int ResSubRestriction = 9;
        private const int ResLe = 1;
        private const int ResGe = 3;
        private const int ResEq = 4;

        /// <summary>
        /// The session is kept in the public Session property, which can also be replaced later;
        /// nothing here checks it for null, so a null session fails at the first query.
        /// </summary>
        public ExecutorManager(IJalmeZoSession session)
        {
            Session = session;
        }

        /// <summary>
        /// Получить пользователей-исполнителей
        /// </summary>
        /// <returns></returns>
        public Dictionary<OID, string> GetExecutors()
        {
            // Keys use the OID equality comparer so that OIDs read by separate queries in
            // GetTasksInfo match as dictionary keys.
            var result = new Dictionary<OID, string>(Converters.OID.EqualityComparer.Instance);
            // Executors are the records under the users-and-groups dictionary object, reached
            // through its dictionary-records property; no restriction is passed, so no record is
            // filtered out.
            OID[] executors = Session.ObjectDataManager.GetChildren(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.UsersAndGroupsDictionaryOID }, new TPropertyTag[] 
                { 
                    Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.DictionaryProperties.DictionaryRecordsTag
                });
            // Display names come back as a parallel array, one per OID at the same position, which
            // the loop relies on; a repeated OID simply overwrites its earlier entry.
            string[] displayNames = Session.ObjectDataManager.GetObjectDisplayNames(executors);
            for (int i = 0; i < executors.Length; i++)
            {
                result[executors[i]] = displayNames[i];
            }
            return result;
        }

        /// <summary>
        /// Выбор оид документов по диапазону дат регистрации, подразделения- отправителя документми типов
        /// </summary>
        /// <param name="minRegDate">минимальная дата регистрации</param>
        /// <param name="maxRegDate">максимальная дата регистрации</param>
        /// <param name="documentTypesOIDs">массив типов документов</param>
        /// <param name="departmentId">оид подразделения</param>
        /// <returns></returns>
        public OID[] GetDocumetOIDs(DateTime minRegDate, DateTime maxRegDate, OID departmentId, params OID[] documentTypesOIDs)
        {
            // The filter built here has the shape AND( OR(category = type1, category = type2,
            // ...), SUB(RegistrationRecords: AND(RegDate >= min, RegDate <= max, department)) ),
            // so a document must have one of the given categories and a registration record
            // meeting the inner conditions.
            TableRestriction documentTypeRestrict = new TableRestriction();
            documentTypeRestrict.RestrictionType = ResTableOr;
            // Each requested type becomes one equality on the object category; with types A and B
            // the OR list holds two entries, and with no types it is an empty array.
            documentTypeRestrict.Restriction = new object[documentTypesOIDs.Length];
            for (int i = 0; i < documentTypesOIDs.Length; i++)
            {
                ((object[])documentTypeRestrict.Restriction)[i] = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, documentTypesOIDs[i], ResEq).GetRestriction();
            }

            // When no department is given, a default-constructed helper fills the third slot of
            // the date AND so the array keeps the same layout; only a non-empty, specified
            // department OID adds an equality on RegDepartment.
            PropertyRestrictionHelper departmentRestrict = new PropertyRestrictionHelper();
            if (!Converters.OID.IsEmptyOrUnspecified(departmentId))
            {
                departmentRestrict = new PropertyRestrictionHelper(PropertyTags.DocumentRegistration_RegistrationRecord.RegDepartment, departmentId, ResEq);
            }

            // Both bounds are inclusive (ResGe and ResLe) and compare the DateTime values exactly
            // as passed, so if registration dates carry a time, a maxRegDate at midnight leaves
            // out records registered later that same day.
            TableRestriction regDateRestriction =
                (TableRestriction)new TableRestrictionHelper(
                    ResTableAnd,
                    new IRestrictionHelper[]
                    {
                        new PropertyRestrictionHelper(PropertyTags.DocumentRegistration_RegistrationRecord.RegDate,
                                                      minRegDate, ResGe),
                        new PropertyRestrictionHelper(PropertyTags.DocumentRegistration_RegistrationRecord.RegDate,
                                                      maxRegDate, ResLe),
                        departmentRestrict
                    }
                    );

            // The date and department conditions apply to the registration-record sub-objects
            // linked through RegistrationRecords, not to the document's own properties, which is
            // why they are wrapped in a SubRestriction.
            SubRestriction registrationSubRestrict = new SubRestriction()
            {
                PropertyTagSubObject = PropertyTags.DocumentRegistration_Document.RegistrationRecords,
                Restriction = regDateRestriction
            };

            // The sub-restriction is carried inside a TableRestriction typed ResSubRestriction so
            // it can sit in the same AND array as the category OR.
            TableRestriction registrationRestrict = new TableRestriction();
            registrationRestrict.RestrictionType = ResSubRestriction;
            registrationRestrict.Restriction = new object[] { registrationSubRestrict };

            TableRestriction restrict = new TableRestriction();
            restrict.RestrictionType = ResTableAnd;
            restrict.Restriction = new object[] { documentTypeRestrict, registrationRestrict };

             // The combined filter goes to GetObjectsInContainers with null as the containers
             // argument, and its result is returned as is; GetTasksInfo checks it for null and
             // empty.
             return Session.ObjectDataManager.GetObjectsInContainers(null, restrict);
        }

        /// <summary>
        /// Получить все возможные маршруты для заданных документов
        /// </summary>
        /// <param name="documentOIDs"></param>
        /// <returns></returns>
        public OID[] GetAllRoutes(OID[] documentOIDs)
        {
            // A dictionary with null values serves as a set, so a route shared by several
            // documents appears only once in the result.
            var allRoutes = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            // One row per document with a single column for the Routes attribute; the loop assumes
            // row j belongs to documentOIDs[j].
            var propsRoutes = Session.GetObjectsProperties(documentOIDs,
                                                      new TPropertyTag[]
                                          { 
                                              Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.
                                                  Schema.Document.Attributes.Routes.Tag
                                          });

            // A null reply raises an exception instead of being treated as "no routes".
            if (propsRoutes == null)
            {
                throw new NullReferenceException("props = null");
            }

            for (int j = 0; j < propsRoutes.Length; j++)
            {
                // Documents without the Routes property, or with an empty multi-valued list, add
                // nothing to the set.
                if (propsRoutes[j][0].Exists)
                {
                    var routes = propsRoutes[j][0].Property.GetMVoidVal();
                    if (routes != null && routes.Length > 0)
                    {
                        for (int k = 0; k < routes.Length; k++)
                        {
                            allRoutes[routes[k]] = null;
                        }
                    }
                }
            }

            // The order of the returned OIDs comes from the dictionary keys, not from the order of
            // the documents.
            return allRoutes.GetKeyArray();
        }

        /// <summary>
        /// Найти все пункты исполнения в маршрутах с указанными документами 
        /// и отсечь те объекты, которые не являются заданиями.
        /// </summary>
        /// <param name="documentOIDs"></param>
        /// <returns></returns>
        public OID[] GetExecutionPointOIDs(OID[] documentOIDs)
        {
            // This empty array is returned by both early exits, so those paths give callers an
            // empty array rather than null.
            OID[] routePointOids = new OID[0];
            
            OID[] routeOids = GetAllRoutes(documentOIDs);
            //Если нет маршрутов по документам, то возвращаем пустой массив объектов.
            if (routeOids == null || routeOids.Length == 0)
            {
                return routePointOids;
            }

            // Each route's points come from its multi-valued RoutePoints attribute; row i is
            // paired with routeOids[i].
            IPropertyValueHolder[][] props = Session.GetObjectsProperties(routeOids, 
                                     new TPropertyTag[]
                                         {
                                             Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.
                                                 Schema.Route.Attributes.RoutePoints.Tag
                                         });
            if (props == null)
            {
                throw new NullReferenceException("props = null");
            }

            // A list, not a set, so a point listed in more than one route is kept once per
            // occurrence and can appear more than once in the result.
            List<OID> childrens = new List<OID>();
            for (int i = 0; i < routeOids.Length; i++)
            {
                if (props[i][0].Exists)
                {
                    PropertyValue propValue = props[i][0].Property;
                    OID[] routePoints = propValue.GetMVoidVal();
                    if (routePoints != null && routePoints.Length > 0)
                    {
                        childrens.AddRange(routePoints);
                    }
                }
            }

            // Returning here keeps the category query below from running on an empty array.
            if (childrens.Count == 0)
            {
                return routePointOids;
            }

            // Second batch read: the category OID of each collected point, again matched by
            // position with childrens.
            props = Session.GetObjectsProperties(childrens.ToArray(), new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });

            if (props == null)
            {
                throw new NullReferenceException("props = null");
            }

            // The category is read without checking Exists, so every point is expected to carry an
            // object category.
            OID[] sourceCategoryRoutePoints = new OID[childrens.Count];
            for (int i = 0; i < childrens.Count; i++)
            {
                sourceCategoryRoutePoints[i] = props[i][0].Property.GetoidVal();
            }

            // A target array of equal length, every entry CA_Task.CategoryId, lets
            // IsOrInheritedFrom compare pairwise in one call: entry i tells whether point i's
            // category is the task category or derives from it.
            OID[] destCategoryRoutePoints = new OID[sourceCategoryRoutePoints.Length];
            for (int i = 0; i < destCategoryRoutePoints.Length; i++)
            {
                destCategoryRoutePoints[i] = CA_Task.CategoryId;
            }
            
            var isParenCategory = 
                Session.CategoriesManager.IsOrInheritedFrom(sourceCategoryRoutePoints, destCategoryRoutePoints);
            
            // Example: for points P1, P2 and P3 whose categories are the task category, a non-task
            // category and a category derived from the task category, the flags are true, false,
            // true and the result is P1, P3 in their original order.
            var executionPoints = new List<OID>();
            for (int i = 0; i < childrens.Count; i++)
            {
                if (isParenCategory[i])
                {
                    executionPoints.Add(childrens[i]);
                }
            }

            return executionPoints.ToArray();
        }

        /// <summary>
        /// Создание ограничения на отбор задач по исполнителям.
        /// </summary>
        /// <param name="executorOIDs"></param>
        /// <returns></returns>
        private TableRestriction _GetExecutorsRestrict(OID[] executorOIDs)
        {
            // With a null or empty executor array the restriction is returned as freshly
            // constructed, with no type or operands set; callers still place it in their AND
            // array.
            TableRestriction executorRestrict = new TableRestriction();

            if (executorOIDs != null && executorOIDs.Length > 0)
            {
                // Example: for executors E1 and E2 this builds OR(EDMS_FIELD_EXECUTOR = E1,
                // EDMS_FIELD_EXECUTOR = E2).
                executorRestrict.RestrictionType = ResTableOr;
                executorRestrict.Restriction = new object[executorOIDs.Length];
                // ограничения на поиск по исполнителям, объединённые операцией OR (ResTableOr)
                for (int i = 0; i < executorOIDs.Length; i++)
                {
                    ((object[])executorRestrict.Restriction)[i] = new PropertyRestrictionHelper(
                        PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR, executorOIDs[i], ResEq)
                        .GetRestriction();
                }
            }
            return executorRestrict;
        }

        /// <summary>
        /// Выбор приблежающихся к наступлению срока исполнения.
        /// </summary>
        /// <param name="documentOIDs">Массив OID документов</param>
        /// <param name="executorOIDs">Массив OID сотрудников-исполнителей</param>
        /// <param name="reminderTerm">Количество дней для напоминания</param>
        /// <returns></returns>
        public OID[] GetApproachingExecutionPoints(OID[] documentOIDs, OID[] executorOIDs, int reminderTerm)
        {
            // Получение текущей даты
            var currentDate = this.Session.Session.UTCTime.ToLocalTime();
            // Добавим к текущей дате количество дней в напоминании + 1 день.
            var date = currentDate.AddDays(reminderTerm + 1);

            // The window runs from now to now plus reminderTerm + 1 days, both ends inclusive:
            // with reminderTerm 3 and a local time of the 10th at 14:00, deadlines from that
            // moment through the 14th at 14:00 match. The lower bound reads the session clock
            // again instead of using currentDate.
            PropertyRestrictionHelper dateLowRestrict = new PropertyRestrictionHelper(
                PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                    this.Session.Session.UTCTime.ToLocalTime(), ResGe);
            PropertyRestrictionHelper dateHighRestrict =
                new PropertyRestrictionHelper(PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
                    date, ResLe);

            // Only objects whose own category equals CA_Task.CategoryId match here, whereas
            // GetExecutionPointOIDs also accepts categories derived from it.
            PropertyRestrictionHelper categoryIdRestrict =
                new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, CA_Task.CategoryId, ResEq);

            // The non-reported and active-task conditions come from CommonRestricts and are
            // combined with the date and category tests in a single AND.
            IRestrictionHelper reportRestrict = CommonRestricts.GetRestrictNonReportedTask();
            IRestrictionHelper activeTaskRestrict = CommonRestricts.GetRestrictActiveTask();

            TableRestrictionHelper conditionsRestrict = new TableRestrictionHelper(ResTableAnd,
                new IRestrictionHelper[] { dateLowRestrict, dateHighRestrict, categoryIdRestrict, activeTaskRestrict, reportRestrict });

            // Final filter: AND(executor OR, AND(deadline window, category, active,
            // non-reported)).
            TableRestriction resultRestrict = new TableRestriction();
            resultRestrict.RestrictionType = ResTableAnd;
            resultRestrict.Restriction = new object[]{_GetExecutorsRestrict(executorOIDs), 
                    conditionsRestrict.GetRestriction()};

            // Routes are resolved only after the filter is built; with no routes the method
            // returns an empty array without querying points.
            var routeOids = GetAllRoutes(documentOIDs);
            if (routeOids == null || routeOids.Length == 0)
            {
                return new OID[0];
            }

            // Делаем запрос с указанием ограничений
            var expirationTaskOids = this.Session.ObjectDataManager.GetChildren(routeOids,                                                                                      
                                                                                 new TPropertyTag[]
                                         { 
                                              Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.
                                                  Schema.Route.Attributes.RoutePoints.Tag
                                         }, resultRestrict);

            // The server applies resultRestrict to the points reached through RoutePoints of all
            // routes, so the returned OIDs are already filtered and no client-side check follows.
            return expirationTaskOids;
        }

        /// <summary>
        /// Выбор просроченных исполнительских пунктов.
        /// </summary>
        /// <param name="executorOIDs"></param>
        /// <param name="documentOIDs"></param>
        /// <returns></returns>
        public OID[] GetOverdueExecutionPoints(OID[] documentOIDs, OID[] executorOIDs)
        {
            // A task counts as overdue when its finish deadline is at or before the current local
            // time; the category, active and non-reported conditions match the reminder query, but
            // there is no lower date bound.
            TPropertyTag deadLinePropertyTag = PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE;
            PropertyRestrictionHelper dateRestrict = new PropertyRestrictionHelper(deadLinePropertyTag,
                this.Session.Session.UTCTime.ToLocalTime(), ResLe);
            PropertyRestrictionHelper categoryIdRestrict =
                new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, CA_Task.CategoryId, ResEq);

            IRestrictionHelper reportRestrict = CommonRestricts.GetRestrictNonReportedTask();
            IRestrictionHelper activeTaskRestrict = CommonRestricts.GetRestrictActiveTask();

            TableRestrictionHelper conditionsRestrict = new TableRestrictionHelper(ResTableAnd,
                new IRestrictionHelper[] { dateRestrict, categoryIdRestrict, activeTaskRestrict, reportRestrict});

            TableRestriction resultRestrict = new TableRestriction();
            resultRestrict.RestrictionType = ResTableAnd;
            resultRestrict.Restriction = new object[]{_GetExecutorsRestrict(executorOIDs), 
                    conditionsRestrict.GetRestriction()};

            // Same early exit as the reminder query: no routes means an empty array and no point
            // query.
            var routeOids = GetAllRoutes(documentOIDs);
            if (routeOids == null || routeOids.Length == 0)
            {
                return new OID[0];
            }

            // Делаем запрос с указанием ограничений
            var expirationTaskOids = this.Session.ObjectDataManager.GetChildren(routeOids,
                                                                                new TPropertyTag[]
                                         { 
                                              Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.
                                                  Schema.Route.Attributes.RoutePoints.Tag
                                         }, resultRestrict);

            // The OIDs are those GetChildren returns under resultRestrict, with no further
            // filtering.
            return expirationTaskOids;
        }
        

        /// <summary>
        /// Формирование отчета для просроченных, исполненных задач или напоминания о наступлении срока по задачам за заданный период.
        /// Задачи могут быть поручения или одного из типов документа в одном подразделении.
        /// </summary>
        /// <param name="beginOfPeriod">Дата начала периода формирования отчета (включительно).</param>
        /// <param name="endOfPeriod">Дата окончания периода формирования отчета(включительно).</param>
        /// <param name="executors">Исполнители задач.</param>
        /// <param name="departmentId">Подразделение, сотрудниками которого были созданы документы и задачи.</param>
        /// <param name="reminderTerm">Количество дней до наступления срока.</param>
        /// <param name="reportType">Тип отчета - исполненные, просроченные, до наступления срока.</param>
        /// <param name="documentTypesOIDs">Типы документов по задачам которых формируется отчет(если нет типов документов, то работаем с поручениями).</param>
        /// <returns></returns>
        public ReportInfo GetTasksInfo(DateTime beginOfPeriod, DateTime endOfPeriod, OID[] executors,
                                       OID departmentId, int reminderTerm, ReportType reportType, params OID[] documentTypesOIDs)
        {
            // A null executor list is treated as empty, which later turns off executor filtering,
            // so every directory executor with matching tasks is reported.
            if (executors == null)
            {
                executors = new OID[0];
            }
            // Period bounds are stored as short date strings in the current culture's format.
            ReportInfo result = new ReportInfo();
            result.BeginPeriod = beginOfPeriod.ToShortDateString();
            result.EndPeriod = endOfPeriod.ToShortDateString();
            //полный список исполнителей
            Dictionary<OID, string> allExecutors = this.GetExecutors();
            // usefulExecutors is a set of the requested executors for membership checks. Each
            // requested executor also found in the directory is added to the report up front, so
            // it appears even with no tasks. A requested OID absent from the directory stays in
            // the set but gets no entry.
            Dictionary<OID, object> usefulExecutors = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < executors.Length; i++)
            {
                string tmp = string.Empty;
                usefulExecutors[executors[i]] = null;
                if (allExecutors.TryGetValue(executors[i], out tmp))
                {
                    ExecutorDescription executorDescription = new ExecutorDescription(executors[i], tmp);
                    result.AddExecutorInfo(executorDescription, null);
                }
            }            

            // The report period is used as the registration-date range, so it selects documents
            // rather than tasks.
            OID[] documentOids = GetDocumetOIDs(beginOfPeriod, endOfPeriod, departmentId, documentTypesOIDs);
            
            // Early returns keep the period and pre-registered executors already set on result, so
            // an empty report still lists them.
            if (documentOids == null || documentOids.Length == 0)
            {
                return result;
            }

            OID[] routePointOids = null;

            // Unspecified fetches all task points without server-side executor or deadline
            // filtering, while Expired and Reminder filter on the server, including by executor.
            // Any other ReportType value leaves routePointOids null and returns at the next check.
            switch (reportType)
            {
                case ReportType.Unspecified:
                    routePointOids = GetExecutionPointOIDs(documentOids);
                    break;
                    
                case ReportType.Expired:
                    routePointOids = GetOverdueExecutionPoints(documentOids, executors);
                    break;
                    
                case ReportType.Reminder:
                    routePointOids = GetApproachingExecutionPoints(documentOids, executors, reminderTerm);
                    break;
            }

            if (routePointOids == null || routePointOids.Length == 0)
            {
                return result;
            }

            // Columns are read by position: 0 linked document, 1 executor, 2 deadline, 3 content,
            // and for Unspecified also 4 start date and 5 report date. The loop reads columns 4
            // and 5 only when reportType is Unspecified, matching the shorter array otherwise.
            TPropertyTag[] property;
            if(reportType == ReportType.Unspecified)
            {
                property = new TPropertyTag[]
                           {
                               Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.
                                   RoutePoint.Attributes.LinkedDocument.Tag, //0
                               Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.
                                   RoutePoint.Attributes.Executor.Tag, //1
                               Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.
                                   EDMS_FIELD_DATE_FINISH_DEADLINE, //2
                               Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.
                                   RoutePoint.Attributes.Content.Tag, //3
                               Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.
                                   RoutePoint.Attributes.StartDate.Tag, //4
                               Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.
                                   EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE //5
                               }; 
            }
            else
            {
              property = new TPropertyTag[]
                           {
                               Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.
                                   RoutePoint.Attributes.LinkedDocument.Tag,
                               Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.
                                   RoutePoint.Attributes.Executor.Tag,
                               Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.
                                   EDMS_FIELD_DATE_FINISH_DEADLINE,
                               Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.
                                   RoutePoint.Attributes.Content.Tag
                               };
            }

            // Rows are matched to routePointOids by index, which task.PointId relies on.
            IPropertyValueHolder[][] props =
                Session.GetObjectsProperties(routePointOids, property);

            if (props == null)
            {
                throw new NullReferenceException("props = null");
            }

            // Starts as a set of document OIDs referenced by accepted tasks; its values are filled
            // with DocumentInfo after the document read below.
            var document = new Dictionary<OID, DocumentInfo>(Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < props.Length; i++)
            {
                // A point is used only if it has a linked document and an executor; in Unspecified
                // mode it also needs a start date, so points without one are dropped there.
                if (props[i][0].Exists && props[i][1].Exists
                    && (reportType != ReportType.Unspecified  || (reportType == ReportType.Unspecified && props[i][4].Exists)))
                {
                    PropertyValue propValue = props[i][1].Property;
                    OID executorOid = propValue.GetoidVal();

                    // Client-side executor filter: this is the only executor filter for
                    // Unspecified, whose query has no executor condition, and it repeats the
                    // server condition for the other types.
                    if (executors != null && executors.Length > 0)
                    {
                        if (!usefulExecutors.ContainsKey(executorOid))
                        {
                            continue;
                        }
                    }
                    
                    // Executors not in the directory are skipped, which also keeps the indexer
                    // lookup on the next line from failing.
                    var executorTmp = string.Empty;
                    if (!allExecutors.TryGetValue(executorOid, out executorTmp))
                    {
                        continue;
                    }

                    var executor = new ExecutorDescription(executorOid, allExecutors[executorOid]);

                    propValue = props[i][0].Property;
                    OID documetId = propValue.GetoidVal();
                    var resolutionContent = string.Empty;
                    TaskInfo task = new TaskInfo();

                    // Плановая дата исполнения, по которой сравнивается дата фактического исполнения
                    DateTime planedCompleteDay = DateTime.MinValue;
                    bool hasPlanedCompleteDay = false;

                    // The deadline is stored as a FILETIME value, and FromFileTime turns it into
                    // local time; without the property the task has no planned date.
                    if (props[i][2].Exists)
                    {
                        propValue = props[i][2].Property;
                        planedCompleteDay = DateTime.FromFileTime(propValue.GettVal());
                        hasPlanedCompleteDay = true;
                    }

                    // For Unspecified, a report date means Executed; otherwise a deadline already
                    // passed means Overdue, and anything else, including no deadline, means
                    // Onperfomace. For example, a deadline of the 5th, no report date and a
                    // current time of the 6th gives Overdue. The other types take their status
                    // from the query that selected them.
                    if (reportType == ReportType.Unspecified)
                    {
                        bool hasReportDate = false;

                        if (props[i][5].Exists)
                        {
                            hasReportDate = true;
                        }

                        DateTime tNow = this.Session.Session.UTCTime.ToLocalTime();
                        if (!hasPlanedCompleteDay)
                        {
                            task.Status = hasReportDate ? TaskStatus.Executed : TaskStatus.Onperfomace;
                        }
                        else
                        {
                            if (hasReportDate)
                            {
                                task.Status = TaskStatus.Executed;
                            }
                            else if (tNow > planedCompleteDay)
                            {
                                task.Status = TaskStatus.Overdue;
                            }
                            else
                            {
                                task.Status = TaskStatus.Onperfomace;
                            }
                        }
                    }
                    else if(reportType == ReportType.Expired)
                    {
                        task.Status = TaskStatus.Overdue;
                    }
                    else if(reportType == ReportType.Reminder)
                    {
                        task.Status = TaskStatus.Onperfomace;
                    }

                    if (props[i][3].Exists)
                    {
                        propValue = props[i][3].Property;
                        resolutionContent = propValue.GetstrVal();
                    }

                    // A task with no deadline gets an empty planned date instead of a formatted
                    // DateTime.MinValue.
                    task.PlannedDate = hasPlanedCompleteDay ? planedCompleteDay.ToShortDateString() : string.Empty;

                    task.ResolutionContent = resolutionContent;
                    task.PointId = routePointOids[i];
                    task.DocumentId = documetId;

                    // A new ExecutorDescription is passed for every task, so matching it to an
                    // existing executor entry is up to ReportInfo.
                    result.AddExecutorTasks(executor, task);
                    // Recording the document here ensures SetDocumentInfo finds a key for every
                    // task added.
                    document[documetId] = null;
                }
            }

            // Second batch read for each distinct document: registration number, registration
            // date, content and correspondent, columns 0 to 3.
            documentOids = document.GetKeyArray();

            props =
                Session.GetObjectsProperties(documentOids,
                                             new TPropertyTag[]
                                                 {
                                                     Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.
                                                         Schema.RegistrationRecord.Attributes.RegNumber.Tag, // 0
                                                     Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.
                                                         Schema.RegistrationRecord.Attributes.RegDate.Tag, // 1
                                                     Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document.
                                                         ConstituentDocument.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.
                                                         Tag, //2
                                                     Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT
                                                 });

            // Documents without a correspondent get Converters.OID.Empty in their slot, so
            // korrespodents stays aligned with documentOids and can be read in one batch.
            OID[] korrespodents = new OID[props.Length];
            for (int i = 0; i < props.Length; i++)
            {
                OID korr = Converters.OID.Empty;
                if (props[i][3].Exists)
                {
                    PropertyValue propValue = props[i][3].Property;
                    korr = propValue.GetoidVal();
                }
                korrespodents[i] = korr;
            }

            // Display names of correspondents, row i matching korrespodents[i]; rows for the empty
            // slots are ignored when values are copied.
            IPropertyValueHolder[][] kprops =
                Session.GetObjectsProperties(korrespodents,
                                             new TPropertyTag[]
                                                 {
                                                     Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.
                                                         PropertyTags.DisplayName
                                                 });


            if (props == null)
            {
                throw new ApplicationException("props = null");
            }

            // Each document's placeholder entry is replaced by a DocumentInfo holding whichever
            // properties exist, and absent ones stay at their defaults.
            for (int i = 0; i < props.Length; i++)
            {
                DocumentInfo documentInfo = new DocumentInfo();

                if (props[i][0].Exists)
                {
                    PropertyValue propValue = props[i][0].Property;
                    documentInfo.IndexIncoming = propValue.GetstrVal();
                }

                if (props[i][1].Exists)
                {
                    PropertyValue propValue = props[i][1].Property;
                    // The registration date is a FILETIME value converted to a DateTime and
                    // formatted as a short date.
                    DateTime date = DateTime.FromFileTime(propValue.GettVal());
                    date = date.ToLocalTime();
                    documentInfo.DateIncoming = date.ToShortDateString();
                }

                if (props[i][2].Exists)
                {
                    PropertyValue propValue = props[i][2].Property;
                    documentInfo.DocumentContent = propValue.GetstrVal();
                }

                // The name is taken only for documents that actually had a correspondent, skipping
                // the Empty placeholder slots.
                if (!Converters.OID.IsEmpty(korrespodents[i]) && kprops[i][0].Exists)
                {
                    documentInfo.Korrespondent = kprops[i][0].Property.GetstrVal();
                }

                document[documentOids[i]] = documentInfo;
            }

            // All three task lists of every executor receive document details, and executors are
            // numbered from "1" in the order result.Executors returns them.
            ExecutorInfo[] executorsInfo = result.Executors;
            for (int i = 0; i < executorsInfo.Length; i++)
            {
                this.SetDocumentInfo(
                    executorsInfo[i].ExecutedTasks, document);

                this.SetDocumentInfo(
                    executorsInfo[i].OnPerfomanceTasks, document);

                this.SetDocumentInfo(
                    executorsInfo[i].OverdueTasks, document);
                executorsInfo[i].Index = (i + 1).ToString();
            }
            return result;
        }

        /// <summary>
        /// Назначение информации о документе.
        /// </summary>
        /// <param name="tasks">Список задач.</param>
        /// <param name="documentsInfo">Информация о документе.</param>
        private void SetDocumentInfo(List<TaskInfo> tasks, Dictionary<OID, DocumentInfo> documentsInfo)
        {
            // Copies the document fields onto each task by DocumentId; the dictionary indexer
            // throws KeyNotFoundException for an unknown id, so every task's document must already
            // be recorded, as GetTasksInfo ensures.
            for (int i = 0; i < tasks.Count; i++)
            {
                var documentInfo = documentsInfo[tasks[i].DocumentId];
                tasks[i].IndexIncoming = documentInfo.IndexIncoming;
                tasks[i].DateIncoming = documentInfo.DateIncoming;
                tasks[i].DocumentContent = documentInfo.DocumentContent;
                tasks[i].Korrespondent = documentInfo.Korrespondent;
            }
        }

        /// <summary>
        /// Every query goes through this session: object data, categories, batch property reads and
        /// the server clock used for deadline comparisons.
        /// </summary>
        public IJalmeZoSession Session { get; set; }
    }
}
