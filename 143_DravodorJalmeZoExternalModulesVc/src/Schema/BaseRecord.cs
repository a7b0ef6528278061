using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Запись отправки.
    /// </summary>
    public static class BaseRecord
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Send record.Base";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004D7B3423C070F4FB18A5EF4E6F8E18AF1");
        }


        /// <summary>
        /// Атрибуты.
        /// </summary>
        public static class Attributes
        {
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
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327131678);
            }

            /// <summary>
            /// Атрибут "ЕДРПОУ получателя".
            /// </summary>
            public static class RecipientEdrpou
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Recipient edrpou";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327197214);
            }

            /// <summary>
            /// Атрибут "E-mail получателя".
            /// </summary>
            public static class RecipientEmail
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Recipient email";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327262750);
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
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327328286);
            }

            /// <summary>
            /// Text of the last error reported for this send record. The IDDocument and
            /// StatusDocument tags in this class match the BaseDocumentIncoming tags, so the two
            /// categories share those attributes. A renumbered tag here must be renumbered there
            /// too.
            /// </summary>
            public static class ErrorText
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "ErrorText";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327524894);
            }

            /// <summary>
            /// Атрибут "Дата отправки".
            /// </summary>
            public static class SendDate
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Send date";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327590464);
            }

            /// <summary>
            /// Атрибут "Дата отказа".
            /// </summary>
            public static class RejectDate
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Reject date";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327787072);
            }

            /// <summary>
            /// Атрибут "Дата доставки".
            /// </summary>
            public static class DeliveredDate
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Delivered date";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327656000);
            }

            /// <summary>
            /// Атрибут "Дата принятия подписи".
            /// </summary>
            public static class AcceptDate
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Accept date";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327721536);
            }

            /// <summary>
            /// Атрибут "Сотрудник, отославший документ".
            /// </summary>
            public static class SenderUser
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Sender user";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327856384);
            }

            /// <summary>
            /// Атрибут "Файл для отправки".
            /// </summary>
            public static class FileToSend
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "File to send";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327921920);
            }

            /// <summary>
            /// Атрибут "Подписи и печати".
            /// </summary>
            public static class SignaturesAndStamps
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Signatures and stamps";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3327991552);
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
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328114699);
            }

            /// <summary>
            /// Атрибут "Подпись одной стороны"
            /// </summary>
            public static class SignatureOfOneParty
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Signature of one party";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328638987);
            }

            /// <summary>
            /// Атрибут "Категория"
            /// </summary>
            public static class Category
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Category Vchasno";
                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3328708352);
            }
        }
    } // BaseRecord
}
