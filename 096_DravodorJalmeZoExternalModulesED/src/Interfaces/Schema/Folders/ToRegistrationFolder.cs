/*
 * Supplies the category OID and unique name for the registration inbox folder; the OID is parsed
 * once, on first access to Category.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders
{
    public class ToRegistrationFolder
    {
        public class Category
        {
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004560C59E39AD44546826A9F75922AE794");//Папка "К регистрации"
            public const string UniqueName = "InboxFolderForRegistration";
        }
    }
}
