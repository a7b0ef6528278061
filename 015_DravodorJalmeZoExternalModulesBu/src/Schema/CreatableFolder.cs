/*
 * Holds only the name and identifier of the category for folders that users can create, with no
 * attribute tags.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class CreatableFolder
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.User creatable folder";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EA2C86A62ADC4F2F85E7478C774F9D4D");
        }
    }
}
