using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Profiles.Schema
{
	/// <summary>
	/// Fixed identifiers for the profile dictionary, its category and two of its attributes. Each
	/// attribute pairs a property tag with an OID. All are parsed once, at type initialization.
	/// </summary>
	public static class ProfileDictionary
	{
		public static readonly DS.OID OID = Converters.OID.FromString("00000000E150E5E08213404489C08C70618EC330");

		public static class Category
		{
			public static readonly DS.OID OID = Converters.OID.FromString("0000000452F78E2829CC4403A684A65DEC9426A9");
		}

		public static class Attributes
		{
			public static class AvailableProfiles
			{
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81AC1F00");
				public static readonly DS.OID OID = Converters.OID.FromString("000000044BA36310DBF34EE28C6B3CC3882A6EAB");
			}

			public static class GlobalDefaultProfile
			{
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x81B00F00");
				public static readonly DS.OID OID = Converters.OID.FromString("00000004D5603A0C6FD641EDA014293AD65EFD0E");
			}
		}
	}
}
