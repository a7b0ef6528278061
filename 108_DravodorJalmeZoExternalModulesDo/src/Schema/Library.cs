/*
 * Fixed identifiers for the discussion library: its OID and its category's OID and name, with each
 * OID parsed once at type initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema
{
	public static class Library
	{
		public static DS.OID ID = OID.FromString("000000002C83D205794A48E5BC396857C70F4220");

		public static class Category
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B67B7779FE9B44ACB829EFC2B6D7E49F");
			public static readonly string Name = "JalmeZo.Document discussion.Library"; 
		}
	}
}
