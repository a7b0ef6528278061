/*
 * Exposes one fixed OID, parsed from a constant string when the class is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema
{
    public static class OperatorsGroup
    {
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004ACA15B2CDF644AFF8E48D8F8D48A7508");
    }
}
