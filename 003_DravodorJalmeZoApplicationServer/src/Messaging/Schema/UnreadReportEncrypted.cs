/*
 * Holds only a category identifier for encrypted unread reports, parsed once on first use. No
 * category name is defined.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class UnreadReportEncrypted
    {
        public UnreadReportEncrypted()
        {
        }
        public class Category
        {
            public Category()
            {
            }

            public static readonly DS.OID OID = Converters.OID.FromString("00000004BB5A488BD8FB4D5DB8815592FFE177B7");
        }
        
    }
}
