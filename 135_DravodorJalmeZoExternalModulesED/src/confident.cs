/*
 * Confidentiality marker serialized as one element: flag is written as an attribute and Value as
 * the element's text.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Confident
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ConfidentFlag flag { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
