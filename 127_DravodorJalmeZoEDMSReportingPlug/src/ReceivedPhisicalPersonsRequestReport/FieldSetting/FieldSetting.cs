/*
 * Plain XML-serializable classes for a grouped comparison report. Report holds the rows
 * (ReportData) and the group parameters (ReportSettings) as two arrays. Every scalar is an XML
 * attribute, so each row and each setting is written as one element with its values as attributes.
 * ReportData carries two integer yearly values, and its percent and delta are stored as ready-made
 * strings. No code here computes percent or delta.
 */
using System;
using System.ComponentModel;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.FieldSetting
{
    /// <summary>
    /// Класс для хранения данных отчета
    /// </summary>
    public class ReportData
    {
        private string _GroupID;
        private string _DisplayName;
        private int _FirstYearValue;
        private int _SecondYearValue;
        private string _Percent;
        private string _Delta;

        /// <summary>
        /// The attribute names set here, not the property names, appear in the XML; the two year
        /// attributes are fully lowercase.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("groupID")]
        public string GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }

        [System.Xml.Serialization.XmlAttribute("displayName")]
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        [System.Xml.Serialization.XmlAttribute("firstyearvalue")]
        public int FirstYearValue
        {
            get { return _FirstYearValue; }
            set { _FirstYearValue = value; }
        }

        [System.Xml.Serialization.XmlAttribute("secondyearvalue")]
        public int SecondYearValue
        {
            get { return _SecondYearValue; }
            set { _SecondYearValue = value; }
        }

        /// <summary>
        /// Percent and Delta are kept as text and written exactly as they were assigned.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("percent")]
        public string Percent
        {
            get { return _Percent; }
            set { _Percent = value; }
        }

        [System.Xml.Serialization.XmlAttribute("delta")]
        public string Delta
        {
            get { return _Delta; }
            set { _Delta = value; }
        }
    }

    /// <summary>
    /// Класс для заполнения группированного отчета
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Массив данных
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "ReportData", Type = typeof(ReportData))]
        public ReportData[] childElementArray;

        /// <summary>
        /// Массив параметров
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "ReportSettings", Type = typeof(ReportSettings))]
        public ReportSettings[] childReportSettings;
    }

    /// <summary>
    /// Класс для хранения параметров отчета
    /// </summary>
    public class ReportSettings
    {
        private string _GroupID;
        private string _DisplayName;

        /// <summary>
        /// GroupID and DisplayName use the same attribute names as in ReportData.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("groupID")]
        public string GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }

        [System.Xml.Serialization.XmlAttribute("displayName")]
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }
    }
}
