using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Документ, отправка которого предусматривается средствами Вчасно.
    /// </summary>
    public class DocumentOutgoing
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Outgoing.Document";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("000000045582522931194B19A3620A1FCA97E43C");
        }

        /// <summary>
        /// Атрибуты.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Атрибут "Записи отправки Вчасно".
            /// </summary>
            public static class SendRecords
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Vchasno send records";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329236736);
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
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3329294342);
            }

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
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2154102814);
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
        }
    } // DocumentOutgoing
}
