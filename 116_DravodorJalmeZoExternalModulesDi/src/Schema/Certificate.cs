using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema
{
    /// <summary>
    ///  Сертификат цифровой подписи
    /// </summary>
    public static class Certificate
    {

        /// <summary>
        /// Категории
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя
            /// </summary>
            public const string Name = "JalmeZo.DigitalSignature.Certificate";
            /// <summary>
            /// Идентификатор
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004166F58BD9F75412CB64A4C15AA72636D");
        }

        /// <summary>
        /// Атрибуты
        /// </summary>
        public static class Attributes
        {

            /// <summary>
            /// Sign certificate body
            /// </summary>
            public static class BodyOfSignatureCertificate
            {
                /// <summary>
                /// Имя
                /// </summary>
                public const string Name = "Body of signature certificate";

                /// <summary>
                /// Тэг
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x90560102);
            }
        }

    }
}
