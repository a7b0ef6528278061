/*
 * Identifies a reporting category by its const name and readonly OID, read through Category.OID;
 * no attributes are defined for it.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class ReceivedPhisicalPersonsOfRequest
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reporting.Received phisical persons of request";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042985B67CED734987AD2A32DBC01FDFEC");
        }
    }
}
