/*
 * Describes the gas network connection application for legal entities as constants: a category
 * name and OID, and, for each form attribute, a snake_case name paired with a property tag.
 * Callers read these static members to find the category or to read and write a document's
 * properties, and the only code that runs is the static initializers. Many tag values repeat those
 * in the ICC citizen request classes, so such an attribute keeps the same tag across categories.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Заявка про приєднання до газорозподільних мереж / Заявка для юридичної особи 
    /// </summary>
    public class GasStatementAccessionLegalEntity
    {
        /// <summary>
        /// Pairs the category's dotted display name with its OID; the two are separate literals, so
        /// changing one does not change the other.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Being const, this string is copied into each compiled caller, so a change here
            /// reaches other assemblies only after they are rebuilt.
            /// </summary>
            public const string Name = @"JalmeZo.Oblero.Gas.Statement accession legal entity";

            /// <summary>
            /// Built once by OID.FromString when the Category class is first used; if that call
            /// throws, the error surfaces as a TypeInitializationException at that first access.
            /// </summary>
            public static DS.OID ID = OID.FromString("000000041A813550E67A4462ABDD137666F20A68");
        }

        /// <summary>
        /// Each nested class below groups one attribute's Name with its Tag; the Name strings are
        /// snake_case and the Tag values are built from 32-bit literals by PropertyTag.FromUInt32.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Прізвище
            /// </summary>
            public static class ApplicantLastName
            {
                /// <summary>
                /// Same Name and Tag as ApplicantLastName in both ICC citizen request categories,
                /// so the surname is stored under one tag in all three.
                /// </summary>
                public const string Name = @"applicant_last_name";

                /// <summary>
                /// Unlike Name, Tag is a static field, so it is created at runtime on first use
                /// rather than copied into callers.
                /// </summary>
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
            /// Найменування підприємства
            /// </summary>
            public static class ApplicantOrganizationName
            {
                /// <summary>
                /// Its tag, 0x611C001E, lies outside the 0x6101 to 0x6108 run used by the other
                /// applicant fields and matches ApplicantOrganizationName in
                /// ICCCitizenRequestLegalEntity.
                /// </summary>
                public const string Name = @"applicant_organization_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x611C001E);
            }

            /// <summary>
            /// Код ЄДРПОУ
            /// </summary>
            public static class ApplicantIdentificationCode
            {
                public const string Name = @"applicant_identification_code";

                /// <summary>
                /// ApplicantIdentificationCode, ApplicantIPN and ApplicantIdNumber each have their
                /// own tag, so the three identifiers are stored separately.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6104001E);
            }

            /// <summary>
            /// Довідковий номер ФОП
            /// </summary>
            public static class ApplicantIPN
            {
                public const string Name = @"applicant_ipn";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6130001E);
            }

            /// <summary>
            /// Контактний телефон
            /// </summary>
            public static class ApplicantPhone
            {
                public const string Name = @"applicant_phone";

                /// <summary>
                /// The phone and email tags match those of both ICC citizen request categories.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6107001E);
            }

            /// <summary>
            /// Контактний e-mail
            /// </summary>
            public static class ApplicantEmail
            {
                public const string Name = @"applicant_email";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6108001E);
            }

            /// <summary>
            /// Серія Паспорта
            /// </summary>
            public static class ApplicantPassportSeries
            {
                /// <summary>
                /// The passport series and number are kept as two attributes;
                /// ApplicantPassportIs2016, declared further down, is a separate attribute with its
                /// own tag.
                /// </summary>
                public const string Name = @"applicant_passport_series";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6105001E);
            }

            /// <summary>
            /// Номер Паспорта
            /// </summary>
            public static class ApplicantPassportNumber
            {
                public const string Name = @"applicant_passport_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6106001E);
            }

            /// <summary>
            /// Рахунок банку
            /// </summary>
            public static class BankAccount
            {
                public const string Name = @"bank_account";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6131001E);
            }

            /// <summary>
            /// Регіон
            /// </summary>
            public static class ObjectRegion
            {
                /// <summary>
                /// The object_ location fields use tags different from the applicant_ and legal_
                /// address tags in the ICC categories, so these addresses are stored under separate
                /// properties.
                /// </summary>
                public const string Name = @"object_region";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61120F00);
            }

            /// <summary>
            /// Район
            /// </summary>
            public static class ObjectDistrict
            {
                public const string Name = @"object_district";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61130F00);
            }

            /// <summary>
            /// Населений пункт
            /// </summary>
            public static class ObjectLocality
            {
                public const string Name = @"object_locality";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61140F00);
            }

            /// <summary>
            /// Адреса
            /// </summary>
            public static class ObjectAddress
            {
                public const string Name = @"object_address";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6115001E);
            }

            /// <summary>
            /// Почтовий індекс
            /// </summary>
            public static class ObjectPostalCode
            {
                public const string Name = @"object_postal_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6116001E);
            }

            /// <summary>
            /// Постачальник газу
            /// </summary>
            public static class GasSupplier
            {
                public const string Name = @"gas_supplier";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6132001E);
            }

            /// <summary>
            /// EIC-код
            /// </summary>
            public static class EicCode
            {
                public const string Name = @"eic_code";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6117001E);
            }

            /// <summary>
            /// Відповідальна особа
            /// </summary>
            public static class ResponsiblePersonLastName
            {
                /// <summary>
                /// The responsible person's name is split into three attributes with consecutive
                /// tag values, the same three used in ICCCitizenRequestLegalEntity; only this class
                /// adds ResponsiblePersonPhone.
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

            public static class ResponsiblePersonPhone
            {
                public const string Name = @"responsible_person_phone";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6136001E);
            }

            /// <summary>
            /// Споживання на рік (тис. куб. м) 
            /// </summary>
            public static class ConsumptionPerYear
            {
                public const string Name = @"consumption_per_year";

                /// <summary>
                /// This tag ends in 1F00, like the Records attribute of
                /// PublicationInOnlineDocuments; no other tag in this class does.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61371F00);
            }

            /// <summary>
            /// Чи є паспорт 2016 року випуску у заявника?
            /// </summary>
            public static class ApplicantPassportIs2016
            {
                public const string Name = @"applicant_passport_is_2016";

                /// <summary>
                /// The only tag in this class ending in 000B, the same ending as
                /// IncomingDocument.DocumentFromPortal and Library.AutoApprovedDocument.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6127000B);
            }

            /// <summary>
            /// Ідентифікаційний номер
            /// </summary>
            public static class ApplicantIdNumber
            {
                public const string Name = @"applicant_id_number";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x613F001E);
            }

            /// <summary>
            /// Комерційна пропозиція
            /// </summary>
            public static class CommercialOffer
            {
                public const string Name = @"commercial_offer";

                /// <summary>
                /// CommercialOffer has the highest tag value in this class, 0x61400F00, and no
                /// counterpart in the other request categories.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61400F00);
            }
        }
    }
}
