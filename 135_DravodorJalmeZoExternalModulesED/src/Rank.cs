using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Сведения о должности
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Rank
    {
        /// <summary>
        /// Sex defaults to Unspecified, which matches DefaultValue below, so XmlSerializer omits
        /// the sex attribute unless it is set to something else.
        /// </summary>
        public Rank()
        {
            this.sexField = Sex.Unspecified;
        }

        /// <summary>
        /// 	Родительный падеж полного наименования должности лица
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string privilege { get; set; }

        /// <summary>
        /// 	Сокращенное или краткое оощеупотребительное наименование должности лица, например, Зам.директ. по коммерч.вопр., Вед.бухгалтер
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string socialposition { get; set; }

        /// <summary>
        /// Пол: M — мужской;  F — женский (обязательно).
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(Sex.Unspecified)]
        public Sex sex
        {
            get
            {
                return this.sexField;
            }
            set
            {
                this.sexField = value;
            }
        }
        /// <summary>	 
        /// 	Полное наименование должности лица. 
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }

        private Sex sexField;
    }
}
