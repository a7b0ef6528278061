using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Anonymous XML type, so no named schema type is emitted for it.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Task
    {
        /// <summary>
        /// 	Сведения о номере поручения
        /// </summary>
        public TaskNumber TaskNumber { get; set; }


        /// <summary>
        /// 	Классификационный признак ограничения доступа. Является специфическим показателем, несущим детализирующую информацию о режимах ограничения
        /// </summary>
        public Confident Confident { get; set; }

        /// <summary>
        /// 	Сведения об адресате документа
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Referred")]
        public Referred[] Referred { get; set; }

        /// <summary>
        /// 	Сведения об авторе документа, от имени этого автора поручение было создано.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Author")]
        public TaskAuthor[] Author { get; set; }

        /// <summary>
        /// 	Информация о передаваемом документе: тип документа, характеристика документа и др.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DocTransfer")]
        public DocTransfer[] DocTransfer { get; set; }

        /// <summary>
        /// Сведения об источнике поручения 
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Executor")]
        public TaskExecutor[] Executor { get; set; }

        /// <summary>
        /// идентификатор строки для ответа об успешной записи строк «Поручение»
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string idnumber { get; set; }


        /// <summary>
        /// Атрибут, определяющий различное поведение представления поручения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Task_reg task_reg { get; set; }

        /// <summary>
        /// 	Описывает возможность поручения копировать документа.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Task_copy task_copy { get; set; }


        /// <summary>
        /// 	значение из контролируемого справочника «ЗадачаВид. «Тип контроля».
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string kind { get; set; }


        /// <summary>
        /// 	содержательная часть поручения
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string task_text { get; set; }

        /// <summary>
        /// Сведения о сроке исполнения при упрощенном описании поручения.
        /// Считается, что контроль за исполнением выполняется точно для первого в упорядоченном списке «Исполнитель» исполнителя. 
        /// Устанавливается равным DateReminder первого Исполнитель, кроме случая когда он явно не определён или полностью равен null (не заполнен).
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("referred-control")]
        public int RefferedControl { get; set; }


        /// <summary>
        /// 	Срок исполнения или крайний срок рассмотрения документа, если такой срок определен. 
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public DateTime deadline
        {
            // Setting deadline, including through deserialization, marks it as specified. There is
            // no way to clear that mark once set.
            get
            {
                return this._DeadlineField;
            }
            set
            {
                this._DeadlineField = value;
                this._deadlineSpecified = true;
            }
        }
        /// <summary>
        /// 	Срок исполнения или крайний срок рассмотрения документа, если такой срок определен. 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool deadlineSpecified
        {
            // Read-only, and XmlSerializer ignores it, so it only tells callers whether deadline
            // was ever assigned. An unassigned deadline still serializes as DateTime.MinValue.
            get { return this._deadlineSpecified; }
        }

        private DateTime _DeadlineField;

        private bool _deadlineSpecified;

        /// <summary>
        /// Получение списка исполнителей
        /// </summary>
        /// <param name="obj">Менеджер данных объектов</param>
        /// <param name="userID">Пользователь</param>
        /// <param name="documentID">Документ</param>
        /// <param name="organizationID">Организация исходящего эл. сообщения</param>
        /// <param name="executorID">Исходящий</param>
        /// <returns></returns>
        public RoutePoint[] CreatePoints(IObjectDataManager obj, DS.OID userID,
            DS.OID documentID, string organizationID, DS.OID executorID)
        {
            // Returns null, not an empty array, when there are no executors or none match this
            // organization. Callers must check for null.
            if (this.Executor == null || this.Executor.Length == 0)
            {
                return null;
            }

            var routeList = new List<RoutePoint>();
            var additionalProps = new List<DS.ObjectProperty>();
            // Author, task id and the optional task number and date are shared by every route
            // point built from this task.
            var propAuthor = ObjectPropertyBuilder.Create(userID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag);
            var propTaskId = ObjectPropertyBuilder.Create(this.idnumber, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTask.Attributes.task_id.Tag);

            additionalProps.Add(propAuthor);
            additionalProps.Add(propTaskId);
            if (this.TaskNumber != null)
            {
                if (this.TaskNumber.Value != null)
                {
                    var propTaskNumber = ObjectPropertyBuilder.Create(this.TaskNumber.Value, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTask.Attributes.task_number.Tag);
                    additionalProps.Add(propTaskNumber);
                }
                // A taskDate of DateTime.MinValue is treated as absent.
                if (this.TaskNumber.taskDate != DateTime.MinValue)
                {
                    var propTaskDate = ObjectPropertyBuilder.Create(this.TaskNumber.taskDate, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTask.Attributes.task_date.Tag);
                    additionalProps.Add(propTaskDate);
                }
            }

            for (int i = 0; i < this.Executor.Length; i++)
            {
                var exec = this.Executor[i];
                // Only executors whose organization ogrn equals organizationID, ignoring case,
                // become route points. Each match gets the same assignee, executorID.
                if (exec != null && exec.Organization != null
                    && exec.Organization.ogrn != null
                    && 0 == string.Compare(organizationID, exec.Organization.ogrn, ignoreCase: true))
                {
                    var executorType = TaskExecutorResponsible.NormalExecutor;

                    // Without an explicit responsible attribute, the executor is treated as a
                    // normal executor and gets no prefix.
                    if (exec.responsibleSpecified) executorType = exec.responsible;

                    string content = string.Empty;

                    switch (executorType)
                    {
                        case TaskExecutorResponsible.ResponsibleExecutor:
                            content = Resources.ResponsibleExecutor;
                            break;
                        case TaskExecutorResponsible.ForReview:
                            content = Resources.JustForReview;
                            break;
                        default:
                            break;
                    }

                    // Example: a responsible executor with task text "Prepare reply" gives the
                    // responsible-executor resource text, then ": Prepare reply".
                    string description = !string.IsNullOrWhiteSpace(content)
                        ? (content + ": " + task_text)
                        : task_text;

                    // A blank task text with no prefix falls back to the default content resource.
                    if (string.IsNullOrWhiteSpace(description))
                    {
                        description = Resources.DefaultTaskContent;
                    }

                    var routePoint = new RoutePoint(
                        obj: obj,
                        pointID: default(DS.OID),
                        documentID: documentID,
                        taskType: Routing.Utils.TaskTypes.ExecutionManualClose,
                        executorID: executorID,
                        content: description);
                    // The task-level deadline is used, not the executor's own deadline. It can be
                    // DateTime.MinValue if never set.
                    routePoint.TermDate = this.deadline;
                    // ToArray gives each point its own array, but the property objects inside are
                    // shared among points.
                    routePoint.AdditionalProperties = additionalProps.ToArray();

                    routeList.Add(routePoint);
                }
            }

            if (routeList.Count == 0)
            {
                return null;
            }

            return routeList.ToArray();
        }
    }
}
