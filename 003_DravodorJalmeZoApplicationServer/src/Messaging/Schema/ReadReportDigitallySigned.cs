/*
 * Holds only a category identifier for digitally signed read reports. Unlike the inbound and
 * outbound message classes, there is no category name.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class ReadReportDigitallySigned
    {
        public ReadReportDigitallySigned()
        {
        }

        public class Category
        {
            public Category()
            {
            }

            public static readonly DS.OID OID = Converters.OID.FromString("00000004DF56C21B62F34B9F803FBCCF58A6BBAA");
        }

        
    }
}
