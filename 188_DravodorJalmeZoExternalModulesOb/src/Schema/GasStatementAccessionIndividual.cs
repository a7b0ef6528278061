/*
 * Describes the schema for an individual's gas accession statement: a category name and OID plus
 * one nested class per attribute, each holding a text Name and a numeric Tag. The applicant name,
 * contact, contract, EIC, object address and commercial-offer fields reuse the tags of the
 * electricity classes. The operator, personal account, calculation, heating-period and the two
 * According* fields carry tags that no other class here uses.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    public class GasStatementAccessionIndividual
    {
        /// <summary>
        /// Has no instance members; everything is read through the static nested classes.
        /// </summary>
        public GasStatementAccessionIndividual()
        {
        }


        public static class Category
        {
            /// <summary>
            /// The path puts Gas where the electricity categories put Electricity.
            /// </summary>
            public const string Name = "JalmeZo.Oblero.Gas.Statement accession individual";
   
            /// <summary>
            /// This ID differs from both electricity categories.
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004BA4C8155E5D24265ACE38636DFB31480");
        }

        #region Attributes

        /// <summary>
        /// Unlike the individual electricity class, this class declares no passport,
        /// applicant-address, start-date, registry or privileges fields.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// The name tags equal those in both electricity classes.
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
            /// ContractNumber keeps the tag used by both electricity classes.
            /// </summary>
            public static class ContractNumber
            {
                #region Members

                public const string Name = "contract_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610e001e);

                #endregion Members
            }
            /// <summary>
            /// This tag is used only here, not by OcpName or DsoTsoName.
            /// </summary>
            public static class OperatorName
            {
                #region Members

                public const string Name = "operator_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6126001e);

                #endregion Members
            }
            /// <summary>
            /// The EIC code tag matches both electricity classes.
            /// </summary>
            public static class EicCode
            {
                #region Members

                public const string Name = "eic_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6117001e);

                #endregion Members
            }
            /// <summary>
            /// The Object* block reuses the electricity tags unchanged.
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
            /// PersonalAccount and CalculationType have tags found only in this class.
            /// </summary>
            public static class PersonalAccount
            {
                #region Members

                public const string Name = "personal_account";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6128001e);

                #endregion Members
            }
            public static class CalculationType
            {
                #region Members

                public const string Name = "calculation_type";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61290f00);

                #endregion Members
            }
            /// <summary>
            /// The heating and interheating values have separate tags, distinct from every other
            /// attribute here.
            /// </summary>
            public static class ValueInHeatingPeriod
            {
                #region Members

                public const string Name = "value_in_heating_period";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x612a001e);

                #endregion Members
            }
            public static class ValueInInterheatingPeriod
            {
                #region Members

                public const string Name = "value_in_interheating_period";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x612b001e);

                #endregion Members
            }
            /// <summary>
            /// The name string is according_settlement_book, without the "to" that its sibling's
            /// name has, so lookups by text must match it exactly.
            /// </summary>
            public static class AccordingSettlementBook
            {
                #region Members

                public const string Name = "according_settlement_book";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x612c000b);

                #endregion Members
            }
            public static class AccordingToPaymentDocuments
            {
                #region Members

                public const string Name = "according_to_payment_documents";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x612d000b);

                #endregion Members
            }
            /// <summary>
            /// CommercialOffer uses the same tag as in both electricity classes.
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
