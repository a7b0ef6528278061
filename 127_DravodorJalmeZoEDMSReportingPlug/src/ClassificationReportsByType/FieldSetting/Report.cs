namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.FieldSetting
{
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Xml;



    /// <remarks/>
    public class Report {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReportData", typeof(ReportData))]
        public ReportData[] childReportData;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Months", typeof(Months))]
        public Months childMonths;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Total", typeof(Total))]
        public Total childTotal;
    }
}
