/*
 * Describes the transport settings object: its own identifier, its category, and seven attributes,
 * each given as a Name, a readonly OID and a readonly tag. Every attribute here repeats
 * MailServer.Attributes with identical strings, so the two schemas describe the same values, and
 * keeping them equal means editing both.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
    using DS;
    using OID = DS.OID;
    using Dravodor.JalmeZo.ApplicationServer.Converters;    
    
    public static class TransportSettings
    {
        /// <summary>
        /// ObjectOID sits beside Category rather than in an Objects class as in the other schema
        /// files, so it is reached as TransportSettings.ObjectOID.
        /// </summary>
        public readonly static OID ObjectOID = ApplicationServer.Converters.OID.FromString("0000000087A387D83B4549B6B63DFB022E8D540D");

        public static class Category
        {
            /// <summary>
            /// Наименование категории объектов
            /// </summary>
            public const string Name = "JalmeZo.Messaging.Transports.InternetMail.Settings";

            /// <summary>
            /// Идентификатор категории объектов
            /// </summary>
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004555B7173063E48D5B616CE8F36AD7BB7");
        }

        /// <summary>
        /// Attributes is abstract but not static, so it cannot be instantiated directly, yet
        /// another type could derive from it; its nested classes are reached as
        /// TransportSettings.Attributes.CheckInterval.
        /// </summary>
        public abstract class Attributes
        {
            /// <summary>
            /// Every field in these classes is readonly, unlike several OIDs in
            /// MailServer.Attributes, so nothing can reassign them after initialization.
            /// </summary>
            public static class CheckInterval
            {
                public const string Name = "CheckInterval";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004AEC8A59598C841949F70CC3DCED82D45");

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x84460003");
            }

            public static class ConnectionTimeout
            {
                public const string Name = "ConnectionTimeout";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000047797A51BE97E48B59E4ECF6B99F7C4E8");

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x84470003");
            }

            /// <summary>
            /// UploadOnlyUnreaded and AllowMessageDeletionViaPOP3 call PropertyTag unqualified,
            /// resolved through this file's using directives, while the other tags spell out the
            /// converter prefix.
            /// </summary>
            public static class UploadOnlyUnreaded
            {
                public const string Name = "UploadOnlyUnreaded";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000048893D3EEE15B477D85879C159C3C7D7F");

                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x8448000B");
            }

            public static class AllowMessageDeletionViaPOP3
            {
                public const string Name = "AllowMessageDeletionViaPOP3";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("0000000457F8F3CDC672472C9E11180EB4A88BEE");

                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x803E000B");
            }

            public static class ErrorTimeOut
            {
                public const string Name = "ErrorTimeOut";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004B303A9926CC44E29AC5A485F28D7960A");

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0xAAA30003");
            }

            /// <summary>
            /// This Name and the one below contain spaces; lookups by name must use them exactly as
            /// written.
            /// </summary>
            public static class AlternatePathToServiceFolder
            {
                public const string Name = "Alternate path to service folder";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("0000000490A6AD6ADFD54867AA16696EE42A5956");

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x80A1001E");
            }

            public static class TypeOfLoggingProtocol
            {
                public const string Name = "Type of logging protocol";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004BA5D512981EB442E8F41FA8998E5E101");

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x80A20003");
            }
        }
    }
}
