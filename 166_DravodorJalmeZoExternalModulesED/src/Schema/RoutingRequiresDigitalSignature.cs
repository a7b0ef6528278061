/*
 * Names the category meaning that sending a document on route requires its digital signature, with
 * an OID converted from hex on first use.
 */
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
	public static class RoutingRequiresDigitalSignature
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Routing documents.Send on route requires document digital signature";
            public static DS.OID ID = Converters.OID.FromString("0000000475CBFB2BD77F40068D048369AE09664F");
		}
	}
}
