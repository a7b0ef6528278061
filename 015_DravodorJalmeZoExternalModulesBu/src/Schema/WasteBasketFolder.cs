
/*
 * Holds the "Wastebasket folder" category name and an identifier field named ID instead of OID.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class WasteBasketFolder
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Home.Wastebasket folder";
            /// <summary>
            /// Code expecting a Category.OID field, as in the other schema classes, will not find
            /// one here, because the identifier is Category.ID.
            /// </summary>
            public static DS.OID ID = OID.FromString("0000000430A413A5E7A94514B83A4ED3F29473DE");
        }
    }
}
