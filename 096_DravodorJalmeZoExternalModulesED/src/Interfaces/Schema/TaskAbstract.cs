/*
 * Supplies the category OID and unique name of the abstract task type; the OID is parsed once, on
 * first access to Category.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema
{
    public class TaskAbstract
    {
        public class Category
        {
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004134D1B39FBB04458A8475DEA34828826");
            public const string UniqueName = "JalmeZo.EDMS.Task abstract";
        }
    }
}
