using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema
{
	/// <summary>
	/// The server's settings object, which carries the attributes of the settings categories
	/// (messaging intervals and the like). No part held its OID or the tools-menu tag; they are
	/// this build's own.
	/// </summary>
	public static class Settings
	{
		public readonly static DS.OID ObjectID = OID.FromString("00000000FFBD06BF2A5D499EAF0920521A4117BC");

		public static class Attributes
		{
			/// <summary>
			/// Whether clients list the additional technical tools in their Tools menu; PT_BOOLEAN.
			/// </summary>
			public static class DisplayAdditionalTechnicalToolsInToolsMenu
			{
				public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80E0000B);
			}
		}
	}
}
