/*
 * Maps ICCCitizenRequestIndividual onto XML for XmlSerializer: a Document root, one element per
 * string property and a files element of NewDocumentFile items. The applicant's address uses
 * applicant_ prefixed elements, where the legal-entity request uses legal_ ones.
 */
using System.Xml.Serialization;
using System.Web;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class ICCCitizenRequestIndividual
    {
        [XmlElement("applicant_first_name")]
        public string ApplicantFirstName { get; set; }

        [XmlElement("applicant_last_name")]
        public string ApplicantLastName { get; set; }

        [XmlElement("applicant_middle_name")]
        public string ApplicantMiddleName { get; set; }

        [XmlElement("applicant_phone")]
        public string ApplicantPhone { get; set; }

        [XmlElement("applicant_email")]
        public string ApplicantEmail { get; set; }

        /// <summary>
        /// personal_account_number is a different element name from the personal_account read by
        /// the gas individual statement, so the two do not fill each other.
        /// </summary>
        [XmlElement("personal_account_number")]
        public string PersonalAccountNumber { get; set; }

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
