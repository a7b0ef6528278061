using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema
{
	/// <summary>
	/// The server's settings object, which carries the attributes of the settings categories
	/// (messaging intervals and the like). No part held its OID, the tools-menu tag or the remove-from-system tag; they are
	/// this build's own, the same as in the server's startup data (133 resources).
	/// </summary>
	public static class Settings
	{
		public readonly static DS.OID ObjectID = OID.FromString("00000000F3B2872BE2719EE6825BFC487315E059");

		public static class Category
		{
			public readonly static DS.OID OID = Converters.OID.FromString("00000004D6E3881BFD6AE54B67593DEA0F688DD4");
		}

		public static class Attributes
		{
			/// <summary>
			/// Whether clients list the additional technical tools in their Tools menu; PT_BOOLEAN.
			/// </summary>
			public static class DisplayAdditionalTechnicalToolsInToolsMenu
			{
				public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80E0000B);
			}

			/// <summary>
			/// Whether object lists offer the "remove from system" command (164); PT_BOOLEAN.
			/// </summary>
			public static class DisplayRemoveFromSystemCommand
			{
				public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80E1000B);
			}
		}
	}
}
