
/*
 * Holds the unique name and OID of the category with dynamic fields and the name and tag of its
 * server-scripts attribute, so callers can refer to them by path instead of repeating literals.
 */
namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Schema
{
	public static class Categories
	{
		public static class CategoryWithDynamicFields
		{
			public const string UniqueName = "JalmeZo.System.Category with dynamic fields";
			public static readonly DS.OID OID = Converters.OID.FromString("0000000428FCD91310D44B0D94411A9080432F2E");

			public static class Attributes
			{
				public static class ServerScripts
				{
					public static readonly string Name = "Server scripts";
					public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x80701F00");
				}
			}
		}
	}
}
