using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Базовый документ.
    /// </summary>
    public class BaseDocumentIncoming
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Incoming.BaseDocument";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004DE3F05AA87614553BD6294DACCAA2DB7");
        }


        /// <summary>
        /// Атрибуты.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Тег атрибута "Добавленные подписи".
            /// </summary>
            public static readonly DS.TPropertyTag AddedSignaturesInformationTag = PropertyTag.FromUInt32(3355447326);

            /// <summary>
            /// Содержимое.
            /// </summary>
            public static class Content
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "EDMS_FIELD_DOCUMENT_CONTENT";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2154102814);
            }

            /// <summary>
            /// Атрибут "ID документа".
            /// </summary>
            public static class IDDocument
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "ID document";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327131678);
            }

            /// <summary>
            /// Атрибут "Сумма".
            /// </summary>
            public static class Amount
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Amount";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329294342);
            }

            /// <summary>
            /// Атрибут "Источник регистрационного номера".
            /// </summary>
            public static class RegNumberSource
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "PR_REGNUMBER_SOURCE";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1356202014);
            }

            /// <summary>
            /// Атрибут "Источник даты регистрации".
            /// </summary>
            public static class RegDateSource
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "EDMS_FIELD_CREATION_DATE_SOURCE";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1359282240);
            }

            /// <summary>
            /// Статус документа.
            /// </summary>
            public static class StatusDocument
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Status document";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327328286);
            }

            /// <summary>
            /// Категория.
            /// </summary>
            public static class CategoryDocument
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Category document";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327397632);
            }

            /// <summary>
            /// Атрибут "Является многосторонним".
            /// </summary>
            public static class IsMultilateral
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Is multilateral";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327459339);
            }

            /// <summary>
            /// Атрибут "Время отказа подписания".
            /// </summary>
            public static class TimeDocumentRejection
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Time document rejection";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329359936);
            }

            /// <summary>
            /// Атрибут "Время отправки подписи".
            /// </summary>
            public static class TimeSendingDigitalSignature
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Time sending digital signature";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329425472);
            }

            /// <summary>
            /// Атрибут "Текст отказа".
            /// </summary>
            public static class RejectionText
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Rejection text";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329490974);
            }

            /// <summary>
            /// Атрибут "Сотрудник, отказавшийся от подписания документа".
            /// </summary>
            public static class EmployeeWhoRejectedDocument
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Employee who rejected document";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329560320);
            }

            /// <summary>
            /// Атрибут "Сотрудник, отправивший подпись".
            /// </summary>
            public static class EmployeeWhoSentDigitalSignature
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Employee who sent digital signature";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329625856);
            }

            /// <summary>
            /// Атрибут "Файл Вчасно".
            /// </summary>
            public static class File
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "File Vchasno";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329691392);
            }

            /// <summary>
            /// Дата создания.
            /// </summary>
            public static class DateCreated
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Date created";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329753152);
            }
            /// <summary>
            /// Holds the correspondent field. Its tag is the same number as
            /// CorrespondentRecord.Attributes.Correspondent.Tag, so both names point to one
            /// attribute. Change both together or neither.
            /// </summary>
            public class EDMS_FIELD_KORRESPONDENT
            {
                /// <summary>
                /// Unlike the sibling classes, this one exposes UniqueName rather than Name. Code
                /// that looks attributes up by a Name constant will not find this one.
                /// </summary>
                public const string UniqueName = "EDMS_FIELD_KORRESPONDENT";

                /// <summary>
                /// The value must stay equal to the correspondent tag in the multiside schema.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1356140288);
            }
        }
    } // BaseDocumentIncoming
}
