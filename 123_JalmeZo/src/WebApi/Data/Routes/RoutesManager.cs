/*
 * Builds, starts, lists and offers document routes for the user the session acts as, using only
 * the session passed to the constructor. SendTask and SendResolution build a Route in memory, add
 * RoutePoint steps to it, then call CreateRoute and RouteStarter.StartRoute in that order.
 * GetDocumentRoutes and GetAvailableRoutes read existing routes and templates and map them into
 * WebApi description types. GetAvailableUsers picks an access group from the task type and maps
 * the matching employees through GetUsers. The acting user's OID is read once in the constructor,
 * and the department OID is fetched lazily and cached by the DepartmentID property.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using DS;
using ExModule = Dravodor.JalmeZo.ExternalModules;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ObjectModel.Data;
using Restriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using Route = Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.Route;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.RoutePoint;
using DS_RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RoutePoint;
using RoutePointSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using RouteGroups = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups;
using EDMSGroups = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups;
using SignatureGroups = Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema.Groups;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

using WEB_API = JalmeZo.WebApi.Interfaces;
using DS_TaskTypes = Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.TaskTypes;
using WebApiTaskTypes = JalmeZo.WebApi.Interfaces.Routes.TaskTypes;

using JalmeZo.WebApi.Data.Resourses;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions;
using ApplicationServerPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using CA_Task = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;

namespace JalmeZo.WebApi.Data.Routes
{
    /// <summary>
    /// Менеджер работы с маршрутами
    /// </summary>
    public class RoutesManager
    {
        #region Fields

        /// <summary>
        /// Every public method reaches the object data, transaction, access control and external
        /// module managers through this session, so it must be set before any other member runs.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.ISession _Session;
        /// <summary>
        /// Set from the session in the constructor; the methods below read the same manager through
        /// _Session.ObjectDataManager.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _ObjectDataManager;

        /// <summary>
        /// Вход в систему
        /// </summary>
        private DS.OID _UserID;
        /// <summary>
        /// Подразделение пользователя
        /// </summary>
        private DS.OID _DepartmentID;

        #region External categories

        /// <summary>
        /// Категория документов для отправки документов
        /// </summary>
        private DS.OID CATEGORY_DOCUMENT_CAN_BE_SEND = OIDConverter.FromString("00000004290F477B37BD452EB05CC77F85F213EB");

        /// <summary>
        /// Категория документов, подлежащих подписанию
        /// </summary>
        private DS.OID CATEGORY_DOCUMENT_CAN_BE_SEND_SIGNATURE = OIDConverter.FromString("000000044BFFD2985BB94D8FB45F926544F3E1DC");

        /// <summary>
        /// Категория, определяющая возможность отправлять документы на согласование
        /// </summary>
        private DS.OID CATEGORY_DOCUMENT_CAN_BE_SEND_APPROVAL = OIDConverter.FromString("00000004C1A105EA65724179AD0A58442CD9BBD1");

        /// <summary>
        /// Категория, определяющая возможность отправлять документы на регистрацию
        /// </summary>
        private DS.OID CATEGORY_DOCUMENT_CAN_BE_SEND_REGISTRATION = OIDConverter.FromString("00000004941A6D5701E045C89986CD3EBB9B0F6D");

        #endregion External categories

        #endregion Fields

        #region Public interface
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="session">сессия</param>
        public RoutesManager(ISession session)
        {
            // A null session stops construction with an ApplicationException, so the other members
            // never see a null _Session.
            _Session = session ?? throw new ApplicationException(Resource.SessionIsNull);
            // The manager is copied before _UserID is read, but neither step depends on the other.
            _ObjectDataManager = _Session.ObjectDataManager;

            //Вход в систему
            _UserID = this._Session.AccessControlManager.RoleManager.ActAsUserOID;
        }

        /// <summary>
        /// Методы создает задачу по маршруту
        /// </summary>
        /// <param name="routeType">Тип задачи</param>
        /// <param name="executors">Исполнители задачи</param>
        /// <param name="content">Содержания задачи</param>
        /// <param name="dealLineDays">Срок исполнения задачи в календарных днях</param>
        /// <param name="documentOID">Объект документ задачи</param>
        public void SendTask(WebApiTaskTypes routeType, OID[] executors, string[] content, int[] dealLineDays, OID documentOID)
        {
            // The converter returns false for task types it cannot map, and then nothing is built.
            // On success it yields two values: sevTaskType is given to every route point and
            // sevRouteType to the route itself.
            if(ConverterTaskTypes.ConverterTaskTypesToSEV(routeType, out DS_TaskTypes sevTaskType, out RouteTypes sevRouteType) == false)
                throw new ApplicationException("routeType not support");

            //Создание маршрута
            var route = new Route(this._Session.ObjectDataManager,
              this._Session.TransactionManager,
              this._UserID,
              routeID: default(OID),
              routeType: sevRouteType,
              documentID: documentOID);

            // One point per executor. content and dealLineDays are read with the same index as
            // executors, so each needs at least executors.Length elements or the loop throws
            // IndexOutOfRangeException. An empty executors array gives an empty point array.
            var routePoints = new RoutePoint[executors.Length];
            for (var i = 0; i < executors.Length; i++)
            {
                // Each executor gets its own point with its own content text and term, all sharing
                // the one task type converted above.
                var executor = executors[i];
                // pointID is left as default because the point is new. It joins the
                // route through AddStep below.
                var rp = new RoutePoint(
                    this._Session.ObjectDataManager,
                    pointID: default(OID),
                    documentID: documentOID,
                    taskType: sevTaskType,
                    executorID: executor,
                    content: content[i]);

                //установка срока исполнения
                rp.TermInDays = dealLineDays[i];
                // Points are stored in executor order, so routePoints[i] always belongs to
                // executors[i], content[i] and dealLineDays[i].
                routePoints[i] = rp;
            }

            // All points go to AddStep in one call. The route is then created and only after that
            // started, so StartRoute always receives a route that CreateRoute has already
            // processed.
            route.AddStep(routePoints);

            //создание маршрута
            route.CreateRoute(this._Session.ExternalModulesManager);

            // стартуем созданный маршрут
            RouteStarter.StartRoute(this._Session, route);
        }

        /// <summary>
        /// Метод создает задачу по маршруту на резолюцию задачи 
        /// </summary>
        /// <param name="author">Автор задачи в маршруте</param>
        /// <param name="executors">Исполнители резолюции</param>
        /// <param name="content">Содержание задачи</param>
        /// <param name="dealLineDays">Срок исполнения задачи</param>
        /// <param name="routeTypes">Тип задачи</param>
        /// <param name="documentOID">Документ задачи</param>
        public void SendResolution(OID author, OID[] executors, OID responsibleExecutors, string[] content, int[] dealLineDays, WebApiTaskTypes[] routeTypes, OID documentOID)
        {
            //Создание маршрута
            var route = new Route(_Session.ObjectDataManager,
               _Session.TransactionManager,
               _UserID,
               routeID: default(OID),
               routeType: RouteTypes.RouteForDocuments,
               documentID: documentOID);

            //Добавление автора маршрута к АЛГОРИТМУ РАБОТЫ ДОКУМЕНТА
            var authorRoutePoint = new RoutePoint(
                _Session.ObjectDataManager,
                pointID: default(OID),
                documentID: documentOID,
                taskType: DS_TaskTypes.Signature,
                executorID: author,
                content: string.Empty);
            
            // The author's Signature point has empty content and no term, and is added in its own
            // AddStep call before the executors' points, so it comes first in the route.
            route.AddStep(new RoutePoint[] { authorRoutePoint });

            // Like SendTask, this needs content, dealLineDays and routeTypes to be at least as
            // long as executors, since all four are read by the same index.
            var routePoints = new RoutePoint[executors.Length];
            // Unlike SendTask, each executor has its own task type, so the conversion happens
            // inside the loop.
            for (int i = 0; i < executors.Length; i++)
            {
                // A single unsupported entry throws before CreateRoute is reached, so a partly
                // built route is neither created nor started. For example, if routeTypes[2] cannot
                // be converted, points 0 and 1 are built and then discarded.
                if(ConverterTaskTypes.ConverterTaskTypesForResolutionToSEV(routeTypes[i], out DS_TaskTypes resolutionDSTaskType) == false)
                    throw new ApplicationException("Resolution routeType not support");

                // The point's task type comes from the resolution-specific converter, not from the
                // general one used in SendTask.
                var resolutionRoutePoint = new RoutePoint(
                    _Session.ObjectDataManager,
                    pointID: default(OID),
                    documentID: documentOID,
                    taskType: resolutionDSTaskType,
                    executorID: executors[i],
                    content: content[i]);

                //установка срока исполнения
                resolutionRoutePoint.TermInDays = dealLineDays[i];
                // Points are stored at the executor's index, so the step keeps the order of the
                // executors array.
                routePoints[i] = resolutionRoutePoint;
            }

            // The executors' points are added as a second AddStep call, after the author's step.
            route.AddStep(routePoints);

            //создание маршрута
            route.CreateRoute(this._Session.ExternalModulesManager);

            // стартуем созданный маршрут
            RouteStarter.StartRoute(this._Session, route);
        }

        /// <summary>
        /// Метод возвращает маршруты, связанные с документом
        /// </summary>
        /// <param name="documentOID">Идентификатор документа</param>
        /// <returns></returns>
        public WEB_API.Routes.RouteDescription[] GetDocumentRoutes(OID documentOID)
        {
            // The route manager is looked up by module name and interface name and then cast. It
            // is disposed when the using block ends, so the whole result is built inside the
            // block.
            using (var routeManager = (IRouteManager)_Session
              .ExternalModulesManager
              .GetExternalModuleInterface("Business logic",
                typeof(IRouteManager).FullName))
            {
                //Результирующий маршрут
                var resultList = new System.Collections.Generic.List<WEB_API.Routes.RouteDescription>();

                // Members of the group that may view all routes get every route through
                // RouteFilter.None. Other users see only active routes.
                var filter = _Session.AccessControlManager.UserManagment.IsUserInGroup(
                    _Session.AccessControlManager.RoleManager.ActAsUserOID,
                    RouteGroups.Objects.GroupRouteViewAllRoutesOID)
                    ? RouteFilter.None
                    : RouteFilter.ActiveRoutes;

                //маршруты отправки объекта в обработку
                var routes = routeManager.GetDocumentRoutes(documentOID, RouteFields.All, RoutePointFields.All ,filter);

                //маршруты отсутствует
                if (routes == null || routes.Length == 0) return resultList.ToArray();

                //для каждого маршрута
                foreach (var rt in routes)
                {
                    // One RouteDescription is produced for each route returned, in the order the
                    // route manager gave them.
                    WEB_API.Routes.RouteDescription result = new WEB_API.Routes.RouteDescription();
                    // The route's display name is copied as is, with no extra lookup.
                    result.Name = rt.DisplayName;

                    //точки маршрута
                    var rps = rt.Points;
                    // Point descriptions for this route are gathered here and turned into an array
                    // once the point loop ends.
                    var tempArray = new System.Collections.Generic.List<WEB_API.Routes.PointDescription>();
                    // The foreach casts each element to the business logic RoutePoint type, so an
                    // element of any other type raises InvalidCastException.
                    foreach (DS_RoutePoint point in rps)
                    {
                        // Each point costs several server calls: one display-name lookup for the
                        // author, one for the executor, and one property read for content and
                        // report.
                        WEB_API.Routes.PointDescription rp = new WEB_API.Routes.PointDescription();
                        // Dates and the active flag are copied straight from the point. Author and
                        // executor are stored as OIDs and turned into display names below.
                        rp.Active = point.Active;

                        //автор точки
                        rp.AuthorName = _Session.ObjectDataManager.GetObjectDisplayName(point.AuthorOID);
                        //Имя точки
                        rp.DisplayName = point.DisplayName;
                        //oid точки
                        rp.OID = point.OID.ToStringRepresentation();
                        //планувамая дата выполнения
                        rp.EstimatedFinishDate = point.EstimatedFinishDate;
                        //дата выполнения
                        rp.FinishDate = point.FinishDate;
                        //дата рассмотрения
                        rp.ExecutorExaminationDate = point.ExecutorExaminationDate;

                        //имя исполнителя
                        rp.ExecutorName = _Session.ObjectDataManager.GetObjectDisplayName(point.ExecutorOID);


                        // представление точки
                        var props = _Session.ObjectDataManager.GetProperties(point.OID, new TPropertyTag[] { RoutePointSchema.Attributes.Content.Tag, CA_Task.EDMS_FIELD_EXECUTOR_REPORT });
                        //свойства присутствуют
                        if (props != null && props.Length > 0)
                        {
                            // Properties are read by position in the order they were requested:
                            // index 0 for content and index 1 for the executor report. The tag
                            // check keeps a value from being stored under the wrong field. If a
                            // tag does not match, that field is simply left unset.
                            if (props[0].PropertyTag.IsEquals(RoutePointSchema.Attributes.Content.Tag))
                            {
                                // Content is read as a string value.
                                rp.Content = props[0].Value.GetstrVal();
                            }
                            if (props[1].PropertyTag.IsEquals(CA_Task.EDMS_FIELD_EXECUTOR_REPORT))
                            {
                                // The executor report is read as a string value, the same way as
                                // the content.
                                rp.Report = props[1].Value.GetstrVal();
                            }
                        }

                        // Every point is added, whether or not its content or report was found.
                        tempArray.Add(rp);
                    }

                    result.Points = tempArray.ToArray();
                    // Routes with no points still appear, with an empty Points array.
                    resultList.Add(result);
                }

                // The same resultList is returned as an array on both paths, so callers get an
                // empty array, never null, when there are no routes.
                return resultList.ToArray();
            }
        }

        /// <summary>
        /// Метод отправки документа по маршруту из шаблонов
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <param name="templateOID">OID шаблона</param>
        public void SendTaskByRouteTemplate(OID documentOID, OID templateOID)
        {
            // The same business logic route manager as in GetDocumentRoutes, disposed right after
            // the single call.
            using (var routeManager = (IRouteManager)_Session
                  .ExternalModulesManager
                  .GetExternalModuleInterface("Business logic",
                    typeof(IRouteManager).FullName))
            {
                // The route is built from the template entirely by the route manager. This method
                // makes no RouteStarter call, unlike SendTask and SendResolution.
                routeManager.CreateRoute(documentOID, templateOID, true);
            }
        }

        /// <summary>
        /// Метод возвращает доступные маршруты для документа
        /// </summary>
        /// <param name="documentOID">oid документа</param>
        /// <returns></returns>
        public WEB_API.Routes.AvailableRoutes GetAvailableRoutes(OID documentOID)
        {
            // Any template list that finds no objects is never assigned and keeps whatever value
            // AvailableRoutes starts with.
            var result = new WEB_API.Routes.AvailableRoutes();
            // Flags start at None and are OR-ed in below. A document outside the document and
            // sendable categories returns None with no template lists set.
            result.AvailableRouteTypes = WebApiTaskTypes.None;

            //OID категории документа
            var catDocumentOID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(documentOID);

            //проверка отправлять, типизация документа
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, Document.Category.OID) ||
            _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, this.CATEGORY_DOCUMENT_CAN_BE_SEND))
            {
                //отправка документа
                result.AvailableRouteTypes |= WebApiTaskTypes.SendOnRoutes;

                //На согласование
                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, this.CATEGORY_DOCUMENT_CAN_BE_SEND_APPROVAL))
                {
                    // The flags are combined with OR, so several can apply at once. A category
                    // inheriting from both the approval and signature categories yields
                    // SendOnRoutes | Approval | Signature.
                    result.AvailableRouteTypes |= WebApiTaskTypes.Approval;
                }
                //Подписание
                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, this.CATEGORY_DOCUMENT_CAN_BE_SEND_SIGNATURE))
                {
                    // Signature depends only on category inheritance, not on any group membership.
                    result.AvailableRouteTypes |= WebApiTaskTypes.Signature;
                }
                //Резолюция
                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, ResolutionDocument.Category.OID)
                    && _Session.AccessControlManager.UserManagment.IsUserInGroup(_Session.AccessControlManager.RoleManager.ActAsUserOID,
                        EDMSGroups.CanSetResolution))
                {
                    // Resolution is the only flag that needs two conditions: the document category
                    // must inherit from the resolution document category, and the acting user must
                    // belong to the CanSetResolution group.
                    result.AvailableRouteTypes |= WebApiTaskTypes.Resolution;
                }
                //На регистрацию
                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, this.CATEGORY_DOCUMENT_CAN_BE_SEND_REGISTRATION))
                {
                    // Registration is offered purely by category.
                    result.AvailableRouteTypes |= WebApiTaskTypes.Registration;
                }
                //Закрытие
                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, ExecutionAutoClose.Category.OID))
                {
                    // Automatic and manual closing are checked separately, so a category
                    // inheriting from both gets both flags.
                    result.AvailableRouteTypes |= WebApiTaskTypes.ExecutionAutoClose;
                }
                //Ручное закрытие
                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, ExecutionHandClosing.Category.OID))
                {
                    result.AvailableRouteTypes |= WebApiTaskTypes.ExecutionHandClosing;
                }
                //Рассмотрение
                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(catDocumentOID, Examination.Category.OID))
                {
                    // Examination is the last category check. The template lookups below run for
                    // every document that passed the outer check, whatever flags were set.
                    result.AvailableRouteTypes |= WebApiTaskTypes.ExecutionExamination;
                }

                //шаблоны маршрутов
                var routeTemplateMoid = _Session.ObjectDataManager.GetChildren(RoutesTemplates.OID, RoutesTemplates.Attributes.Routes.Tag);

                // маршрутов найдено
                if (routeTemplateMoid != null && routeTemplateMoid.Length > 0)
                {
                    // Display names are fetched in one batch call and read by the same index as
                    // the OIDs, so names[i] is the name of routeTemplateMoid[i].
                    var names = _Session.ObjectDataManager.GetObjectDisplayNames(routeTemplateMoid);

                    // Each template is exposed as its OID string plus its display name.
                    var templates = new System.Collections.Generic.List<WEB_API.Routes.RouteTemplate>();
                    for (int i = 0; i < routeTemplateMoid.Length; i++)
                    {
                        templates.Add(new WEB_API.Routes.RouteTemplate()
                        {
                            OID = routeTemplateMoid[i].ToStringRepresentation(),
                            Name = names[i]
                        });
                    }

                    // General templates are the Routes children of the fixed RoutesTemplates
                    // object, so they are the same for every user.
                    result.GeneralRoutes = templates.ToArray();
                }

                // пользовательские маршруты
                using (var routeManager = (IRouteManager3)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager3).FullName))
                {
                    // The user's template folder comes from the IRouteManager3 interface. Its
                    // children are read under the same Routes tag used for the general templates.
                    var userRouteTemplatesFolderOID = routeManager.GetUserRouteTemplatesFolder();

                    //шаблоны маршрутов
                    var userRouteTemplatesMoid = _Session.ObjectDataManager.GetChildren(userRouteTemplatesFolderOID, RoutesTemplates.Attributes.Routes.Tag);

                    // маршрутов найдено
                    if (userRouteTemplatesMoid != null && userRouteTemplatesMoid.Length > 0)
                    {
                        // As above, names[i] matches userRouteTemplatesMoid[i] by index.
                        var names = _Session.ObjectDataManager.GetObjectDisplayNames(userRouteTemplatesMoid);

                        var templates = new System.Collections.Generic.List<WEB_API.Routes.RouteTemplate>();
                        for (int i = 0; i < userRouteTemplatesMoid.Length; i++)
                        {
                            templates.Add(new WEB_API.Routes.RouteTemplate()
                            {
                                OID = userRouteTemplatesMoid[i].ToStringRepresentation(),
                                Name = names[i]
                            });
                        }
                        // Assigned only when the user folder has at least one template.
                        result.UserRoutes = templates.ToArray();
                    }
                }

                // маршруты департамента
                var departmentRouteTemplatesMoid = _Session.ObjectDataManager.GetChildren(this.DepartmentID, RoutesTemplates.Attributes.Routes.Tag);

                // маршрутов найдено
                if (departmentRouteTemplatesMoid != null && departmentRouteTemplatesMoid.Length > 0)
                {
                    // The parent here is DepartmentID, which may trigger a one-time EDMS module
                    // lookup the first time it is read.
                    var names = _Session.ObjectDataManager.GetObjectDisplayNames(departmentRouteTemplatesMoid);

                    var templates = new System.Collections.Generic.List<WEB_API.Routes.RouteTemplate>();
                    for (int i = 0; i < departmentRouteTemplatesMoid.Length; i++)
                    {
                        templates.Add(new WEB_API.Routes.RouteTemplate()
                        {
                            OID = departmentRouteTemplatesMoid[i].ToStringRepresentation(),
                            Name = names[i]
                        });
                    }

                    // Department templates come from the Routes children of the user's department
                    // object itself.
                    result.DepartmentRoutes = templates.ToArray();
                }
            }

            // For documents that failed the category check, the result carries only the None flag.
            return result;
        }

        /// <summary>
        /// Метод возвращает список пользователей которым можно отправить документ с объектами доступа на основе маршрутов
        /// </summary>
        /// <param name="routeType">Тип маршрута</param>
        /// <param name="searchText">Строка поиска</param>
        /// <returns></returns>
        public WEB_API.Routes.User[] GetAvailableUsers(WEB_API.Routes.TaskTypes routeType, string searchText)
        {
            // Task types not handled below leave this as Unspecified, and that value is passed on
            // to the restriction unchanged.
            OID routeGroupOID = OIDConverter.Unspecified;

            // The switch chooses which access group limits the list of employees that can be
            // offered.
            switch (routeType)
            {
                #region отправка на подпись
                case WebApiTaskTypes.Signature:
                    // Signature limits the list to members of the document-signing authority
                    // group.
                    routeGroupOID = SignatureGroups.AuthorityDocumentsSign.OID;
                    break;
                #endregion

                #region Отправка на регистрацию
                case WebApiTaskTypes.Registration:
                    // Registration limits the list to the Registers group.
                    routeGroupOID = EDMSGroups.Registers;
                    break;
                #endregion

                #region Резолюция
                case WebApiTaskTypes.Resolution:
                    // Resolution uses the same CanSetResolution group that GetAvailableRoutes
                    // checks for the acting user.
                    routeGroupOID = EDMSGroups.CanSetResolution;
                    break;
                    #endregion
            }

            // The restriction combines the chosen group with the search text. It is applied when
            // reading the Employees children of the employee dictionary on the next line.
            var restriction = Restriction.UsersAndGroups.GetUserGroupRestriction(routeGroupOID, searchText, this._Session);
            //первоначально получаем всех сотрудников у которых просят информацию
            var persons = _Session.ObjectDataManager.GetChildren(new OID[] { EmployeeDictionary.ID }, new[] { EmployeeDictionary.Attributes.Employees.Tag }, restriction, true);
            // Mapping the found employee OIDs to users is left to GetUsers.
            return GetUsers(persons);
        }

        /// <summary>
        /// Turns employee OIDs into User records using one batch property read plus one
        /// display-name lookup per department. properties[i] must line up with oIDs[i].
        /// </summary>
        private WEB_API.Routes.User[] GetUsers(OID[] oIDs)
        {

            var resultList = new System.Collections.Generic.List<WEB_API.Routes.User>();
            // Two tags are requested for each object, so each inner array is expected to hold the
            // display name at index 0 and the department at index 1.
            var properties = _Session.ObjectDataManager.GetProperties(oIDs, new TPropertyTag[] { ApplicationServerPropertyTags.DisplayName, Employee.Attributes.Department.Tag });
            // Null or empty property results give an empty array, never null.
            if (properties == null || properties.Length == 0) return resultList.ToArray();

            for (int i = 0; i < properties.Length; i++)
            {
                var user = new WEB_API.Routes.User();
                // The OID string is set before the checks below, but the user is returned only if
                // both checks pass.
                user.OID = oIDs[i].ToStringRepresentation();

                // Only employees whose first property is the display name are considered.
                if (properties[i][0].PropertyTag.IsEquals(ApplicationServerPropertyTags.DisplayName))
                {
                    user.Name = properties[i][0].Value.GetstrVal();

                    // An employee is added only when the second property is the department tag.
                    // Employees without it are left out of the result entirely.
                    if (properties[i][1].PropertyTag.IsEquals(Employee.Attributes.Department.Tag))
                    {
                        var departmentOID = properties[i][1].Value.GetoidVal();
                        user.DepartmentOID = departmentOID.ToStringRepresentation();
                        // The department name costs one extra server call per employee. Ten
                        // matching employees mean ten GetObjectDisplayName calls.
                        user.DepartmentName = _Session.ObjectDataManager.GetObjectDisplayName(departmentOID);
                        resultList.Add(user);
                    }
                }
            }
            // Output order follows the order of oIDs, with skipped employees removed.
            return resultList.ToArray();
        }

        #endregion properties

        #region private methods
        /// <summary>
        /// Подразделение сотрудника
        /// </summary>
        private OID DepartmentID
        {
            get
            {
                // The department is cached after the first lookup. If the module returns an empty
                // or unspecified OID, the check stays true and every later read queries the module
                // again.
                if (OIDConverter.IsEmptyOrUnspecified(_DepartmentID))
                {
                    // The IUser interface comes from the EDMS module and is disposed right after
                    // its Department is read.
                    using (var user = (IUser)_Session.ExternalModulesManager
                                                     .GetExternalModuleInterface("EDMS",
                                                                               typeof(IUser).FullName))
                    {
                        _DepartmentID = user.Department;
                    }
                }

                // The cached value is returned; it may still be empty if the module returned
                // nothing.
                return this._DepartmentID;
            }
        }
        #endregion private methods
    }
}
