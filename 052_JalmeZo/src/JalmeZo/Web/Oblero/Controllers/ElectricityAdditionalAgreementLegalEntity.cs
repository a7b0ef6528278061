/*
 * Maps ElectricityAdditionalAgreementLegalEntity onto XML through XmlSerializer attributes, with a
 * Document root, one child element per string property and a files element wrapping
 * NewDocumentFile items. The address fields use legal_ prefixed element names, where the
 * individual variant uses applicant_ ones, so XML of one shape does not fill the address of the
 * other.
 */
using System.Xml.Serialization;
using System.Web;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class ElectricityAdditionalAgreementLegalEntity
    {
        /// <summary>
        /// Element head_text fills HeadAdditionalAgreement; a missing element leaves the property
        /// null after deserialization.
        /// </summary>
        [XmlElement("head_text")]
        public string HeadAdditionalAgreement { get; set; }

        [XmlElement("applicant_org_name")]
        public string ApplicantOrgNameAdditionalAgreement { get; set; }

        [XmlElement("operates_on_base_name")]
        public string OperatesOnBase { get; set; }

        [XmlElement("applicant_edrpou")]
        public string ApplicantEdrpou { get; set; }

        [XmlElement("iban")]
        public string Iban { get; set; }

        [XmlElement("applicant_phone")]
        public string ApplicantPhone { get; set; }

        [XmlElement("applicant_email")]
        public string ApplicantEmail { get; set; }

        [XmlElement("applicant_edms")]
        public string ApplicantEdms { get; set; }

        [XmlElement("legal_region")]
        public string LegalRegion { get; set; }

        [XmlElement("legal_district")]
        public string LegalDistrict { get; set; }

        [XmlElement("legal_locality")]
        public string LegalLocality { get; set; }

        [XmlElement("legal_address")]
        public string LegalAddress { get; set; }

        [XmlElement("legal_postal_code")]
        public string LegalPostalCode { get; set; }
        
        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }
}
