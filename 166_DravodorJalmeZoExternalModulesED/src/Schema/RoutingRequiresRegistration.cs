/*
 * Names the category meaning that sending a document on route requires its registration, with an
 * OID converted from hex on first use.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
	public static class RoutingRequiresRegistration
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Routing documents.Send on route requires document registration";
            public static DS.OID ID = Converters.OID.FromString("0000000415032D4017BE459389E17F12DEF03C84");
		}
	}
}
