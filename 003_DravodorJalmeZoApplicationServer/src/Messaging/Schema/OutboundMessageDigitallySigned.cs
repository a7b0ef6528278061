/*
 * Holds the category identifier and category name for outbound digitally signed messages. Name is
 * static readonly, so it is not a compile-time constant.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class OutboundMessageDigitallySigned
    {
        public OutboundMessageDigitallySigned()
        {
        }

        public class Category
        {
            public Category()
            {
            }

            public static readonly DS.OID OID = Converters.OID.FromString("00000004898F6AD023FE43E6B3D2563BFA9FFC71");
            public static readonly string Name = "JalmeZo.System.Messaging.Outbound message.DigitallySigned";
        }
            
    }
}
