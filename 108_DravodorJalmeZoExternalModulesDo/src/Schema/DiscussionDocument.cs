/*
 * Fixed identifiers for the discussion document: its form name, its category OID and unique name,
 * and the OIDs, property tags and names of its Discussion and Last message time attributes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema
{
	public static class DiscussionDocument
	{
		public static string UniqueFormName = "DocumentDiscussionInplaceContainerForm";

		public static class Category
		{
			/// <summary>
			/// Each OID is parsed once, at type initialization, from a fixed hex string.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D5F9BD1DF38A4BAEB401B9343BBBB79B");
			public static readonly string UniqueName = "JalmeZo.Document discussion.Document";
		}

		public static class Attributes
		{
			public static class Discussion 
			{
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046579FD170F2745259A2B822D21120BED");
				/// <summary>
				/// The tag is built from a fixed unsigned 32-bit value by PropertyTag.FromUInt32.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2303656194);
				public const string Name = "Discussion";
			}

			public static class LastMessageTime
			{
				/// <summary>
				/// Unlike Discussion, LastMessageTime has only a tag and a name, with no OID.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2150498368);
				public const string Name = "Last message time";
			}
		}
	}
}
