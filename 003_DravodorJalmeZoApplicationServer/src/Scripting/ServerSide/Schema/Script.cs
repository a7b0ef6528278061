/*
 * Schema identifiers for scripts: a category OID and unique name, plus Debug and References
 * attributes given as property tags. Debug also carries an OID and unique name. Debug's tag is
 * built from an integer, References' tag from a hex string.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema
{
	public class Script
	{
		public class Category
		{
			public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000442F54979E55A4F98AB6D5B3E1D1CFA90");
			public const string UniqueName = "JalmeZo.System.Scripting.Script";
		}

		public class Attributes
		{
			public class Debug
			{
				public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004FB3FB1FB50B8404CBF9D71EE6A1D6853");
				public static readonly DS.TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromInt32(0x501c000b);
				public const string UniqueName = "Debug";
			}
			public class References
			{
				public static readonly DS.TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromString("0x501B101E");
			}
		}
	}
}
