/*
 * Describes an address for XML serialization. Each address part is written as an attribute of a
 * single element, and Value becomes that element's text content.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Адрес
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Address
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string street { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string house { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string building { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string flat { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string settlement { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string district { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string region { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string country { get; set; }

        /// <summary>
        /// Like the parts above, postcode, postbox and nontypical are plain strings emitted as
        /// attributes. A null string is left out of the XML output.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string postcode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string postbox { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nontypical { get; set; }
        
        /// <summary>
        /// Value is the element's text, so an Address serializes as one element with attributes and
        /// text but no child elements.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
