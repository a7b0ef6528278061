/*
 * Describes the schema for an individual's electricity accession statement: a category name and
 * OID, then one nested class per attribute that pairs the attribute's text name with its numeric
 * property tag. Name is a const, so assemblies that read it keep the value compiled into them and
 * see a change only after a rebuild. Tag and ID are static fields built on first use of their own
 * nested class. Many tags equal those of same-named attributes in the legal-entity electricity and
 * gas individual classes, so those pairs stay in step only if they are edited together.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    public class ElectricityStatementAccessionIndividual
    {
        /// <summary>
        /// No instance fields exist, so an instance gives access to nothing; all data is reached
        /// through the static nested classes.
        /// </summary>
        public ElectricityStatementAccessionIndividual()
        {
        }



        public static class Category
        {
            /// <summary>
            /// The legal-entity electricity category uses the same dotted path and differs only in
            /// its last segment.
            /// </summary>
            public const string Name = "JalmeZo.Oblero.Electricity.Statement accession individual";
   
            /// <summary>
            /// This OID differs from the legal-entity and gas categories, so the three statement
            /// kinds keep distinct IDs even where their attributes share tags.
            /// </summary>
            public static DS.OID ID = OID.FromString("000000047F1CB35391AD49DABF716B03825AD977");
        }

        #region Attributes

        /// <summary>
        /// Each nested class exposes Name, the attribute's text key, and Tag, built from a 32-bit
        /// value by PropertyTag.FromUInt32; no two attributes in this class share a tag value.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// The three name fields carry the same tags as in the legal-entity and gas individual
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
            /// This tag also appears under the same name in both other statement classes.
            /// </summary>
            public static class ApplicantIdentificationCode
            {
                #region Members

                public const string Name = "applicant_identification_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6104001e);

                #endregion Members
            }
            /// <summary>
            /// Passport series and number share their tags with the legal-entity class; the gas
            /// class declares no passport fields at all.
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
            /// The applicant address fields, from region through postal code, appear only in this
            /// class; the legal-entity class uses its own Legal* tags for its address.
            /// </summary>
            public static class ApplicantRegion
            {
                #region Members

                public const string Name = "applicant_region";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61090f00);

                #endregion Members
            }
            public static class ApplicantDistrict
            {
                #region Members

                public const string Name = "applicant_district";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610a0f00);

                #endregion Members
            }
            public static class ApplicantLocality
            {
                #region Members

                public const string Name = "applicant_locality";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610b0f00);

                #endregion Members
            }
            public static class ApplicantAddress
            {
                #region Members

                public const string Name = "applicant_address";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610c001e);

                #endregion Members
            }
            public static class ApplicantPostalCode
            {
                #region Members

                public const string Name = "applicant_postal_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610d001e);

                #endregion Members
            }
            /// <summary>
            /// ContractNumber has this name and tag in all three statement classes.
            /// </summary>
            public static class ContractNumber
            {
                #region Members

                public const string Name = "contract_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610e001e);

                #endregion Members
            }
            /// <summary>
            /// StartDate is shared with the legal-entity class; the gas class declares no start
            /// date.
            /// </summary>
            public static class StartDate
            {
                #region Members

                public const string Name = "start_date";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610f0040);

                #endregion Members
            }
            /// <summary>
            /// This tag is used only here; the legal-entity class has DsoTsoName and the gas class
            /// OperatorName, each with a tag of its own.
            /// </summary>
            public static class OcpName
            {
                #region Members

                public const string Name = "ocp_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6110001e);

                #endregion Members
            }
            /// <summary>
            /// ObjectName through ObjectPostalCode carry the same tags in all three statement
            /// classes.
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
            /// The EIC code tag is identical in all three statement classes.
            /// </summary>
            public static class EicCode
            {
                #region Members

                public const string Name = "eic_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6117001e);

                #endregion Members
            }
            /// <summary>
            /// RegistryEntryNumber and RegNumObject are shared with the legal-entity class and
            /// absent from the gas class.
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
            /// Privileges and AvailabilityPrivileges exist only in this class; neither tag appears
            /// anywhere else.
            /// </summary>
            public static class Privileges
            {
                #region Members

                public const string Name = "privileges";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611a1f00);

                #endregion Members
            }
            public static class AvailabilityPrivileges
            {
                #region Members

                /// <summary>
                /// The name string reads availability_of_privileges, with an "of" that the class
                /// name lacks, so lookups by text must use this string rather than the class name.
                /// </summary>
                public const string Name = "availability_of_privileges";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611b000b);

                #endregion Members
            }
            /// <summary>
            /// The passport flag and ApplicantIdNumber below are shared with the legal-entity class
            /// only.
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
            /// The same tag appears in all three statement classes. Dictionaries.CommercialOffer
            /// shares the name but is a separate type that holds only a dictionary OID.
            /// </summary>
            public static class CommercialOffer
            {
                #region Members

                public const string Name = "commercial_offer";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61400f00);

                #endregion Members
            }
        }
        #endregion Attributes
    }
}
