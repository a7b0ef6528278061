/*
 * Describes the inbound SMTP channel schema: its category, two default inbound channel objects,
 * and its attributes, including a nested AntiSpam group with black, grey and white list
 * categories. Each item is a Name, a property tag, an object identifier or some mix of these, and
 * which parts are present differs per item. Values are parsed when each nested static class is
 * initialized, and a string the converters reject makes that class fail with a
 * TypeInitializationException.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using DS;
    using OID = DS.OID;

    /// <summary>
    /// Unlike POP3Channel, this type itself derives from the messaging schema's Channel, so its
    /// nested classes are reached directly as SMTPInboundChannel.Category.
    /// </summary>
    public abstract class SMTPInboundChannel : Channel
    {
        public static class Category
        {
            /// <summary>
            /// Наименование категории объектов
            /// </summary>
            public const string Name = "JalmeZo.Messaging.Transports.InternetMail.MailServer.InboundChannel";

            /// <summary>
            /// Идентификатор категории объектов
            /// </summary>
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000041FD926720ACA46A2BA8F322BBFD12A86");
        }


        /// <summary>
        /// Both default channel identifiers are writable public static fields, so any assignment
        /// replaces them for all readers.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Ссылка на входящий канал по умолчанию
            /// </summary>
            public static OID DefaultSMTPInboundChannelOID = ApplicationServer.Converters.OID.FromString("000000005B5AAE68CADC4135A198EE216F049176");
            public static OID DefaultSMTPSSLInboundChannelOID = ApplicationServer.Converters.OID.FromString("00000000223982D67521402582EBC55BE1462EDC");
        }

        public static class Attributes
        {
            /// <summary>
            /// FQDN has a Name and a Tag but no OID; its tag string is identical to
            /// SMTPOutboundChannel.Attributes.FQDN.Tag, so both are parsed from the same string.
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
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x8193001E");
            }

            public static class AddressTranslationList
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "AddressTranslationList";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0x844C101E");

                public static OID OID = ApplicationServer.Converters.OID.FromString("00000004B8E07B8A392E4947ABD65730275EF6CE");
            }
            
            public static class ExcludedInternalAddresses
            {
                public const string Name = "ExcludedInternalAddresses";

                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x81A3101E");

                public static OID OID = ApplicationServer.Converters.OID.FromString("0000000417905F7E1F3F43C1B913E81D8FF9282A");
            }

            /// <summary>
            /// The Name constant is MaxConnectionsFromOneHost, shorter than the class name; lookups
            /// by name must use the constant's text.
            /// </summary>
            public static class MaximumConnectionsFromOneHost
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "MaxConnectionsFromOneHost";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = PropertyTag.FromString("0xAA000003");

                public static OID OID = ApplicationServer.Converters.OID.FromString("0000000408E14DCEC5204ACDAB987BF171B0942D");
            }

            /// <summary>
            /// AllowRelaying spells out the converter prefix for its Tag, while FQDN,
            /// AddressTranslationList and MaximumConnectionsFromOneHost call PropertyTag
            /// unqualified through the using directives.
            /// </summary>
            public static class AllowRelaying
            {
                /// <summary>
                /// Наименование атрибута
                /// </summary>
                public const string Name = "AllowRelaying";

                /// <summary>
                /// Идентификатор тэга атрибута
                /// </summary>
                public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0xA400000B");

                public static OID OID = ApplicationServer.Converters.OID.FromString("00000004819AF81341F540C5BB4896601ED780FE");
            }

            /// <summary>
            /// AntiSpamFiltresTag and most category and OID fields below are writable statics that
            /// callers can reassign; the Enable and RetryCount tags are the readonly exceptions.
            /// </summary>
            public static class AntiSpam
            {
                public static TPropertyTag AntiSpamFiltresTag = ApplicationServer.Converters.PropertyTag.FromString("0xC2C41F00");

                /// <summary>
                /// The base category class nests IPAddress, so its fields are reached as
                /// AntiSpam.AntiSpamBaseCategory.IPAddress.IpAddressTag.
                /// </summary>
                public static class AntiSpamBaseCategory
                {
                    public const string Name = "JalmeZo.Messaging.Transports.InternetMail.MailServer.InboundChannel.AntiSpamFiltersBase";

                    public static OID OID = ApplicationServer.Converters.OID.FromString("00000004D1E320AA4DC149E1BC29129467CD9EE6");

                    /// <summary>
                    /// IpAddressTag parses the same string as
                    /// SMTPOutboundChannel.Attributes.DomainName.Tag, so the two hold one tag
                    /// value.
                    /// </summary>
                    public static class IPAddress
                    {
                        public static OID IpAddressAtributeOID = ApplicationServer.Converters.OID.FromString("00000004D036331CEE9F4D11B646DE8C7FCD07C2");
                        public static TPropertyTag IpAddressTag = ApplicationServer.Converters.PropertyTag.FromString("0x3001001E");
                    }
                }

                /// <summary>
                /// Each list class holds its category OID in a field named for the list; BlackList
                /// and GreyList add Enable attributes with Name, Tag and OID, while WhiteList has
                /// only the category.
                /// </summary>
                public static class BlackList
                {
                    public static OID BlackListCategoryOID = ApplicationServer.Converters.OID.FromString("00000004011D908D417E489BBEFB068CD28CC63E");

                    public static class AntiSpamFilterBlackListEnable
                    {
                        public const string Name = "AntiSpamFilterBlackList";

                        public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0xFF99000B");

                        public static OID OID = ApplicationServer.Converters.OID.FromString("00000004ACCCA7AD084D4D11912B92BE1363967A");
                    }
                }

                public static class GreyList
                {
                    public static OID GreyListCategoryOID = ApplicationServer.Converters.OID.FromString("000000042EAEA0D7EB814685AC3AF84DF7DB2762");

                    /// <summary>
                    /// CurrentAddressRetryCountTag sits directly in GreyList with no Name or OID,
                    /// unlike the attribute classes next to it.
                    /// </summary>
                    public static TPropertyTag CurrentAddressRetryCountTag = ApplicationServer.Converters.PropertyTag.FromString("0xC2C30003");

                    public static class AntiSpamFilterGreyListingEnable
                    {
                        public const string Name = "AntiSpamFilterGreyListing";

                        public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0xFF98000B");

                        public static OID OID = ApplicationServer.Converters.OID.FromString("000000040A66D5A901EB4AF5B5BD1BDB2B3056A7");
                    }

                    public static class AntiSpamFilterGreyListingRetryCount
                    {
                        public const string Name = "AntiSpamFilterGreyListingRetryCount";

                        public readonly static TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0xFF9A0003");

                        public static OID OID = ApplicationServer.Converters.OID.FromString("00000004A43B8110A8FE46A1BA0512A111C5ECB7");
                    }
                }

                /// <summary>
                /// Белый список
                /// </summary>
                public static class WhiteList
                {
                    public static OID WhiteListCategoryOID = ApplicationServer.Converters.OID.FromString("000000047E40FC639D6C45CCA5391D9868A1F508");
                }
            }
        }
    }
}
