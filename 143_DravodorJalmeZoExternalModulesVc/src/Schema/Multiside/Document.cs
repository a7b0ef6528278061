using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside
{
    /// <summary>
    /// Документ с многосторонним согласованием.
    /// </summary>
    public static class Document
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Outgoing.Multiside.Document";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("00000004B7F8A2A137E949328A1123605EE1FF86");
        }

        /// <summary>
        /// Атрибуты.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Атрибут "Записи многостороннего согласования Вчасно".
            /// </summary>
            public static class Records
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Vchasno multiside records";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1349525248);
            }
        }
    } // Document
}
