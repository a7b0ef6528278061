
/*
 * Names the category for a user view stored in an object and gives its OID; no attributes are
 * declared.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
    public class StoredUserView
    {
        public static class Category
        {
            public const string Name = "JalmeZo.System.Views.Stored in object user view";
            public static readonly DS.OID OID = Converters.OID.FromString("00000004F113EC0EDA464DE2A4BE47940FFAB033");
        }

    }
}
