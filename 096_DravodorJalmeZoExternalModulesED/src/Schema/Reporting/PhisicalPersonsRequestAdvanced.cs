/*
 * Provides the const name and readonly OID of the advanced variant of a requests report category;
 * it declares no attributes or folder identifiers.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class PhisicalPersonsRequestAdvanced
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reporting.Phisical persons request (Advanced)";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000410CBBF8475E94439B25C8A15651B1A9A");
        }
    }
}
