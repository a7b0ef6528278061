/*
 * Nests a ViseOfExecution group inside RoutePoint, holding the category's const name and readonly
 * OID; RoutePoint here is a plain static class, not partial.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
    public static class RoutePoint
    {
        public static class ViseOfExecution
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Routes.Vise of execution";
                public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D6C54D76072F40B79C96DF442643D23A");
            }
        }
    }
}
