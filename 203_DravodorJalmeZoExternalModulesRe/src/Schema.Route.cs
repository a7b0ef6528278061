/*
 * Category name and OID for routes. The OID is parsed from its string when the Category class is
 * first used.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class Route
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Route";
            public readonly static DS.OID OID = fdaci::OID.FromString("00000004FED581FD9BD049DDA8B8986F0F1286F8");
        }
    }
}
