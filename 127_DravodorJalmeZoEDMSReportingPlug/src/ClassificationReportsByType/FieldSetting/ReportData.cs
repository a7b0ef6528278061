/*
 * Describes one report row as four XML attributes handled by XmlSerializer: number and displayName
 * as text, value as an integer and isBold as a flag.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.FieldSetting
{
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Xml;
    using System.ComponentModel;


    /// <remarks/>
    public class ReportData {

        private string _Number;

        private string _DisplayName;

        /// <summary>
        /// Read as an XML int, so a non-integer or out-of-range value attribute makes
        /// deserialization fail instead of falling back to 0; when absent it stays 0.
        /// </summary>
        private int _Value;

        /// <summary>
        /// Accepts the XML boolean forms true/false or 1/0; stays false when the attribute is
        /// missing.
        /// </summary>
        private bool _IsBold;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("number")]
        public string Number {
            get {
                return this._Number;
            }
            set {
                this._Number = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("displayName")]
        public string DisplayName {
            get {
                return this._DisplayName;
            }
            set {
                this._DisplayName = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("value")]
        public int Value {
            get {
                return this._Value;
            }
            set {
                this._Value = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("isBold")]
        public bool IsBold {
            get {
                return this._IsBold;
            }
            set {
                this._IsBold = value;
            }
        }
    }
}
