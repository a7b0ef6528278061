using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTask.Attributes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Информация для ВДЛ.
    /// </summary>
    public class SEVInfo
    {
        #region Закрытые поля
        
        /// <summary>
        /// Сесия пользователя.
        /// </summary>
        private IObjectDataManager _Obj;

        #endregion

        #region Конструктор
        
        /// <summary>
        /// Конструктор объекта вдл.
        /// </summary>
        /// <param name="obj">Объект для работы с объектами БД.</param>
        /// <param name="id">Идентификатор ВДЛ.</param>
        /// <param name="xmlDocID">XMLDocumentID ВДЛ.</param>
        /// <param name="orgID">Код организации ОИВ.</param>
        /// <param name="orgName">Название организации ОИВ.</param>
        /// <param name="regDateSource">Дата регистрации ОИВ.</param>
        /// <param name="regNumberSource">Номер регистрации ОИВ.</param>
        public SEVInfo(IObjectDataManager obj, OID id, string xmlDocID, string orgID, string orgName, DateTime regDateSource, string regNumberSource)
        {
            // The session is kept because the constructor reads the document's routes and points
            // through it straight away; a null session fails here rather than on the first query.
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));

            ID = id;
            XMLDocumentID = xmlDocID;
            OrgID = orgID;
            OrgName = orgName;
            RegDateSource = regDateSource;
            RegNumberSource = regNumberSource;

            // Tasks are collected first and published only when at least one was found, so Tasks
            // stays null, not an empty array, for a document with no recorded tasks.
            List<Task> tasks = new List<Task>();

            // Only the document's direct Routes children are read; a document with no routes
            // leaves Tasks null.
            OID[] rootIDs = _Obj.GetChildren(ID, BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag);
            if(rootIDs != null && rootIDs.Length > 0)
            {
                // GetProperties returns one row per requested ID in the same order, so
                // routeProps[i] belongs to rootIDs[i].
                ObjectProperty[][] routeProps = _Obj.GetProperties(rootIDs, new TPropertyTag[] { RoutePoints.Tag });
                for(int i = 0; i < rootIDs.Length; i++)
                {
                    // Element 0 holds RoutePoints only when the route has points; the tag check
                    // skips routes where the slot carries another tag.
                    if(routeProps[i] != null && routeProps[i][0].PropertyTag.IsEquals(RoutePoints.Tag))
                    {
                        OID[] pointsIDs = routeProps[i][0].Value.GetMVoidVal();
                        // The three tags are requested in a fixed order, and props[0..2] below are
                        // read by that position.
                        ObjectProperty[][] taskProps = _Obj.GetProperties(pointsIDs, new TPropertyTag[] { task_id.Tag, task_date.Tag, task_number.Tag });
                        for(int j = 0; j < pointsIDs.Length; j++)
                        {
                            ObjectProperty[] props = taskProps[j];
                            if(props != null)
                            {
                                Task task = new Task();
                                task.TaskNumber = new TaskNumber();

                                // A task is added only when id, date and number are all present; a
                                // point missing any one of them is skipped, never half-filled.
                                if(props[0].PropertyTag.IsEquals(task_id.Tag))
                                {
                                    task.idnumber = props[0].Value.GetstrVal();

                                    if(props[1].PropertyTag.IsEquals(task_date.Tag))
                                    {
                                        // The stored date is a Windows file time, and it is
                                        // converted to local time to match the other dates on this
                                        // object.
                                        task.TaskNumber.taskDate = DateTime.FromFileTime(props[1].Value.GettVal()).ToLocalTime();

                                        if(props[2].PropertyTag.IsEquals(task_number.Tag))
                                        {
                                            task.TaskNumber.Value = props[2].Value.GetstrVal();
                                            tasks.Add(task);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if(tasks.Count != 0)
            {
                Tasks = tasks.ToArray();
            }
        }
        
        #endregion

        /// <summary>
        /// Идентификатор записи в журнале вдл.
        /// </summary>
        public OID ID
        {
            // Set only by the constructor, so the record always points at the journal entry it was
            // built from.
            get; private set;
        }

        /// <summary>
        /// XMLDocumentID документа вдл.
        /// </summary>
        public string XMLDocumentID
        {
            get; private set;
        }

        /// <summary>
        /// Код организации ОИВ.
        /// </summary>
        public string OrgID
        {
            get; private set;
        }

        /// <summary>
        /// Название ОИВ.
        /// </summary>
        public string OrgName
        {
            get; private set;
        }

        /// <summary>
        /// Дата регистрации ОИВ.
        /// </summary>
        public DateTime RegDateSource
        {
            get; private set;
        }

        /// <summary>
        /// Номер регистрации ОИВ.
        /// </summary>
        public string RegNumberSource
        {
            get; private set;
        }

        /// <summary>
        /// Задачи в квоте вдл записи в журнале.
        /// </summary>
        public Task[] Tasks
        {
            // Null when no route point carries a full set of task fields, never an empty array.
            get; private set;
        }

        /// <summary>
        /// Тип документа(цель направления) ОИВ.
        /// </summary>
        public OID PurposeID
        {
            // The loader sets this to the information purpose when the document has no purpose of
            // its own.
            get; set;
        }

        /// <summary>
        /// Номер сообщения OnLineInformation - вдл записи в журнале.
        /// </summary>
        public string XMLMsgID
        {
            get; set;
        }

        /// <summary>
        /// Описание.
        /// </summary>
        public string NPADescription
        {
            get; set;
        }

        /// <summary>
        /// Уникальный код акта.
        /// </summary>
        public string NPAGuid
        {
            get; set;
        }

        /// <summary>
        /// Наименование.
        /// </summary>
        public string NPAName
        {
            get;set;
        }

        /// <summary>
        /// Отрасль права.
        /// </summary>
        public string NPAProjectTypeCode
        {
            get; set;
        }

        /// <summary>
        /// Результат рассмотрения.
        /// </summary>
        public int NPAStage
        {
            // Zero both when the stage is stored as zero and when it is absent, because the loader
            // leaves the default in place.
            get; set;
        }

        /// <summary>
        /// Уникальный идентификационныый номер.
        /// </summary>
        public string NPAURN
        {
            get; set;
        }
    }
}
