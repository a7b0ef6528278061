/*
 * Category name and OID for route points. The alias inside the namespace starts with global:: so
 * it always binds to the root Dravodor namespace.
 */
namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    using fdaci = global::Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Точка с заявкой, через которую проходит заявка.
    /// </summary>
	public static class RoutePoint
	{
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Route point";
            public readonly static DS.OID OID = fdaci::OID.FromString("00000004B926E4DE6A5D46BCBEEA0378CAD6E127");
        }
    }
}
