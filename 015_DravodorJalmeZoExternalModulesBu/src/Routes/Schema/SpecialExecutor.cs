/*
 * A fixed identifier named RouteAuthorReplacer, plus the name and identifier of the special
 * executor category.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    public static class SpecialExecutor
    {
        public static readonly DS.OID RouteAuthorReplacer = OID.FromString("000000001D228822CE06421589EE33ECCB02F2D7");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Routes.Special executor";
            /// <summary>
            /// Exposed as ID and parsed with plain OID.FromString, which works because Category
            /// declares no member named OID.
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("0000000454F13AB61C82405F9041919042EA54B7");
        }
    }
}
