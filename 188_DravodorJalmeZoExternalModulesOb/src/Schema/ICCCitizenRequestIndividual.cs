/*
 * Declares the citizen request category for individuals: its dotted name and OID, and a Name and
 * Tag pair for each attribute. The applicant name, phone and email tags repeat those in
 * GasStatementAccessionLegalEntity and ICCCitizenRequestLegalEntity, while the applicant address
 * tags belong to this category alone. Callers only read these values, and the static Tag and ID
 * fields are built on first use of each nested class.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Запит ЦОС / фізична особа 
    /// </summary>
    public class ICCCitizenRequestIndividual
    {
        public static class Category
        {
            /// <summary>
            /// This Name differs from ICCCitizenRequestLegalEntity's only in its ending, so
            /// matching on a common prefix would select both categories.
            /// </summary>
            public const string Name = @"JalmeZo.Oblero.ICC.Citizen request individual";

            public static DS.OID ID = OID.FromString("00000004C2B59D3E5C794F6A8BCF7B131D302EB7");
        }

        /// <summary>
        /// Unlike GasStatementAccessionLegalEntity, this set has no organization, responsible
        /// person or identification code attributes.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Прізвище
            /// </summary>
            public static class ApplicantLastName
            {
                /// <summary>
                /// Same Name and Tag as in the other request categories, so a surname set under
                /// this tag reads the same in each.
                /// </summary>
                public const string Name = @"applicant_last_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61010F00);
            }

            /// <summary>
            /// Ім'я
            /// </summary>
            public static class ApplicantFirstName
            {
                public const string Name = @"applicant_first_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61020F00);
            }

            /// <summary>
            /// По-батькові
            /// </summary>
            public static class ApplicantMiddleName
            {
                public const string Name = @"applicant_middle_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61030F00);
            }

            /// <summary>
            /// Телефон
            /// </summary>
            public static class ApplicantPhone
            {
                /// <summary>
                /// Phone and email share tags 0x6107001E and 0x6108001E with the other request
                /// categories.
                /// </summary>
                public const string Name = @"applicant_phone";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6107001E);
            }

            /// <summary>
            /// Email
            /// </summary>
            public static class ApplicantEmail
            {
                public const string Name = @"applicant_email";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6108001E);
            }

            /// <summary>
            /// Регіон мешканця
            /// </summary>
            public static class ApplicantRegion
            {
                /// <summary>
                /// The five applicant address attributes use tags whose leading digits run
                /// consecutively from 6109 to 610D, none shared with the legal_ or object_ address
                /// fields.
                /// </summary>
                public const string Name = @"applicant_region";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61090F00);
            }

            /// <summary>
            /// Район мешканця
            /// </summary>
            public static class ApplicantDistrict
            {
                public const string Name = @"applicant_district";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610A0F00);
            }

            /// <summary>
            /// Населенний пункт мешканця
            /// </summary>
            public static class ApplicantLocality
            {
                public const string Name = @"applicant_locality";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610B0F00);
            }

            /// <summary>
            /// Адреса мешканця
            /// </summary>
            public static class ApplicantAddress
            {
                public const string Name = @"applicant_address";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610C001E);
            }

            /// <summary>
            /// Поштовий індекс мешканця
            /// </summary>
            public static class ApplicantPostalCode
            {
                public const string Name = @"applicant_postal_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610D001E);
            }

            /// <summary>
            /// Особовий рахунок
            /// </summary>
            public static class PersonalAccountNumber
            {
                /// <summary>
                /// PersonalAccountNumber, tag 0x6138001E, appears in no other request category,
                /// while ICCCitizenRequestLegalEntity carries a ContractNumber attribute.
                /// </summary>
                public const string Name = @"personal_account_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6138001E);
            }
        }
    }
}
