/*
 * Holds the fixed object identifier of the user dictionary, parsed once from hex text.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources
{
    public class UserDictionary
    {
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000000BDA8D091A0AD462B8264065C6FFB760A");
    }
}
