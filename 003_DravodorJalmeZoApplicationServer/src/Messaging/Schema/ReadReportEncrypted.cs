/*
 * Holds only a category identifier for encrypted read reports. No category name is defined
 * alongside it.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class ReadReportEncrypted
    {
        public ReadReportEncrypted()
        {
        }

        public class Category
        {
            public Category()
            {
            }

            public static readonly DS.OID OID = Converters.OID.FromString("00000004B56DFCBCCBF04F16B5287847B19C1848");
        }

        
    }
}
