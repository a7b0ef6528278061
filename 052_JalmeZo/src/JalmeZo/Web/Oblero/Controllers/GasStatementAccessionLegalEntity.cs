/*
 * Maps GasStatementAccessionLegalEntity to XML for XmlSerializer with a Document root, one element
 * per string property and a files element of NewDocumentFile items. Compared with the individual
 * gas statement it adds organization, applicant_ipn, passport, bank, supplier and
 * responsible-person elements and twelve numbered gv_ elements, and it has no object_name,
 * operator_name, personal_account, contract_number or calculation fields.
 */
using System.Xml.Serialization;
using System.Web;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class GasStatementAccessionLegalEntity
    {
        [XmlElement("applicant_first_name")]
        public string ApplicantFirstName { get; set; }

        [XmlElement("applicant_last_name")]
        public string ApplicantLastName { get; set; }

        [XmlElement("applicant_middle_name")]
        public string ApplicantMiddleName { get; set; }

        [XmlElement("applicant_organization_name")]
        public string ApplicantOrganizationName { get; set; }

        [XmlElement("applicant_identification_code")]
        public string ApplicantIdentificationCode { get; set; }

        /// <summary>
        /// applicant_ipn and applicant_identification_code are separate elements, so both may be
        /// present and neither is derived from the other.
        /// </summary>
        [XmlElement("applicant_ipn")]
        public string ApplicantIPN { get; set; }

        [XmlElement("applicant_passport_series")]
        public string ApplicantPassportSeries { get; set; }

        [XmlElement("applicant_passport_number")]
        public string ApplicantPassportNumber { get; set; }

        [XmlElement("applicant_phone")]
        public string ApplicantPhone { get; set; }

        [XmlElement("applicant_email")]
        public string ApplicantEmail { get; set; }

        [XmlElement("object_region")]
        public string ObjectRegion { get; set; }

        [XmlElement("object_district")]
        public string ObjectDistrict { get; set; }

        [XmlElement("object_locality")]
        public string ObjectLocality { get; set; }

        [XmlElement("object_address")]
        public string ObjectAddress { get; set; }

        [XmlElement("object_postal_code")]
        public string ObjectPostalCode { get; set; }

        [XmlElement("eic_code")]
        public string EICCode { get; set; }

        /// <summary>
        /// Reads element bank_account, not the iban element used by the electricity classes, so the
        /// same value sent as iban would not land here.
        /// </summary>
        [XmlElement("bank_account")]
        public string BankAccount { get; set; }
        [XmlElement("gas_supplier")]
        public string GasSupplier { get; set; }

        [XmlElement("responsible_person_first_name")]
        public string ResponsiblePersonFirstName { get; set; }

        [XmlElement("responsible_person_last_name")]
        public string ResponsiblePersonLastName { get; set; }

        [XmlElement("responsible_person_middle_name")]
        public string ResponsiblePersonMiddleName { get; set; }

        [XmlElement("responsible_person_phone")]
        public string ResponsiblePersonPhone { get; set; }

        /// <summary>
        /// gv_1 to gv_12 are twelve independent string elements rather than an array, so each keeps
        /// its own element name and a missing one leaves only that property null; a thirteenth
        /// value would need a new property and attribute.
        /// </summary>
        [XmlElement("gv_1")]
        public string GV1 { get; set; }

        [XmlElement("gv_2")]
        public string GV2 { get; set; }

        [XmlElement("gv_3")]
        public string GV3 { get; set; }

        [XmlElement("gv_4")]
        public string GV4 { get; set; }

        [XmlElement("gv_5")]
        public string GV5 { get; set; }

        [XmlElement("gv_6")]
        public string GV6 { get; set; }

        [XmlElement("gv_7")]
        public string GV7 { get; set; }

        [XmlElement("gv_8")]
        public string GV8 { get; set; }

        [XmlElement("gv_9")]
        public string GV9 { get; set; }

        [XmlElement("gv_10")]
        public string GV10 { get; set; }

        [XmlElement("gv_11")]
        public string GV11 { get; set; }

        [XmlElement("gv_12")]
        public string GV12 { get; set; }

        /// <summary>
        /// Text rather than bool, kept exactly as sent.
        /// </summary>
        [XmlElement("applicant_passport_is_2016")]
        public string ApplicantPassportIs2016 { get; set; }

        [XmlElement("applicant_id_number")]
        public string ApplicantIdNumber { get; set; }

        [XmlElement("commercial_offer")]
        public string CommercialOffer { get; set; }

        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }
}
