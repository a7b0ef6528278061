/*
 * Holds three string attributes of one XML element, groupID, firstPeriod and secondPeriod, which
 * XmlSerializer reads and writes. The values stay raw text, so no date or number parsing happens
 * here.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.FieldSetting
{
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Xml;


    /// <remarks/>
    public class Months {

        /// <summary>
        /// Stays null when the attribute is absent on read, and XmlSerializer omits a null string
        /// attribute on write; the same holds for both period fields.
        /// </summary>
        private string _GroupID;

        private string _FirstPeriod;

        private string _SecondPeriod;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("groupID")]
        public string GroupID {
            get {
                return this._GroupID;
            }
            set {
                this._GroupID = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("firstPeriod")]
        public string FirstPeriod {
            get {
                return this._FirstPeriod;
            }
            set {
                this._FirstPeriod = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("secondPeriod")]
        public string SecondPeriod {
            get {
                return this._SecondPeriod;
            }
            set {
                this._SecondPeriod = value;
            }
        }
    }
}
