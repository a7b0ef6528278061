using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// 	Описывает объект типа «Исполнитель»
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaskExecutor
    {
        /// <summary>
        /// 	Сведения о подписавшем подписантах который может именеовать
        /// </summary>
        public TypeOrganization_OPerson Organization { get; set; }


        /// <summary>
        /// Атрибут, определяющий тип исполнителя
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TaskExecutorResponsible responsible
        {
            // Setting responsible, including through deserialization, marks it as specified.
            // Task.CreatePoints reads that flag.
            get
            {
                return this.responsibleField;
            }
            set
            {
                this.responsibleField = value;
                this._responsibleSpecified = true;
            }
        }
        /// <summary>
        /// 	Атрибут, определяющий тип исполнителя
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool responsibleSpecified
        {
            get { return this._responsibleSpecified; }
        }


        /// <summary>
        /// 	Атрибут, определяющий факт помещения в контроль исполнителей.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string task_specified { get; set; }


        /// <summary>
        /// 	Плановая дата исполнения поручения для данного участника
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime deadline
        {
            // Setting deadline marks it as specified. The flag cannot be reset.
            set
            {
                this.deadlineField = value;
                this._deadlineSpecified = true;
            }
            get
            {
                return this.deadlineField;
            }
        }
        /// <summary>
        /// Read-only and XmlIgnore. It reports whether deadline was assigned but has no effect on
        /// serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool deadlineSpecified
        {
            get { return this._deadlineSpecified; }
        }


        private TaskExecutorResponsible responsibleField;

        private bool _responsibleSpecified;

        private System.DateTime deadlineField;

        private bool _deadlineSpecified;

    }
}
