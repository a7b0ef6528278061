/*
 * Holds the category identifier and category name used to mark inbound digitally signed messages.
 * Name is static readonly rather than const, so it cannot appear in attribute arguments or switch
 * cases.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class InboundMessageDigitallySigned
    {
        public InboundMessageDigitallySigned()
        {
        }

        public class Category
        {
            public Category()
            {
            }

            public static readonly DS.OID OID = Converters.OID.FromString("000000047E7623D8FF764A86812D39FD759F2547");
            public static readonly string Name = "JalmeZo.System.Messaging.Inbound message.DigitallySigned";
        }
                
    }
}
