/*
 * Holds the OID of the object display name attribute, parsed once from a fixed hex string.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;



namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema
{
    public static class Attributes
    {
        public static DS.OID ObjectDisplayName	=	OID.FromString("0000000400000000000100000000000000000000");
    }
}
