using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Настройки.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Settings";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004167D928255D84FC68CC687E8F3774F32");
        }


        /// <summary>
        /// Атрибуты.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Атрибут "Service URL".
            /// </summary>
            public static class URL
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Service URL";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328180254);
            }

            /// <summary>
            /// Атрибут "Token".
            /// </summary>
            public static class Token
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Token";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328245790);
            }

            /// <summary>
            /// Атрибут "This setting for Vchasno integration".
            /// </summary>
            public static class IntegrationEnabled
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Vchasno integration enabled";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328311307);
            }

            /// <summary>
            /// Атрибут "This setting for Vchasno use Department settings".
            /// </summary>
            public static class UseDepartmentSettings
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Vchasno use department settings";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328380672);
            }

            /// <summary>
            /// Send records whose status change still has to be acknowledged.
            /// </summary>
            public static class RecordsForStatusAcknowledgement
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Records for status acknowledgement";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328450304);
            }

            /// <summary>
            /// Employee whose stamp and digital signature are used for this setting.
            /// </summary>
            public static class EmployeeStampDigitalSignature
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Employee of stamp digital signature";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328839424);
            }

        }
    }
}
