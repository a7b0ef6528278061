/*
 * Gives the XML shape of ICCCitizenRequestLegalEntity for XmlSerializer: a Document root holding
 * one element per string property, including the legal_ address group and the responsible-person
 * names, plus a files element of NewDocumentFile items. Its contract_number element takes the
 * place that personal_account_number has in the individual request.
 */
using System.Xml.Serialization;
using System.Web;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class ICCCitizenRequestLegalEntity
    {
        [XmlElement("applicant_first_name")]
        public string ApplicantFirstName { get; set; }

        [XmlElement("applicant_last_name")]
        public string ApplicantLastName { get; set; }

        [XmlElement("applicant_middle_name")]
        public string ApplicantMiddleName { get; set; }

        [XmlElement("applicant_organization_name")]
        public string ApplicantOrganizationName { get; set; }

        [XmlElement("applicant_phone")]
        public string ApplicantPhone { get; set; }

        [XmlElement("applicant_email")]
        public string ApplicantEmail { get; set; }

        [XmlElement("contract_number")]
        public string ContractNumber { get; set; }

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

        /// <summary>
        /// Only first, last and middle names are kept for the responsible person; unlike the gas
        /// legal-entity statement there is no responsible_person_phone element, and XmlSerializer
        /// skips such an element by default.
        /// </summary>
        [XmlElement("responsible_person_first_name")]
        public string ResponsiblePersonFirstName { get; set; }

        [XmlElement("responsible_person_last_name")]
        public string ResponsiblePersonLastName { get; set; }

        [XmlElement("responsible_person_middle_name")]
        public string ResponsiblePersonMiddleName { get; set; }

        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }
}
