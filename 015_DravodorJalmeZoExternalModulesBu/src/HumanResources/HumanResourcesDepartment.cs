/*
 * Holds the fixed object identifier of the human resources department, parsed once from hex text.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources
{
    public class HumanResourcesDepartment
    {
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000000ADE93A2C975141D4B462538618A18333");
    }
}
