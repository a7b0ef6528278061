/*
 * Describes the mail server object in the schema: its category, the root object holding transport
 * server records, and each configurable attribute as a Name string, a property tag and, for all
 * but three, an object identifier. Each attribute is its own nested static class, so a caller
 * writes MailServer.Attributes.Port.Tag. Values are parsed from strings when each nested class is
 * initialized, and a string the converters reject makes that class fail with a
 * TypeInitializationException on first use. Seven attributes repeat TransportSettings.Attributes
 * with identical strings.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using DS;
    using OID = DS.OID;

    public static class MailServer
    {
        /// <summary>
        /// The category OID is readonly, unlike the root object OID below, so it can only be set
        /// during initialization.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Наименование категории объекта
            /// </summary>
            public const string Name = "JalmeZo.Messaging.Transports.InternetMail.MailServer";

            /// <summary>
            /// Идентификатор категории объектов
            /// </summary>
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000047265886E2CB6496395391690828B5606");
        }

        /// <summary>
        /// MailServerRootOID is public static but not readonly, so any code can replace it and
        /// every later reader gets the new value.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Ссылка на корневое хранилище записей сервера транспорта
            /// </summary>
            public static OID MailServerRootOID = ApplicationServer.Converters.OID.FromString("000000008649EA0377804632A91751112A63AE44");
        }

        /// <summary>
        /// Each nested class is initialized on its own, so a bad string in one does not stop the
        /// others from loading.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Port, MaxMessageSize, MaxMessageCountPerSesson and the three channel-list attributes
            /// keep their OID fields writable while their tags are readonly; a reassignment would
            /// affect every user of this class. Name values are const and compiled into callers, so
            /// changing one here needs those callers rebuilt.
            /// </summary>
            public static class Port
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "Port";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x801A0002");

                public static OID OID = ApplicationServer.Converters.OID.FromString("0000000421A8BD68011F4090BEBC8983F186B538");
            }

            public static class MaxMessageSize
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "MaxMessageSize";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x801C0003");

                public static OID OID = ApplicationServer.Converters.OID.FromString("0000000424B43B82A5BA47B390D52C86B87D802F");
            }

            /// <summary>
            /// The Name constant equals the class name letter for letter; code that looks the
            /// attribute up by name must use this exact string.
            /// </summary>
            public static class MaxMessageCountPerSesson
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "MaxMessageCountPerSesson";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x801D0003");

                public static OID OID = ApplicationServer.Converters.OID.FromString("000000043D6E526D39F74B44B1CF24458E5E0C05");
            }

            /// <summary>
            /// The three channel-list attributes relate to the POP3Channel, SMTPInboundChannel and
            /// SMTPOutboundChannel schema classes only by name; no link between them is declared
            /// here.
            /// </summary>
            public static class POP3Channels
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "POP3Channels";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x84491F00");

                public static OID OID = ApplicationServer.Converters.OID.FromString("000000049DDEDFF14BB3421980C7ED470576D915");
            }

            public static class SMTPInboundChannels
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "SMTPInboundChannels";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x844A1F00");

                public static OID OID = ApplicationServer.Converters.OID.FromString("000000049E74B5EDE2584CEC92F233A2598FA6CC");
            }

            public static class SMTPOutboundChannels
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "SMTPOutboundChannels";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x80171F00");

                public static OID OID = ApplicationServer.Converters.OID.FromString("00000004851F68B6C0774CBB95717A674A7A3AE8");
            }

            /// <summary>
            /// Enabled, FromAddressesNotToCheck and DoNotSaveCopyOfInboundMessages declare only a
            /// Name and a Tag; there is no OID to read for them.
            /// </summary>
            public static class Enabled
            {
                public const string Name = "Enabled";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x8545000B");
            }

            public static class FromAddressesNotToCheck
            {
                public const string Name="FromAddressesNotToCheck";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0xD5D5101E");
            }

            public static class DoNotSaveCopyOfInboundMessages
            {
                public const string Name = "DoNotSaveCopyOfInboundMessages";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0xFEFE000B");
            }

            /// <summary>
            /// CheckInterval through TypeOfLoggingProtocol repeat TransportSettings.Attributes
            /// exactly, with the same Name, OID and Tag strings, so editing one copy without the
            /// other makes the two schemas disagree.
            /// </summary>
            public static class CheckInterval
            {
                public const string Name = "CheckInterval";
                
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004AEC8A59598C841949F70CC3DCED82D45");

                /// <summary>
                /// From here on the tags call PropertyTag unqualified, which resolves through this
                /// file's using directives rather than the explicit ApplicationServer.Converters
                /// prefix used above.
                /// </summary>
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x84460003");
            }

            public static class ConnectionTimeout
            {
                public const string Name = "ConnectionTimeout";
                
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000047797A51BE97E48B59E4ECF6B99F7C4E8");
                
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x84470003");
            }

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

            /// <summary>
            /// ErrorTimeOut and ConnectionTimeout are separate attributes with distinct OIDs and
            /// tags; no unit for either value is set here.
            /// </summary>
            public static class ErrorTimeOut
            {
                public const string Name = "ErrorTimeOut";
                
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004B303A9926CC44E29AC5A485F28D7960A");
                
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0xAAA30003");
            }

            /// <summary>
            /// This Name and several below contain spaces; lookups by name need them exactly as
            /// written.
            /// </summary>
            public static class AlternatePathToServiceFolder
            {
                public const string Name = "Alternate path to service folder";
                
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("0000000490A6AD6ADFD54867AA16696EE42A5956");
                
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x80A1001E");
            }

            public static class TypeOfLoggingProtocol
            {
                public const string Name = "Type of logging protocol";
                
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004BA5D512981EB442E8F41FA8998E5E101");
                
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x80A20003");
            }

            /// <summary>
            /// ResendQueueTimeout, ResendQueueCount and AllowDelegatedSendingMessages exist only on
            /// the mail server, not in TransportSettings.
            /// </summary>
            public static class ResendQueueTimeout
            {
                public const string Name = "Resend queue timeout";
                
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004FF70DF4CC11647CB88EA3AE8BBC213C7");
                
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x9C9C0003");
            }

            public static class ResendQueueCount
            {
                public const string Name = "Resend queue count";
                
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000046138A19A3FDD404EAA21CE17A5818372");
                
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x9C9D0003");
            }

            /// <summary>
            /// The Name string differs from the class name; any lookup by name must use the string
            /// exactly as written here.
            /// </summary>
            public static class AllowDelegatedSendingMessages
            {
                public const string Name = "Allow Delegated Senging";
                
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000048D00D62477994C43B441FB26F298FC98");
                
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x9C9E000B");
            }
        }
    }
}
