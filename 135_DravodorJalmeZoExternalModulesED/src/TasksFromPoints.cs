/*
 * Builds outgoing Task objects from a document's route points. First it finds the document's
 * routes that have a start date but no finish date. Then it takes their child points whose Active
 * flag equals true. Each point's start and estimated finish dates, author, executor and content
 * are read. One more lookup per point fetches the executor's organization id and display name, and
 * the point is mapped into a Task linked back to the document through a Referred entry. Each stage
 * returns null instead of an empty array when nothing qualifies.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// The only state is the data manager, so one instance can serve repeated AddTasksFromPoints
    /// calls.
    /// </summary>
    public class TasksFromPoints
    {
        #region Константы
        
        /// <summary>
        /// Used as the retype of the Referred entry that links the document to every generated
        /// task.
        /// </summary>
        public const string DOCUMENT_REFFERED_CODE = "д"; //код для доп адресата вдл - рассылка документа

        #endregion

        #region Закрытые поля

        /// <summary>
        /// Объект работы с базой.
        /// </summary>
        private IObjectDataManager _Obj;

        #endregion

        #region Конструктор

        /// <summary>
        /// Инициализирует новый экземпляр.
        /// </summary>
        /// <param name="obj">Объект для работы с объектами БД.</param>
        /// <exception cref="ArgumentException">
        /// Если <paramref name="obj"/> равен <c>null</c>.
        /// </exception>
        public TasksFromPoints(IObjectDataManager obj)
        {
            // A null data manager fails at construction instead of at the first query.
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        #endregion

        #region Открытые методы

        /// <summary>
        /// Возвращает задачи по указанному документу.
        /// </summary>
        /// <param name="documentID">Идентификатор документа.</param>
        /// <param name="doc">Объект с заголовками документа.</param>
        /// <param name="orgAuthor">Организация автора задач.</param>
        /// <returns>Список задач или <c>null</c>.</returns>
        public Task[] AddTasksFromPoints(OID documentID, Header doc, TypeOrganization_OPerson_Sign orgAuthor)
        {
            // Only routes that have started and not finished are taken from the document's Routes
            // children.
            TableRestrictionHelper routeRestr = _GetActiveRoutesRestr();
            OID[] routes = _Obj.GetChildren(
                new OID[] { documentID },
                new TPropertyTag[] { BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag },
                routeRestr);

            // A document with no active route yields null before any point query is made.
            if(routes == null || routes.Length == 0) { return null; }

            TableRestrictionHelper pointRestr = _GetActivePointRestr();
            // Points of all active routes are fetched in one call, filtered to Active equal to
            // true.
            OID[] points = _Obj.GetChildren(routes,
                new TPropertyTag[] { Route.Attributes.RoutePoints.Tag },
                pointRestr);

            if(points == null || points.Length == 0) { return null; }

            return _TasksFromPoints(points, doc, orgAuthor);
        }

        /// <summary>
        /// Возвращает ограничения для начатых и не завершенных маршрутов документа.
        /// </summary>
        /// <returns>Ограничения для запросов к базе.</returns>
        private TableRestrictionHelper _GetActiveRoutesRestr()
        {
            // Builds the tree AND(EXIST StartDate, NOT(EXIST FinishDate)). Each existence test is
            // wrapped in its own resExist table restriction.
            var rdStart = new ExistRestrictionHelper(Route.Attributes.StartDate.Tag);
            var orStart = new TableRestrictionHelper(resExist.ConstVal, new IRestrictionHelper[] { rdStart });

            var rdFinish = new ExistRestrictionHelper(Route.Attributes.FinishDate.Tag);
            var orFinish = new TableRestrictionHelper(resExist.ConstVal, new IRestrictionHelper[] { rdFinish });

            // The NOT wraps the finish-date existence test, so a route with any FinishDate value
            // is excluded.
            var orProp = new TableRestrictionHelper(resNOT.ConstVal, new IRestrictionHelper[] { orFinish });

            return new TableRestrictionHelper(resAND.ConstVal, new IRestrictionHelper[] { orStart, orProp });
        }

        /// <summary>
        /// Возвращает ограничения для активных точек маршрутов.
        /// </summary>
        private TableRestrictionHelper _GetActivePointRestr()
        {
            // Matches points whose Active property equals true.
            var pRestr = new PropertyRestrictionHelper(RoutePoint.Attributes.Active.Tag, true, relopEQ.ConstVal);
            return new TableRestrictionHelper(resProperty.ConstVal, new IRestrictionHelper[] { pRestr });
        }

        /// <summary>
        /// Добавляет в запрос задачи по указанным точкам.
        /// </summary>
        /// <param name="pointsIDs">Идентификаторы точек маршрута.</param>
        /// <param name="doc">Объект структуры документа с заголовками документа.</param>
        /// <param name="orgAuthor">Организация автора задач.</param>
        /// <returns>Список задач или <c>null</c>.</returns>
        private Task[] _TasksFromPoints(OID[] pointsIDs, Header doc, TypeOrganization_OPerson_Sign orgAuthor)
        {
            if (pointsIDs == null || pointsIDs.Length == 0) { return null; }

            // Index order: 0 StartDate, 1 Author, 2 Executor, 3 EstimatedFinishDate, 4 Content, 5
            // FinishDate.
            ObjectProperty[][] allPros = _Obj.GetProperties(pointsIDs,
                new TPropertyTag[] { RoutePoint.Attributes.StartDate.Tag,
                    RoutePoint.Attributes.Author.Tag,
                    RoutePoint.Attributes.Executor.Tag,
                    RoutePoint.Attributes.EstimatedFinishDate.Tag,
                    RoutePoint.Attributes.Content.Tag,
                    RoutePoint.Attributes.FinishDate.Tag });

            List<Task> res = new List<Task>();

            for(int i = 0; i < pointsIDs.Length; i++)
            {
                ObjectProperty[] props = allPros[i];
                // A point qualifies when it has a start date, author, executor and estimated
                // finish date, and no finish date. Content is optional. For example, an active
                // point that already has FinishDate is skipped here even though the query returned
                // it.
                if(props != null &&
                    (props[0].PropertyTag.IsEquals(RoutePoint.Attributes.StartDate.Tag) &&
                    !props[5].PropertyTag.IsEquals(RoutePoint.Attributes.FinishDate.Tag)) &&
                    props[1].PropertyTag.IsEquals(RoutePoint.Attributes.Author.Tag) &&
                    props[2].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag) &&
                    props[3].PropertyTag.IsEquals(RoutePoint.Attributes.EstimatedFinishDate.Tag))
                {
                    // A point without Content gets an empty task text, not null.
                    string content = string.Empty;

                    if(props[4].PropertyTag.IsEquals(RoutePoint.Attributes.Content.Tag))
                    {
                        content = props[4].Value.GetstrVal();
                    }

                    OID authorID = props[1].Value.GetoidVal();
                    OID executorID = props[2].Value.GetoidVal();

                    // This is a separate query for each qualifying point, reading the executor's
                    // organization id and display name.
                    ObjectProperty[] execProp = _Obj.GetProperties(executorID,
                        new TPropertyTag[] { Schema.SEV.Correspondent.OrganizationId.Tag,
                             PropertyTags.DisplayName });

                    // Both executor properties must be present. Otherwise the point is skipped
                    // without producing a task.
                    if(execProp != null && execProp.Length != 0 &&
                    execProp[0].PropertyTag.IsEquals(Schema.SEV.Correspondent.OrganizationId.Tag) &&
                    execProp[1].PropertyTag.IsEquals(PropertyTags.DisplayName))
                    {
                        // The organization id is read as a wide string.
                        string execOrgID = execProp[0].Value.GetwstrVal();
                        string execName = execProp[1].Value.GetstrVal();

                        // The point's OID string serves as both the task id and the task number
                        // value.
                        string pointId = pointsIDs[i].ToStringRepresentation();

                        //формируем объект задачи
                        Task task = new Task();

                        //id = guid задачи
                        task.idnumber = pointId;

                        //доступ - всегда неограниченный
                        task.Confident = new Confident();
                        // Every generated task gets unrestricted access.
                        task.Confident.flag = ConfidentFlag.NonRestrictedAccess;

                        //доп. адресат - документ ссылается на задачу
                        Referred reffered = new Referred();
                        // doc.Document is dereferenced without a check, so doc and its Document
                        // must be set.
                        reffered.idnumber = doc.Document.idnumber;
                        reffered.retype = DOCUMENT_REFFERED_CODE;
                        task.Referred = new Referred[] { reffered };

                        //срок исполнения задачи - на дату выполнения по плану
                        DateTime dedline = DateTime.FromFileTime(props[3].Value.GettVal()).ToLocalTime();
                        // The same deadline is reused for the executor entry below.
                        task.deadline = dedline;

                        //(метод отправки ВДЛ) - "Организация своя"
                        task.task_copy = Task_copy.FromThisOrganization;
                        // Every task is marked as copied from this organization and as registered.
                        task.task_reg = Task_reg.Registered;
                        task.task_text = content; //текст задачи - содержание

                        //порядковый номер задачи - по идентификатору точки
                        task.TaskNumber = new TaskNumber();
                        // The task number date is the point's start date.
                        task.TaskNumber.taskDate = DateTime.FromFileTime(props[0].Value.GettVal()).ToLocalTime();
                        task.TaskNumber.Value = pointId;

                        //автор задачи - автор точки маршрута
                        TaskAuthor author = new TaskAuthor();

                        // A new organization object is built from orgAuthor for each task. Its
                        // OfficialPerson is then set to the point author.
                        TypeOrganization_OPerson_Sign org = new TypeOrganization_OPerson_Sign(orgAuthor);

                        OfficialPerson_Sign op = new OfficialPerson_Sign();
                        // The author's name and position are loaded by authorID. An Official entry
                        // is added only when the position is not blank.
                        op.Name = new Name(_Obj, authorID);

                        if (!String.IsNullOrWhiteSpace(op.Name.UserPosition))
                        {
                            Official official = new Official();
                            official.post = op.Name.UserPosition;
                            op.Official = new Official[] { official };

                        }

                        org.OfficialPerson = new OfficialPerson_Sign[] { op };
                        author.Organization = org;
                        task.Author = new TaskAuthor[] { author };

                        //исполнитель - исполнитель точки маршрута
                        TaskExecutor executor = new TaskExecutor();
                        executor.deadline = dedline;
                        executor.Organization = new TypeOrganization_OPerson();
                        executor.Organization.fullname = execName;
                        // The executor's organization id fills both inn and ogrn, and the display
                        // name fills both fullname and shortname.
                        executor.Organization.inn = execOrgID;
                        executor.Organization.ogrn = execOrgID;
                        executor.Organization.shortname = execName;
                        
                        task.Executor = new TaskExecutor[] { executor };

                        res.Add(task);
                    }
                }
            }

            // Null is returned when no point produced a task.
            if(res.Count > 0) { return res.ToArray(); }

            return null;
        }
        
        #endregion
    }
}
