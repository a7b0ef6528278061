/*
 * Holds only a category identifier for digitally signed unread reports, parsed once on first use.
 * No category name sits beside it.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class UnreadReportDigitallySigned
    {
        public UnreadReportDigitallySigned()
        {
        }


        public class Category
        {
            public Category()
            {
            }

            public static readonly DS.OID OID = Converters.OID.FromString("0000000470826EF361F44381807405DC42F0DD62");
        }
        
    }
}
