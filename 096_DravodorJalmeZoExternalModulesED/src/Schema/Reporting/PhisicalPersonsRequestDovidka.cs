/*
 * Supplies only the const name and readonly OID of this requests report category; unlike
 * PhisicalPersonsRequests, it has no attribute tags or folder OID.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class PhisicalPersonsRequestDovidka
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reporting.Phisical persons request.Dovidka 2020";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004991443F79A0A47868A1DC7663C2D54F9");
        }
    }
}
