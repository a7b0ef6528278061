/*
 * Maps ElectricityAdditionalAgreementIndividual to and from XML through XmlSerializer attributes:
 * the Document root holds one child element per string property, and attached files go under a
 * files element wrapping NewDocumentFile items. Every value is kept as the raw element text, so no
 * format check on IBAN, phone or postal code happens during deserialization.
 */
using System.Xml.Serialization;
using System.Web;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class ElectricityAdditionalAgreementIndividual
    {
        /// <summary>
        /// The element is from_text although the property has another name; the attribute argument,
        /// not the property name, fixes the XML name.
        /// </summary>
        [XmlElement("from_text")]
        public string FromAdditionalAgreement { get; set; }

        [XmlElement("applicant_identification_code")]
        public string ApplicantIdentificationCode { get; set; }

        [XmlElement("iban")]
        public string Iban { get; set; }

        [XmlElement("applicant_phone")]
        public string ApplicantPhone { get; set; }

        [XmlElement("applicant_email")]
        public string ApplicantEmail { get; set; }

        [XmlElement("applicant_edms")]
        public string ApplicantEdms { get; set; }

        [XmlElement("applicant_region")]
        public string ApplicantRegion { get; set; }

        [XmlElement("applicant_district")]
        public string ApplicantDistrict { get; set; }

        [XmlElement("applicant_locality")]
        public string ApplicantLocality { get; set; }

        [XmlElement("applicant_address")]
        public string ApplicantAddress { get; set; }

        [XmlElement("applicant_postal_code")]
        public string ApplicantPostalCode { get; set; }
        
        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }
}
