/*
 * One report entry held as four string XML attributes: item name, display name, restriction name
 * and value. Any attribute absent from the XML stays null.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    [Serializable]
    public class ReportItem : XMLSerializationHelper
    {
        [XmlAttribute()]
        public string ReportItemName
        { get; set; }

        [XmlAttribute()]
        public string DisplayName
        { get; set; }

        [XmlAttribute()]
        public string RestrictionName
        { get; set; }

        [XmlAttribute()]
        public string Value
        { get; set; }
    }
}
