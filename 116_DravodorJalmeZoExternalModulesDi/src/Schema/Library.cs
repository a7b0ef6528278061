using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema
{
    /// <summary>
    /// Глобальные объекты
    /// </summary>
    public class Library
    {

        /// <summary>
        /// Категории глобальных настроек
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Имя
            /// </summary>
            public const string Name = "JalmeZo.DigitalSignature.Library";
        }

        /// <summary>
        /// Атрибуты глобальных настроек
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Атрибут "Копировать цифровую подпись файлов при копировании документа"
            /// </summary>
            public class CopyDigitalSignatureOfFilesWhenCopyingDocument
            {
                /// <summary>
                /// Имя
                /// </summary>
                public const string Name = "Copy digital signature of files when copying a document";

                /// <summary>
                /// Тэг
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x4700000B);
            }
        }

        /// <summary>
        /// Объекты
        /// </summary>
        public class Objects
        {
            /// <summary>
            /// Глобальные настройки
            /// </summary>
            public static DS.OID LibraryOID = OID.FromString("00000000B3F21A6D67C243CF88235FD670E8D66C");
        }
    }
}
