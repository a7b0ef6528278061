/*
 * Holds one static OID, CategoriesStorageOID, parsed once from a formatted string by
 * FFS.OID.FromFormattedString.
 */
using FFS = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema
{
    public static class Objects
    {
        public static readonly DS.OID CategoriesStorageOID = FFS.OID.FromFormattedString("00000004 00000000 0000 0000 0000 000000000000");
    }
}
