
/*
 * Declares the category for objects with attached files and its single attribute, identified by a
 * unique name, a numeric tag and an OID.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	public static class ObjectWithAttachedFile
	{
		public static class Category
		{
			/// <summary>
			/// As a const, this string is copied into calling assemblies at compile time, so
			/// callers must be rebuilt after it changes.
			/// </summary>
			public const string Name = "JalmeZo.System.Messaging.Object with attached file";
			public static readonly DS.OID OID = Converters.OID.FromString("00000004057372B535F340EF8838F83FDA87273B");
		}

		public static class Attributes
		{
			public static class AttachedFiles
			{
				public const string UniqueName = "Attached files";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(236134144);
				public static readonly DS.OID OID = Converters.OID.FromString("000000040E2F687488C14B5198CD088516B5C14A");
			}
		}
	}
}
