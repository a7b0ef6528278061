/*
 * Describes the schema for a legal entity's electricity accession statement as a category name and
 * OID plus one nested class per attribute, each with a text Name and a numeric Tag. The attribute
 * set repeats the applicant and object fields of the individual electricity class with the same
 * tags. It adds organization, legal-address, service type, DsoTsoName, group, voltage class,
 * EDRPOU, IBAN and accounting-point fields whose tags appear in no other class here. Each nested
 * class builds its Tag on first access, independently of the others.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    public class ElectricityStatementAccessionLegalEntity
    {
        /// <summary>
        /// Every member is static, so an instance of this class carries nothing.
        /// </summary>
        public ElectricityStatementAccessionLegalEntity()
        {
        }

        public static class Category
        {
            /// <summary>
            /// Shares the Electricity segment of its path with the individual class and ends in
            /// legal entity instead.
            /// </summary>
            public const string Name = "JalmeZo.Oblero.Electricity.Statement accession legal entity";
   
            /// <summary>
            /// This OID differs from the individual electricity category's, which keeps the two
            /// statement kinds apart although most of their tags coincide.
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004B725E45C12AB4E5080327AC39149B842");
        }

        #region Attributes

        /// <summary>
        /// Each attribute is a nested static class. Name is a const and is copied into callers when
        /// they compile, so renaming a key requires rebuilding every assembly that uses it.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// The three name fields keep the same tags as in the individual electricity and gas
            /// classes.
            /// </summary>
            public static class ApplicantLastName
            {
                #region Members

                public const string Name = "applicant_last_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61010f00);

                #endregion Members
            }
            public static class ApplicantFirstName
            {
                #region Members

                public const string Name = "applicant_first_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61020f00);

                #endregion Members
            }
            public static class ApplicantMiddleName
            {
                #region Members

                public const string Name = "applicant_middle_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61030f00);

                #endregion Members
            }
            /// <summary>
            /// Declared only in this class; it sits among the applicant fields but has its own tag.
            /// </summary>
            public static class ApplicantOrganizationName
            {
                #region Members

                public const string Name = "applicant_organization_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611c001e);

                #endregion Members
            }
            /// <summary>
            /// Shares its tag with both individual statement classes.
            /// </summary>
            public static class ApplicantIdentificationCode
            {
                #region Members

                public const string Name = "applicant_identification_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6104001e);

                #endregion Members
            }
            public static class ApplicantPhone
            {
                #region Members

                public const string Name = "applicant_phone";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6107001e);

                #endregion Members
            }
            public static class ApplicantEmail
            {
                #region Members

                public const string Name = "applicant_email";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6108001e);

                #endregion Members
            }
            /// <summary>
            /// Passport series and number come after phone and email here, unlike in the individual
            /// class, but each keeps the tag it has there.
            /// </summary>
            public static class ApplicantPassportSeries
            {
                #region Members

                public const string Name = "applicant_passport_series";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6105001e);

                #endregion Members
            }
            public static class ApplicantPassportNumber
            {
                #region Members

                public const string Name = "applicant_passport_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6106001e);

                #endregion Members
            }
            /// <summary>
            /// LegalRegion through LegalPostalCode form this class's own address block, separate
            /// from the individual class's applicant address tags and from the Object* tags below.
            /// </summary>
            public static class LegalRegion
            {
                #region Members

                public const string Name = "legal_region";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611d0f00);

                #endregion Members
            }
            public static class LegalDistrict
            {
                #region Members

                public const string Name = "legal_district";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611e0f00);

                #endregion Members
            }
            public static class LegalLocality
            {
                #region Members

                public const string Name = "legal_locality";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611f0f00);

                #endregion Members
            }
            public static class LegalAddress
            {
                #region Members

                public const string Name = "legal_address";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6120001e);

                #endregion Members
            }
            public static class LegalPostalCode
            {
                #region Members

                public const string Name = "legal_postal_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6121001e);

                #endregion Members
            }
            /// <summary>
            /// Dictionaries declares a class of the same name that holds a dictionary OID and two
            /// record OIDs; in C# the two are unrelated types, and this one holds only Name and
            /// Tag.
            /// </summary>
            public static class ServiceType
            {
                #region Members

                public const string Name = "service_type";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61220f00);

                #endregion Members
            }
            /// <summary>
            /// The same tag is used in all three statement classes.
            /// </summary>
            public static class ContractNumber
            {
                #region Members

                public const string Name = "contract_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610e001e);

                #endregion Members
            }
            /// <summary>
            /// StartDate is shared with the individual electricity class only.
            /// </summary>
            public static class StartDate
            {
                #region Members

                public const string Name = "start_date";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610f0040);

                #endregion Members
            }
            /// <summary>
            /// No other class in these schema files uses this tag.
            /// </summary>
            public static class DsoTsoName
            {
                #region Members

                public const string Name = "dso_tso_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6123001e);

                #endregion Members
            }
            /// <summary>
            /// The Object* fields match the individual electricity and gas classes tag for tag.
            /// </summary>
            public static class ObjectName
            {
                #region Members

                public const string Name = "object_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6111001e);

                #endregion Members
            }
            public static class ObjectRegion
            {
                #region Members

                public const string Name = "object_region";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61120f00);

                #endregion Members
            }
            public static class ObjectDistrict
            {
                #region Members

                public const string Name = "object_district";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61130f00);

                #endregion Members
            }
            public static class ObjectLocality
            {
                #region Members

                public const string Name = "object_locality";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61140f00);

                #endregion Members
            }
            public static class ObjectAddress
            {
                #region Members

                public const string Name = "object_address";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6115001e);

                #endregion Members
            }
            public static class ObjectPostalCode
            {
                #region Members

                public const string Name = "object_postal_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6116001e);

                #endregion Members
            }
            /// <summary>
            /// The EIC code keeps one tag across all three statement classes.
            /// </summary>
            public static class EicCode
            {
                #region Members

                public const string Name = "eic_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6117001e);

                #endregion Members
            }
            /// <summary>
            /// Has the same name as Dictionaries.Group, which holds the AOID and BOID record
            /// constants; this class itself holds only the attribute key and tag.
            /// </summary>
            public static class Group
            {
                #region Members

                public const string Name = "group";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61240f00);

                #endregion Members
            }
            /// <summary>
            /// Likewise shares its name with Dictionaries.VoltageClass but is a separate type with
            /// its own tag.
            /// </summary>
            public static class VoltageClass
            {
                #region Members

                public const string Name = "voltage_class";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61250f00);

                #endregion Members
            }
            /// <summary>
            /// RegistryEntryNumber and RegNumObject reuse the individual electricity class's tags.
            /// </summary>
            public static class RegistryEntryNumber
            {
                #region Members

                public const string Name = "registry_entry_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6118001e);

                #endregion Members
            }
            public static class RegNumObject
            {
                #region Members

                public const string Name = "reg_num_object";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6119001e);

                #endregion Members
            }
            /// <summary>
            /// The passport flag and ApplicantIdNumber below also match the individual electricity
            /// class.
            /// </summary>
            public static class ApplicantPassportIs2016
            {
                #region Members

                public const string Name = "applicant_passport_is_2016";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6127000b);

                #endregion Members
            }
            public static class ApplicantIdNumber
            {
                #region Members

                public const string Name = "applicant_id_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x613f001e);

                #endregion Members
            }
            /// <summary>
            /// CommercialOffer carries the same tag in all three statement classes.
            /// </summary>
            public static class CommercialOffer
            {
                #region Members

                public const string Name = "commercial_offer";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61400f00);

                #endregion Members
            }
            /// <summary>
            /// This tag is found only in this class, as is the IBAN tag below.
            /// </summary>
            public static class EDRPOU
            {
                #region Members

                public const string Name = "edrpou";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6141001e);

                #endregion Members
            }
            public static class IBAN
            {
                #region Members

                public const string Name = "iban";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6142001e);

                #endregion Members
            }
            public static class AccountingPoints
            {
                #region Members

                public const string Name = "accounting_points";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x614a1f00);

                #endregion Members
            }
        }
        #endregion Attributes
    }

}
