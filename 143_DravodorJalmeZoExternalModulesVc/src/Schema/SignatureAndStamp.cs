using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Подпись и штамп.
    /// </summary>
    public static class SignatureAndStamp
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Signature and stamp";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("000000043E6AA885EA6045A980C35F8B2EABFA80");
        }


        /// <summary>
        /// Атрибуты.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Атрибут "Подпись".
            /// </summary>
            public static class Signature
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Signature";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327987456);
            }

            /// <summary>
            /// Атрибут "Штамп".
            /// </summary>
            public static class Stamp
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Stamp";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328052992);
            }
        }
    }
}
