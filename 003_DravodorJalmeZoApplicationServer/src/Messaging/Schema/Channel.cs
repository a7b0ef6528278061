/*
 * Describes the stored schema for channel objects: a category name and identifier, then
 * per-attribute names, tags and mostly identifiers. AllTags gathers the nine attribute tags into
 * one array. Each nested attribute class is a separate type with its own static initialization.
 * Reading its Tag while AllTags is built therefore initializes it first, whatever the order of
 * declaration.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Abstract with a protected constructor, so it serves as a base for derived schemas such as
    /// SeverProtocol.Channel rather than being instantiated.
    /// </summary>
    public abstract class Channel
    {
        protected Channel()
        {
        }

        public static class Category
        {
            public const string Name = "JalmeZo.Messaging.Transports.Channel";
            public static readonly DS.OID OID = Converters.OID.FromString("00000004FF78102DDB664DD3BA247FD1E7CEAE07");            
        }

        public static class Attributes
        {
            /// <summary>
            /// The array order is not the declaration order; ChannelCertificate comes first. Not
            /// readonly, and its elements can be changed, so every reader sees any change. A new
            /// attribute is left out of AllTags until it is added here.
            /// </summary>
            public static TPropertyTag[] AllTags = new TPropertyTag[] {
                                        Attributes.ChannelCertificate.Tag,
                                        Attributes.ChannelType.Tag,
                                        Attributes.Port.Tag,
                                        Attributes.UseIpv6.Tag,
                                        Attributes.NetworkInterface.Tag,
                                        Attributes.SocketConnectionTimeout.Tag,
                                        Attributes.FQDN.Tag,
                                        Attributes.Enabled.Tag,
                                        Attributes.MaximumAllowedConnectionsFromOneHostInOneTime.Tag
            };
            public static class Port
            {
                public const string Name = "Port";
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x801F0003");

                /// <summary>
                /// The OID fields are plain static fields, while Tag is readonly.
                /// </summary>
                public static DS.OID OID = Converters.OID.FromString("000000040AF94289E5264F65B62615E51E7F6ED7");
            }
            public static class ChannelType
            {
                public const string Name = "ChannelType";
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x801E0002");
                public static DS.OID OID = Converters.OID.FromString("0000000472EBA0456AAB4E32BE8CEA29C745E8AB");
            }
            public static class ChannelCertificate
            {
                public const string Name = "ChannelCertificate";
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x8019001E");
                public static DS.OID OID = Converters.OID.FromString("00000004977A098B6CDE456F9BE2B548DE56A3B8");
            }                        
            public static class UseIpv6
            {
                public const string Name = "UseIpv6";

                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x844B000B");
                public static DS.OID OID = Converters.OID.FromString("000000041065EC95EA5F4FD4A8C8985D7C096541");
            }
            public static class NetworkInterface
            {
                public const string Name = "NetworkInterface";

                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x844D001E");
                public static DS.OID OID = Converters.OID.FromString("0000000467E71D6809354B03B27330FEB8C769BF");
            }
            public static class SocketConnectionTimeout
            {
                /// <summary>
                /// This Name contains spaces, unlike the other attribute names.
                /// </summary>
                public const string Name = "Socket connection timeout";
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x81920003");
                public static DS.OID OID = Converters.OID.FromString("000000047DD474C5600C47DEB066925EADA2009D");
            }            
            public static class FQDN
            {
                public const string Name = "FQDN";
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x8193001E");

                public static DS.OID OID = Converters.OID.FromString("00000004908F70EE32134734A899C70BE5AADEDF");
            }
            /// <summary>
            /// Enabled and MaximumAllowedConnectionsFromOneHostInOneTime have a Name and Tag but no
            /// OID.
            /// </summary>
            public static class Enabled
            {
                public const string Name = "Enabled";
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x8545000B");
            }
            public static class MaximumAllowedConnectionsFromOneHostInOneTime
            {
                public const string Name = "MaximumAllowedConnectionsFromOneHostInOneTime";
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0xAA000003");              
            }         

            
        }
    }
}
