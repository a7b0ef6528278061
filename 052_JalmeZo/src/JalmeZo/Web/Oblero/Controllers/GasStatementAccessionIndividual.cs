/*
 * Defines the XML form of GasStatementAccessionIndividual for XmlSerializer: a Document root with
 * one element per string property and a files element of NewDocumentFile items. Every value,
 * including the heating-period figures and the contract and account numbers, is kept as raw
 * element text, so a malformed number never makes deserialization fail; a missing element just
 * leaves its property null.
 */
using System.Xml.Serialization;
using System.Web;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class GasStatementAccessionIndividual
    {
        [XmlElement("applicant_first_name")]
        public string ApplicantFirstName { get; set; }

        [XmlElement("applicant_last_name")]
        public string ApplicantLastName { get; set; }

        [XmlElement("applicant_middle_name")]
        public string ApplicantMiddleName { get; set; }

        [XmlElement("applicant_identification_code")]
        public string ApplicantIdentificationCode { get; set; }

        [XmlElement("applicant_phone")]
        public string ApplicantPhone { get; set; }

        [XmlElement("applicant_email")]
        public string ApplicantEmail { get; set; }

        [XmlElement("object_name")]
        public string ObjectName { get; set; }

        [XmlElement("operator_name")]
        public string OperatorName { get; set; }

        [XmlElement("eic_code")]
        public string EICCode { get; set; }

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

        [XmlElement("personal_account")]
        public string PersonalAccount { get; set; }

        [XmlElement("contract_number")]
        public string ContractNumber { get; set; }

        /// <summary>
        /// CalculationType is free text; nothing in this type ties it to which of the value_in_ or
        /// according_ fields must be filled.
        /// </summary>
        [XmlElement("calculation_type")]
        public string CalculationType { get; set; }

        /// <summary>
        /// Both period values are strings, so a figure written as 1,5 with a comma is kept as
        /// written rather than parsed.
        /// </summary>
        [XmlElement("value_in_heating_period")]
        public string ValueInHeatingPeriod { get; set; }

        [XmlElement("value_in_interheating_period")]
        public string ValueInInterheatingPeriod { get; set; }

        [XmlElement("according_settlement_book")]
        public string AccordingSettlementBook { get; set; }

        [XmlElement("according_to_payment_documents")]
        public string AccordingToPaymentDocuments { get; set; }

        [XmlElement("commercial_offer")]
        public string CommercialOffer { get; set; }

        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }
}
