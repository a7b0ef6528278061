using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema
{
    /// <summary>
    /// Статус обработки присоединенной цифровой подписи файлов документа
    /// </summary>
    public static class SignatureStatusForDocument
    {
        /// <summary>
        /// Being a public const, this string is copied into every assembly that reads it at compile
        /// time, so a changed value reaches callers only after they are rebuilt. Unlike the
        /// category and attribute members below, it carries no OID or property tag, so any lookup
        /// by this key matches on the exact text, including case and underscores.
        /// </summary>
        public const string LICENSE_KEY = "EDMS_DigitalSignature_DocumentStatus";

        /// <summary>
        /// Категории
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя
            /// </summary>
            public const string Name = "JalmeZo.DigitalSignature.Signature status for document";
            /// <summary>
            /// Идентификатор
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("00000004736B54B28BAB4F4CA2E2782B2D004D3A");
        }

        /// <summary>
        /// Атрибуты
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Статус
            /// </summary>
            public static class DigitalSignatureStatus
            {
                /// <summary>
                /// Имя
                /// </summary>
                public const string Name = "Digital signature status";

                /// <summary>
                /// Тэг
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x42E4001E);
            }

            /// <summary>
            /// Добавлен в очередь
            /// </summary>
            public static class FlagAddedToQueue
            {
                /// <summary>
                /// Флаг "Добавлен в очередь"
                /// </summary>
                public const Int16 FLAG_VALUE_ADDED_TO_QUEUE = 1;
                /// <summary>
                /// Имя
                /// </summary>
                public const string Name = "Added to queue flag";

                /// <summary>
                /// Тэг
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x1CA40002);
            }
        }

    }
}
