/*
 * Carries a group identifier and an integer total as the groupID and totalCount attributes of one
 * XML element for XmlSerializer.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.FieldSetting
{
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Xml;


    /// <remarks/>
    public class Total {

        private string _GroupID;

        /// <summary>
        /// Stays 0 when totalCount is missing; non-integer text makes deserialization fail.
        /// </summary>
        private int _TotalCount;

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
        [System.Xml.Serialization.XmlAttributeAttribute("totalCount")]
        public int TotalCount {
            get {
                return this._TotalCount;
            }
            set {
                this._TotalCount = value;
            }
        }
    }
}
