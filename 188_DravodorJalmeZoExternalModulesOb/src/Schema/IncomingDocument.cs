namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Вхідний документ  
    /// </summary>
    public class IncomingDocument
    {
        /// <summary>
        /// Name and ID must match the stored category for incoming documents.
        /// </summary>
        public static class Category
        {
            public const string Name = @"JalmeZo.Oblero.Incoming.Document";

            public static DS.OID ID = OID.FromString("0000000468862EC22B30410D825195C29E50D1E6");
        }

        /// <summary>
        /// The time fields mark the document's stages in portal processing, each with its own tag.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Документ надійшов з Порталу
            /// </summary>
            public static class DocumentFromPortal
            {
                public const string Name = @"document_from_portal";

                /// <summary>
                /// Outside the 0x61xx range used by the other fields here; suffix 000B marks it as
                /// a yes/no flag.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x100B000B);
            }

            /// <summary>
            /// Час, коли документ був перереєстрований
            /// </summary>
            public static class TimeRegistrationDenied
            {
                public const string Name = @"time_registration_denied";

                /// <summary>
                /// 0x6139–0x613D use suffix 0040 and are reserved for the timestamps below; keep
                /// new time fields in that form.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61390040);
            }

            /// <summary>
            /// Час, коли документ зареєтрований у Порталі
            /// </summary>
            public static class TimeRegistration
            {
                public const string Name = @"time_registration";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x613A0040);
            }

            /// <summary>
            /// Час, коли документ надіслано в роботу в JalmeZo
            /// </summary>
            public static class TimeInWork
            {
                public const string Name = @"time_in_work";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x613B0040);
            }

            /// <summary>
            /// Час, коли документ не задовільняє умови надання послуг
            /// </summary>
            public static class TimeServiceDenide
            {
                public const string Name = @"time_service_denide";

                /// <summary>
                /// The field name keeps the spelling "denide"; it has to match the stored attribute
                /// name exactly.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x613C0040);
            }

            /// <summary>
            /// Час, коли документ надіслано на підписання до Порталу
            /// </summary>
            public static class TimeSendingDigitalSignature
            {
                public const string Name = @"time_sending_digital_signature";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x613D0040);
            }

            /// <summary>
            /// автор запиту громадянина
            /// </summary>
            public static class CITIZEN_REQUEST_AUTHOR
            {
                public const string Name = @"CITIZEN_REQUEST_AUTHOR";

                /// <summary>
                /// Uses upper-case names and tags outside 0x61xx, matching attributes of that name;
                /// the name string must match exactly.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81EB0F00);
            }

            /// <summary>
            /// Корреспондент
            /// </summary>
            public static class EDMS_FIELD_KORRESPONDENT
            {
                public const string Name = @"EDMS_FIELD_KORRESPONDENT";

                /// <summary>
                /// The same name and tag are declared for publication records, so both classes
                /// refer to one correspondent attribute.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x50D50F00);
            }

            /// <summary>
            /// Текст відмови
            /// </summary>
            public static class RejectionText
            {
                public const string Name = @"rejection_text";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6150001E);
            }

            /// <summary>
            /// співробітник, що відмовив
            /// </summary>
            public static class EmployeeWhoRejectedDocument
            {
                public const string Name = @"employee_who_rejected_document";

                /// <summary>
                /// Suffix 0F00, like the other reference-like fields.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61510F00);
            }

            /// <summary>
            /// співробітник, що надіслав файл на підпис
            /// </summary>
            public static class EmployeeWhoSentDigitalSignature
            {
                public const string Name = @"employee_who_sent_digital_signature";

                /// <summary>
                /// Reference-like field with the 0F00 suffix, like the rejecting employee.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x61520F00);
            }
        }
    }
}
