/*
 * Schema constants for versioned objects: the category and the attributes for version creation
 * time, versions journal, version, version author, version tracking and description. Each
 * attribute holds a display name, a property tag parsed from a hexadecimal string and an OID
 * parsed from a plain string. All are static readonly values set when each nested class is first
 * used.
 */
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTagHelper = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema
{
	/// <summary>
	/// Inside this namespace the name Object refers to this class, so code here that means
	/// System.Object must use the object keyword or the full name.
	/// </summary>
	public static class Object
	{
		public static class Category
		{
			public readonly static OID OID = OIDHelper.FromString("000000042D9029E2AF9F4212B2087A6FAC20C9E8");
			/// <summary>
			/// Names here are static readonly rather than const, so callers read them at run time
			/// and pick up changes without being recompiled.
			/// </summary>
			public readonly static string Name = "JalmeZo.System.Versioning.Object";
		}

		public static class Attributes
		{
			public static class CreationTime
			{
				public readonly static string Name = "Version creation time";
				/// <summary>
				/// Tags here are parsed from hexadecimal strings by PropertyTagHelper.FromString.
				/// </summary>
				public readonly static TPropertyTag Tag = PropertyTagHelper.FromString("0x84390040");
				public readonly static OID OID = OIDHelper.FromString("00000004789E54C0833C4745AACF3E37D2A5E6A7");
			}


			public static class VersionsJournal
			{
				public readonly static string Name = "Versions journal";
				public readonly static TPropertyTag Tag = PropertyTagHelper.FromString("0x842A1F00");
				public readonly static OID OID = OIDHelper.FromString("000000047EDA1E0BE24543279B8CFC0FB482BE04");
			}

			public static class Version
			{
				public readonly static string Name = "Version";
				public readonly static TPropertyTag Tag = PropertyTagHelper.FromString("0x842B0003");
				public readonly static OID OID = OIDHelper.FromString("00000004EB2604CCC37F47DD98EFE8392CD21120");
			}

			public static class VersionAuthor
			{
				public readonly static string Name = "Version author";
				public readonly static TPropertyTag Tag = PropertyTagHelper.FromString("0x842C0F00");
				public readonly static OID OID = OIDHelper.FromString("00000004498A894EB0BE4C35968019C91BC0F540");
			}

			public static class TrackVersions
			{
				public readonly static string Name = "Track versions";
				public readonly static TPropertyTag Tag = PropertyTagHelper.FromString("0x842D000B");
				public readonly static OID OID = OIDHelper.FromString("00000004B586A6D5798C4048833D2A08C28AF3DF");
			}

			public static class Description
			{
				public readonly static string Name = "Description";
				public readonly static TPropertyTag Tag = PropertyTagHelper.FromString("0x3004001E");
				public readonly static OID OID = OIDHelper.FromString("00000004F795DAF6832440A7B79491ADFE0CA9FC");
			}
		}
	}
}
