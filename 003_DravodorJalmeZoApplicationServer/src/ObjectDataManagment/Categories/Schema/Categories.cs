/*
 * Static OIDs of the category schema, each parsed once by FFS.OID.FromFormattedString when the
 * class initializes. CategoryAttributeOID is the default attribute category in
 * AttributeDescription's shorter constructors. CategoryCategoryOID is the default
 * categoryCategoryOID in CategoryDescription's seven-argument constructor.
 */
using FFS = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema
{
    public static class Categories
    {
        public static readonly DS.OID CategoryObjectOID = FFS.OID.FromFormattedString("00000004 00000000 0002 0000 00 00 00 00 00 00 00 00");
        public static readonly DS.OID AttributeDisplayNameOID = FFS.OID.FromFormattedString("00000004 00000000 0001 0000 00 00 00 00 00 00 00 00");
        public static readonly DS.OID CategoryAttributeOID = FFS.OID.FromFormattedString("00000004 86593881 5D5C 48D9 8E3E B6A682FF6BA2");
        public static readonly DS.OID CategoryCategoryOID  = FFS.OID.FromFormattedString("00000004 86593891 5D5C 48D9 8E3E B6A682FF6BA2");
        public static readonly DS.OID CategoryCategoriesStorageOID = FFS.OID.FromFormattedString("00000004 865938A1 5D5C 48D9 8E3E B6A682FF6BA2");
    }
}
