/*
 * Root of an XML report definition. It holds arrays of property, sub, AND and OR restrictions plus
 * the report items, each written as a named wrapper element with one element per entry. A wrapper
 * missing from the XML leaves its array null.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    [Serializable]
    public class Report : XMLSerializationHelper
    {
        [XmlArray("PropertyRestrictions"), XmlArrayItem("PropertyRestriction")]
        public PropertyRestriction[] propertyRestrictions
        { get; set; }

        [XmlArray("SubRestrictions"), XmlArrayItem("SubRestriction")]
        public SubRestrictions[] subRestrictions
        { get; set; }

        [XmlArray("ANDRestrictions"), XmlArrayItem("ANDRestriction")]
        public ANDRestriction[] andRestrictions
        { get; set; }

        [XmlArray("ORRestrictions"), XmlArrayItem("ORRestriction")]
        public ORRestriction[] orRestrictions
        { get; set; }
        
        [XmlArray("ReportItems"), XmlArrayItem("ReportItem")]
        public ReportItem[] reportItems
        { get; set; }
    }
}
