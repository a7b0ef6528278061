/*
 * Describes the XML form of ElectricityStatementAccessionIndividual plus three helper types. The
 * Document root holds one element per string property, a benefits element of BenefitInfo items and
 * a files element of NewDocumentFile items, and each file can nest a signatures element of
 * FileSignature items. NewDocumentFile, defined here, is referenced by the files list of all ten
 * document classes in this namespace's files. XmlSerializer walks this tree by the attribute
 * names, so those element names are the contract with whoever writes or reads the XML.
 */
using System.Xml.Serialization;
using System.Web;

namespace JalmeZo.Web.Oblero.Controllers
{
    [XmlRoot("Document")]
    public class ElectricityStatementAccessionIndividual
    {
        [XmlElement("applicant_first_name")]
        public string ApplicantFirstName { get; set; }

        [XmlElement("applicant_last_name")]
        public string ApplicantLastName { get; set; }

        [XmlElement("applicant_middle_name")]
        public string ApplicantMiddleName { get; set; }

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

        [XmlElement("ocp_name")]
        public string OcpName { get; set; }

        [XmlElement("eic_code")]
        public string EICCode { get; set; }

        /// <summary>
        /// Kept as a string, so the date arrives exactly as written and no date parsing or format
        /// check is done on deserialization.
        /// </summary>
        [XmlElement("start_date")]
        public string StartDate { get; set; }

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

        [XmlElement("registry_entry_number")]
        public string RegistryEntryNumber { get; set; }

        [XmlElement("reg_num_object")]
        public string RegNumObject { get; set; }

        [XmlElement("contract_number")]
        public string ContractNumber { get; set; }
        [XmlElement("availability_of_privileges")]
        public string AvailabilityOfPrivileges { get; set; }

        /// <summary>
        /// Text rather than bool: the element content, whether true, 1 or yes, is stored as it
        /// stands without conversion.
        /// </summary>
        [XmlElement("applicant_passport_is_2016")]
        public string ApplicantPassportIs2016 { get; set; }

        [XmlElement("applicant_id_number")]
        public string ApplicantIdNumber { get; set; }

        [XmlElement("commercial_offer")]
        public string CommercialOffer { get; set; }

        /// <summary>
        /// Written as a benefits element wrapping one benefit element per item; a null array omits
        /// the wrapper, an empty array writes it with no items, and on reading a missing wrapper
        /// leaves the property null.
        /// </summary>
        [XmlArray("benefits")]
        [XmlArrayItem(typeof(BenefitInfo), ElementName = "benefit")]
        public BenefitInfo[] Benefits { get; set; }
        
        [XmlArray("files")]
        [XmlArrayItem(typeof(NewDocumentFile), ElementName = "file")]
        public NewDocumentFile[] Files { get; set; }
    }

    /// <summary>
    /// One entry of the benefits list; PrivilegeAmount is a string, so an amount is never parsed as
    /// a number and a malformed one does not fail deserialization.
    /// </summary>
    [System.Serializable]
    public class BenefitInfo
    {
        [XmlElement("benefit_recipient_full_name")]
        public string BenefitRecipientFullName { get; set; }

        [XmlElement("privilege_amount")]
        public string PrivilegeAmount { get; set; }

        [XmlElement("privilege_document")]
        public string PrivilegeDocument { get; set; }
    }

    /// <summary>
    /// One attached file; FileBody holds the content as text, so binary content must already be in
    /// a text encoding before it is serialized.
    /// </summary>
    [System.Serializable()]
    public class NewDocumentFile
    {
        [XmlElement("name")]
        public string FileName { get; set; }

        [XmlElement("file_id")]
        public string FileID { get; set; }

        [XmlElement("file_body")]
        public string FileBody { get; set; }

        /// <summary>
        /// A file may carry several signatures, written as a signatures element wrapping one
        /// signature element per item.
        /// </summary>
        [XmlArray("signatures")]
        [XmlArrayItem(typeof(FileSignature), ElementName = "signature")]
        public FileSignature[] Signatures { get; set; }
    }

    /// <summary>
    /// Pairs an author string with a signature body; both are plain text, and nothing in this type
    /// checks the body against the file it sits under.
    /// </summary>
    [System.Serializable()]
    public class FileSignature
    {
        [XmlElement("author")]
        public string SignatureAuthor { get; set; }

        [XmlElement("sign_body")]
        public string SignatureBody { get; set; }
    }
}
