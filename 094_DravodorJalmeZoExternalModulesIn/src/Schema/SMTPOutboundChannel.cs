/*
 * Describes the outbound SMTP channel schema: its category, a default outbound channel object, the
 * base and additional mail domain categories, and attributes. Every attribute is declared as a
 * Name constant, a readonly property tag and a writable OID. All values are parsed when each
 * nested static class is initialized, and a string the converters reject makes that class throw
 * TypeInitializationException. Unlike SMTPInboundChannel, this is a static class with no base
 * type.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using DS;
    using OID = DS.OID;

    public static class SMTPOutboundChannel
    {
        /// <summary>
        /// The three category OIDs in this class are readonly, while the default object and
        /// attribute OIDs can be reassigned by any code.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Наименование категории объекта
            /// </summary>
            public const string Name = "JalmeZo.Messaging.Transports.InternetMail.MailServer.OutboundChannel";

            /// <summary>
            /// Идентификатор категории объектов
            /// </summary>
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000043F901366CF8A465DA0FEF859F6A469F4");
        }

        /// <summary>
        /// DefaultOutboundChannelOID is writable, so a reassignment changes it for all later
        /// readers.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Ссылка на исходящий канал по умолчанию
            /// </summary>
            public static OID DefaultOutboundChannelOID = ApplicationServer.Converters.OID.FromString("000000001994CFEF3A764856AEE8441219AAD735");
        }

        /// <summary>
        /// BaseCategory and AdditionalMailDomain each wrap their own nested Category class, reached
        /// as SMTPOutboundChannel.BaseCategory.Category.OID; only AdditionalMailDomain's name
        /// extends the outbound channel category name with a dotted suffix.
        /// </summary>
        public static class BaseCategory
        {
            public static class Category
            {
                public const string Name = "JalmeZo.Messaging.Transports.InternetMail.MailServer.OutboundChannelBase";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004823F274C130D4978977AFE39A79E474A");
            }
        }

        public static class AdditionalMailDomain
        {
            public static class Category
            {
                public const string Name = "JalmeZo.Messaging.Transports.InternetMail.MailServer.OutboundChannel.AdditionalMailDomain";

                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000049A9565F62F3340AAAB6A61FAB7E24DA5");
            }
        }

        public static class Attributes
        {
            /// <summary>
            /// The tag and OID strings here differ from those of MailServer.Attributes.Port, so the
            /// two are different attributes despite the shared Name "Port".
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
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x801F0003");

                public static OID OID = ApplicationServer.Converters.OID.FromString("0000000417843AEB1EB246A08D47CBD2D4881365");
            }

            public static class FrameRelayAddress
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "FrameRelayAddress";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x8133001E");

                public static OID OID = ApplicationServer.Converters.OID.FromString("000000049A0B29CD835A4AC1BB0065F081B55D13");
            }

            /// <summary>
            /// FQDN's tag string is the same as SMTPInboundChannel.Attributes.FQDN.Tag, but only
            /// this class also declares an OID for it.
            /// </summary>
            public static class FQDN
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "FQDN";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x8193001E");

                public static OID OID = ApplicationServer.Converters.OID.FromString("00000004908F70EE32134734A899C70BE5AADEDE");
            }

            public static class AddressMasks
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "AddressMasks";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x8132101E");

                public static OID OID = ApplicationServer.Converters.OID.FromString("00000004B1A99DC4EB534BDD91582243058A51C9");
            }

            public static class Weight
            {
                public const string Name = "Weight";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x81310002");

                public static OID OID = ApplicationServer.Converters.OID.FromString("000000043CCCD243F7684FF6AC4BABA840CEC7D4");
            }

            /// <summary>
            /// The Name strings from here on contain spaces; lookups by name must match them
            /// exactly.
            /// </summary>
            public static class SocketConnectionTimeout
            {
                public const string Name = "Socket connection timeout";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x81920003");

                public static OID OID = ApplicationServer.Converters.OID.FromString("00000004236B8292B6C843A19BDCAF34BC84E4E5");
            }

            public static class NetworkInterface
            {
                public const string Name = "Network Interface";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x844D001E");

                public static OID OID = ApplicationServer.Converters.OID.FromString("00000004B5601D4AB882494A862BB50A6E4E7B79");
            }

            /// <summary>
            /// DomainName's tag string equals the inbound channel's
            /// AntiSpam.AntiSpamBaseCategory.IPAddress.IpAddressTag, so both parse to the same tag.
            /// </summary>
            public static class DomainName
            {
                public const string Name = "Domain name";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x3001001E");

                public static OID OID = ApplicationServer.Converters.OID.FromString("00000004754D49C1FE8E4075A42DE302CFD79CC7");
            }

            /// <summary>
            /// Has its own tag and OID, separate from
            /// MailServer.Attributes.AlternatePathToServiceFolder.
            /// </summary>
            public static class AlternativeQueueFolderPath
            {
                public const string Name = "Alternative queue folder path";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0xC4DD001E");

                public static OID OID = ApplicationServer.Converters.OID.FromString("000000040129AB7CEFEC4AD9B3FA8B90A64FE6C2");
            }
        }
    }
}
