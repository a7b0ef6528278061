/*
 * Declares the citizen request category for legal entities as constants: a dotted name and OID for
 * the category, and a snake_case Name with a PropertyTag for each attribute. It combines the
 * applicant fields shared with ICCCitizenRequestIndividual, the organization name and responsible
 * person fields shared with GasStatementAccessionLegalEntity, and its own legal_ address and
 * contract number tags. Nothing runs beyond the static initializers that build the OID and tags on
 * first access.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Запит ЦОС / юридична особа 
    /// </summary>
    public class ICCCitizenRequestLegalEntity
    {
        public static class Category
        {
            public const string Name = @"JalmeZo.Oblero.ICC.Citizen request legal entity";

            /// <summary>
            /// This ID literal differs from the individual request's, so the two request kinds are
            /// told apart by OID as well as by Name.
            /// </summary>
            public static DS.OID ID = OID.FromString("000000040EFEFE55906B4E068E671084FAD48BC4");
        }

        /// <summary>
        /// Attribute classes keep the same Name strings as their counterparts in the other
        /// categories, for example applicant_phone, so a lookup by name yields the same tag in
        /// each.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Прізвище
            /// </summary>
            public static class ApplicantLastName
            {
                /// <summary>
                /// Name and Tag match the individual request and the gas application, so the
                /// applicant's surname sits under one tag in all three.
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
            /// Найменування юридичної особи
            /// </summary>
            public static class ApplicantOrganizationName
            {
                public const string Name = @"applicant_organization_name";

                /// <summary>
                /// Tag 0x611C001E equals
                /// GasStatementAccessionLegalEntity.ApplicantOrganizationName's, so both store the
                /// organization name under one property.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611C001E);
            }

            /// <summary>
            /// Контактний телефон
            /// </summary>
            public static class ApplicantPhone
            {
                public const string Name = @"applicant_phone";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6107001E);
            }

            /// <summary>
            /// Контактний email
            /// </summary>
            public static class ApplicantEmail
            {
                public const string Name = @"applicant_email";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6108001E);
            }

            /// <summary>
            /// Регіон юридичної особи
            /// </summary>
            public static class LegalRegion
            {
                /// <summary>
                /// The legal_ address fields run through tag values 0x611D0F00 to 0x6121001E, apart
                /// from both the applicant_ address tags of the individual request and the object_
                /// tags of the gas application.
                /// </summary>
                public const string Name = @"legal_region";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611D0F00);
            }

            /// <summary>
            /// Район юридичної особи
            /// </summary>
            public static class LegalDistrict
            {
                public const string Name = @"legal_district";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611E0F00);
            }

            /// <summary>
            /// Населенний пункт юридичної особини
            /// </summary>
            public static class LegalLocality
            {
                public const string Name = @"legal_locality";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611F0F00);
            }

            /// <summary>
            /// Адреса юридичної особи
            /// </summary>
            public static class LegalAddress
            {
                public const string Name = @"legal_address";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6120001E);
            }

            /// <summary>
            /// Поштовий індекс юридичної особи
            /// </summary>
            public static class LegalPostalCode
            {
                public const string Name = @"legal_postal_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6121001E);
            }

            /// <summary>
            /// Номер Договору
            /// </summary>
            public static class ContractNumber
            {
                /// <summary>
                /// ContractNumber, tag 0x610E001E, directly follows the individual request's postal
                /// code tag 0x610D001E in value but appears only in this category.
                /// </summary>
                public const string Name = @"contract_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x610E001E);
            }

            /// <summary>
            /// Відповідальна особа
            /// </summary>
            public static class ResponsiblePersonLastName
            {
                /// <summary>
                /// The three responsible person attributes match GasStatementAccessionLegalEntity
                /// in Name and Tag; this category has no ResponsiblePersonPhone.
                /// </summary>
                public const string Name = @"responsible_person_last_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61330F00);
            }

            public static class ResponsiblePersonFirstName
            {
                public const string Name = @"responsible_person_first_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61340F00);
            }

            public static class ResponsiblePersonMiddleName
            {
                public const string Name = @"responsible_person_middle_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61350F00);
            }
        }
    }
}
