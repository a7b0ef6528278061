
/*
 * Declares only the "Auxilary folder root" category name and its object identifier; nothing here
 * reads or writes data at run time.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class AuxilaryFolderRoot
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Auxilary folder root";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000415F15F16BF2A4448A4849BC7D378E157");
        }
    }
}
