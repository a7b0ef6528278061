/*
 * Gives the category for closing manual tasks by timeout a fixed name and a readonly OID converted
 * from a hex string on first use.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
    public static class CloseManualTasksByTimeout
    {
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Routing documents.Close manual tasks by timeout";
			public static readonly DS.OID OID = Converters.OID.FromString("000000041FCD04C619B94EEBADC4004BF5295556");
		}
    }

}
