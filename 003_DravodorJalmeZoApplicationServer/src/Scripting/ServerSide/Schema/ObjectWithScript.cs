
/*
 * Supplies the OID of the object-with-script category and the tag of its Script attribute, which
 * is parsed from a hex string on first access.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema
{
	public static class ObjectWithScript
	{
		public static class Category
		{
			public static readonly DS.OID OID = Converters.OID.FromString("00000004365DB5C6A2724C718E164B47C43673F6");
		}
		
		public static class Attributes
		{
			public static class Script
			{
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x801B0F00");
			}
		}
	}
}
