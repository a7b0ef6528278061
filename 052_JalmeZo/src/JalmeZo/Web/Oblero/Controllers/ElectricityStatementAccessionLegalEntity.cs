/*
 * Gives the XML shape of ElectricityStatementAccessionLegalEntity for XmlSerializer: a Document
 * root with one element per string property, an accounting_points element holding AccountingPoint
 * items, and a files element of NewDocumentFile items. Where the individual statement carries a
 * single object address and EIC code at top level, this type lists them per accounting point, so
 * one document can cover several points.
 */
using System.Xml.Serialization;
using System.Web;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class ElectricityStatementAccessionLegalEntity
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

        [XmlElement("applicant_passport_series")]
        public string ApplicantPassportSeries { get; set; }

        [XmlElement("applicant_passport_number")]
        public string ApplicantPassportNumber { get; set; }

        [XmlElement("applicant_phone")]
        public string ApplicantPhone { get; set; }

        [XmlElement("applicant_email")]
        public string ApplicantEmail { get; set; }

        [XmlElement("service_type")]
        public string ServiceType { get; set; }

        [XmlElement("registry_entry_number")]
        public string RegistryEntryNumber { get; set; }

        [XmlElement("reg_num_object")]
        public string RegNumObject { get; set; }

        [XmlElement("contract_number")]
        public string ContractNumber { get; set; }

        /// <summary>
        /// Raw text; no date parsing happens during deserialization.
        /// </summary>
        [XmlElement("start_date")]
        public string StartDate { get; set; }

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

        [XmlElement("applicant_passport_is_2016")]
        public string ApplicantPassportIs2016 { get; set; }

        [XmlElement("applicant_id_number")]
        public string ApplicantIdNumber { get; set; }

        [XmlElement("commercial_offer")]
        public string CommercialOffer { get; set; }

        /// <summary>
        /// edrpou and iban are read without the applicant_ prefix, while the legal-entity
        /// additional agreement uses applicant_edrpou; matching goes by these XML names, not by the
        /// property names.
        /// </summary>
        [XmlElement("edrpou")]
        public string EDRPOU { get; set; }

        [XmlElement("iban")]
        public string IBAN { get; set; }

        /// <summary>
        /// A null array omits the accounting_points element; an empty array writes the wrapper with
        /// no items; on reading, a missing wrapper leaves the property null.
        /// </summary>
        [XmlArray("accounting_points")]
        [XmlArrayItem(typeof(AccountingPoint), ElementName = "accounting_point")]
        public AccountingPoint[] AccountingPoints { get; set; }

        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }

    /// <summary>
    /// One accounting point with its own object address, DsoTsoName and EICCode; Group and
    /// VoltageClass stay raw strings with no range or value check.
    /// </summary>
    [System.Serializable]
    public class AccountingPoint
    {
        [XmlElement("dso_tso_name")]
        public string DsoTsoName { get; set; }

        [XmlElement("object_name")]
        public string ObjectName { get; set; }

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

        [XmlElement("group")]
        public string Group { get; set; }

        [XmlElement("voltage_class")]
        public string VoltageClass { get; set; }
    }
}
