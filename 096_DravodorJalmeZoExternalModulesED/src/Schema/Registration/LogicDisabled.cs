/*
 * Holds the const name and readonly OID of the registration-logic-disabled category, with no
 * attributes; callers identify the category by its ID field.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Registration
{
    public static class LogicDisabled
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Registration logic disabled";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000452A4B17C4E9149959A4D6AFA488F66AE");
        }
    }
}
