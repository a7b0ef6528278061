/*
 * Describes the sender of an initiative document for XML serialization, as either an organization
 * or a private person, along with its Referred entries.
 */
using System;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary;
using SevSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    [Serializable]
    public class InitiativeDocumentSender
    {
        /// <summary>
        /// XmlSerializer writes Item as an Organization element when it holds a
        /// TypeOrganization_OPerson and as PrivatePerson for a PrivatePerson; when reading, it
        /// picks the type from the element name.
        /// </summary>
        [XmlElement(Type = typeof(TypeOrganization_OPerson), ElementName = "Organization", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlElement(Type = typeof(PrivatePerson), ElementName = "PrivatePerson", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object Item { get; set; }


        /// <summary>
        /// Each Referred entry is written as a separate element, without a wrapper.
        /// </summary>
        [XmlElement("Referred", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Referred[] Referred { get; set; }
    }
}
