/*
 * Holds only the name and identifier of the category for folders with extended properties, with no
 * attribute tags.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class FolderWithProperties
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Folder with extended properties";
            public static DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D43E2802F4944A5B9D869484464DD719");
        }
    }
}
