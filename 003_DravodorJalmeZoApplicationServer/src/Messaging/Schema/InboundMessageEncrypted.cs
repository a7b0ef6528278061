/*
 * Holds the category identifier and category name for inbound encrypted messages. Name is static
 * readonly, so it is not a compile-time constant.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class InboundMessageEncrypted
    {
        public InboundMessageEncrypted()
        {
        }

        public class Category
        {
            public Category()
            {
            }

            public static readonly DS.OID OID = Converters.OID.FromString("0000000499030DD87C6E48248A476B94BD47565C");
            public static readonly string Name = "JalmeZo.System.Messaging.Inbound message.Encrypted";
        }
        
    }
}
