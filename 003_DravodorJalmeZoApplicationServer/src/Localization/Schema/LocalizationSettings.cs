
/*
 * Collects the localization settings category OID, an object OID, and three attribute tags for
 * solution culture and user localization selection. Every value is static readonly or const, so
 * nothing is computed per call.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Localization.Schema
{
	public static class LocalizationSettings
	{
		public static class Category
		{
			public static readonly DS.OID CategoryOID = Converters.OID.FromString("0000000457A9E5C54D6C42F5ACE23DAF23F7BE35");
			public static readonly DS.OID ObjectOID = Converters.OID.FromString("00000000186F86A2E37F4F43A4FB71DCE5037F7C");
		}

		public static class Attributes
		{
			/// <summary>
			/// These decimal values, like 2988245022, are above int.MaxValue (2147483647), which is
			/// why the FromUInt32 overload is used.
			/// </summary>
			public static readonly DS.TPropertyTag SolutionCultureTag = Converters.PropertyTag.FromUInt32(2988245022);
			public static readonly DS.TPropertyTag LastAppliedSolutionCultureTag = Converters.PropertyTag.FromUInt32(2988310558);

			public static class DisableUserLocalizationSelection
			{
				public const string Name = "Disable user localization selection";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2988310539);
			}
		}
	}
}
