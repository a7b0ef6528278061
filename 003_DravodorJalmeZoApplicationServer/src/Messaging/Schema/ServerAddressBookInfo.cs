/*
 * Describes the schema for address-book server info: a category name and identifier, plus
 * attributes that each carry a Name, an OID and a Tag. Some tags are parsed from hexadecimal
 * strings. Others are built directly from a DS property-type constant and a 16-bit property ID.
 * Every Tag field here is a non-readonly static that can be replaced at runtime.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public abstract class ServerAddressBookInfo
    {
        protected ServerAddressBookInfo()
        {
        }

        public static class Category
        {
            public const string Name = "JalmeZo.Messaging.AddressBookServerInfo";
            public static readonly DS.OID OID = Converters.OID.FromString("00000004B5B00F253EFF416D83E534DC37BDAF3B");
        }

        /// <summary>
        /// Abstract with a protected constructor, so it cannot be instantiated and serves only to
        /// hold the nested attribute classes.
        /// </summary>
        public abstract class Attributes
        {
            protected Attributes()
            {
            }
     
                  
            public static class DnsServerName
            {
                /// <summary>
                /// This name constant is "ServerName", although the holder class is DnsServerName.
                /// </summary>
                public const string Name = "ServerName";
                public static readonly DS.OID OID = Converters.OID.FromString("000000041AB736548AF344F297EE2B3CCAAE15EC");
                /// <summary>
                /// The ID is above short.MaxValue, so the cast must be unchecked. For example,
                /// 0x81AB (33195) wraps to -32341 and keeps the same 16 bits.
                /// </summary>
                public static TPropertyTag Tag = new TPropertyTag((short)DS.ptString8.ConstVal, unchecked((short)0x81AB));                
            }
            public static class FABsVersion
            {
                public const string Name = "FABsVersion";
                public static readonly DS.OID OID = Converters.OID.FromString("00000004224A34914C7D419AABE4BA03E81BC50E");
                public static TPropertyTag Tag = PropertyTag.FromString("0x81AD0003");
                    
                
            }
            public static class SyncStatus
            {
                public const string Name = "SyncStatus";
                public static readonly DS.OID OID = Converters.OID.FromString("0000000470D98428742F4914BEDA790FAF6DC669");
                /// <summary>
                /// Built from the ptI2 type constant, unlike the string-typed tags built the same
                /// way beside it.
                /// </summary>
                public static TPropertyTag Tag = new TPropertyTag((short)DS.ptI2.ConstVal, unchecked((short)0x8034));
            }

            public static class IgnoreAllRequests
            {
                public const string Name = "IgnoreAllRequests";
                public static readonly DS.OID OID = Converters.OID.FromString("00000004812E5A5248E842CD917CCA7F3EE46864");
                public static TPropertyTag Tag = PropertyTag.FromString("0x8159000B");
            }

            public static class SynchronizationCookie
            {
                public const string Name = "SynchronizationCookie";
                public static readonly DS.OID OID = Converters.OID.FromString("00000004F38AE926DE814A7AB58810235C414DAA");
                /// <summary>
                /// The current cookie uses ID 0x8036 and the previous one uses 0x8035. Both are
                /// built from the ptString8 type constant.
                /// </summary>
                public static TPropertyTag Tag = new TPropertyTag((short)DS.ptString8.ConstVal, unchecked((short)0x8036));
            }
            public static class SynchronizationCookiePrevious
            {
                public const string Name = "SynchronizationCookiePrevious";
                public static readonly DS.OID OID = Converters.OID.FromString("000000043E65271ADAB0489593878CFE777F3A86");
                public static TPropertyTag Tag = new TPropertyTag((short)DS.ptString8.ConstVal, unchecked((short)0x8035));
            }
            
            public static class LicenseID
            {
                public const string Name = "LicenseID";
                public static readonly DS.OID OID = Converters.OID.FromString("00000004C8275EB555A7437C8933FDBF13DED022");
                public static TPropertyTag Tag = new TPropertyTag((short)DS.ptString8.ConstVal, unchecked((short)0x8038));
            }
        }
    }
}
