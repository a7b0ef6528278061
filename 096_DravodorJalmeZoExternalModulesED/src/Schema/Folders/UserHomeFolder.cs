/*
 * Names and identifies a user home folder category. Category here is a non-static class, and its
 * text field is called UniqueName rather than Name.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Folders
{
    public static class UserHomeFolder
    {
        public class Category
        {
            public const string UniqueName = "JalmeZo.EDMS.User home.Folder";

            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004812F380C0F2042A5BB0C384E03C77418");
        }
    }
}
