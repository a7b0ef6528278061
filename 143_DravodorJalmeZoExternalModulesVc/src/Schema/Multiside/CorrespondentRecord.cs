using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside
{
    /// <summary>
    /// Контрaгент при многостороннем согласовании.
    /// </summary>
    public static class CorrespondentRecord
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Multiside.Record";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("00000004DCDBBEA32E5D46F09F487C65A4CA9ADF");
        }

        /// <summary>
        /// Атрибуты.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Атрибут "Контрагент".
            /// </summary>
            public static class Correspondent
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Correspondent";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1356140288);
            }

            /// <summary>
            /// Атрибут "Порядок".
            /// </summary>
            public static class Order
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Order";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1348468739);
            }

            /// <summary>
            /// Атрибут "Является параллельным".
            /// </summary>
            public static class IsParallel
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Is parallel";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1348599819);
            }
        }
    } // CorrespondentRecord
}
