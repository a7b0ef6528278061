/*
 * Fixed names, OIDs and property tags for the event log dictionary: five categories and three
 * attributes. Each OID is parsed once per class from a hex string by Converters.OID.FromString,
 * and each tag is parsed from its hex text by PropertyTag.FromString.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.ApplicationServer.EventLogDictionary
{
	public static class Schema
	{
		public static class Categories
		{
			public static class CategoryEventLogDictionary
			{
				public const string Name = "JalmeZo.System.Event Log.Dictionary";

				public static readonly DS.OID OID = Converters.OID.FromString("000000043F7A3B0F5109406F816DC267971DBD8E");
			}

			/// <summary>
			/// By name, the Error, Information and Warning document categories match the three
			/// EventType values.
			/// </summary>
			public static class CategoryEventLogDocumentError
			{
				public const string Name = "JalmeZo.System.Event Log.Documents.Error";

				public static readonly DS.OID OID = Converters.OID.FromString("000000049623693102A347449F5418560FFA7ABB");
			}

			public static class CategoryEventLogDocumentInformation
			{
				public const string Name = "JalmeZo.System.Event Log.Documents.Information";

				public static readonly DS.OID OID = Converters.OID.FromString("000000040E2D975481014FB39B64FD107716389E");
			}

			public static class CategoryEventLogDocumentWarning
			{
				public const string Name = "JalmeZo.System.Event Log.Documents.Warning";

				public static readonly DS.OID OID = Converters.OID.FromString("00000004FCA39FA2E0CB48258EFDA58748658679");
			}

			public static class CategoryEventLogBaseDocument
			{
				public const string Name = "JalmeZo.System.Event Log.Base document";

				public static readonly DS.OID OID = Converters.OID.FromString("00000004BFAFB2F77624401F9BDF90CD1BDE8E97");
			}
		}

		public static class Attributes
		{
			public static class EventID
			{
				public const string Name = "Event ID";

				/// <summary>
				/// Converters.OID is written in full because the field itself is named OID in this
				/// class.
				/// </summary>
				public static readonly DS.OID OID = Converters.OID.FromString("0000000469416329C53A45A99EC0A87926EBF80C");
				/// <summary>
				/// Tags here go through PropertyTag.FromString with "0x" text, unlike the
				/// FromUInt32 calls in other schema classes.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x82C1001E");
			}

			public static class Source
			{
				public const string Name = "Source";

				public static readonly DS.OID OID = Converters.OID.FromString("00000004A12271670C1643A6B13B7F60461D172C");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x82C0001E");
			}

			public static class Content
			{
				public const string Name = "Content";

				public static readonly DS.OID OID = Converters.OID.FromString("000000044B9AF77C16454BCB990F1B53F019BB9F");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0xA0BF0102");
			}
		}
	}
}
