/*
 * Holds only the name and identifier of the category for objects with mailing, with no attributes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class ObjectWithMailing
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Object with Mailing";
            public static readonly DS.OID ID = OID.FromString("000000044C2580D500D0443EA22FFB8D20ABB2C9");
        }
    }
}
