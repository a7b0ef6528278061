
/*
 * Gives the profile category OID and two attribute tags, Body and AutoHideHiddenContainers, with
 * no names attached; each tag is parsed from a hex string when its nested class is first used.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Profiles.Schema
{
	public static class Profile
	{
		public static class Category
		{
			public static readonly DS.OID OID = Converters.OID.FromString("0000000408FC2B2EFBEA4BF1978790EC2187B768");
		}
		
		public static class Attributes
		{
			public static class Body
			{
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x81AE0102");
			}
			
			public static class AutoHideHiddenContainers
			{
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0xC48D000B");
			}
		};
	}
}
