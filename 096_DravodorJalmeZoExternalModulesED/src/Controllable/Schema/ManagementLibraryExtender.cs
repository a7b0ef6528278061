/*
 * Exposes one category's const name and its OID; the OID is parsed once by OID.FromString when
 * Category is first initialized.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    public static class ManagementLibraryExtender
    {
        public static class Category 
        {
            public const string Name = "JalmeZo.EDMS.EDMS library.Controllable management";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000472F784BA8D554E129422ACF0C1D97BB7");
        }
    }
}
