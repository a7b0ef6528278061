/*
 * Identifiers for the Signatures attribute of user folder storage: its OID, name and tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	public static class UserFoldersStorage
	{
		public static class Attributes
		{
			public static class Signatures
			{
				public static readonly DS.OID OID = Converters.OID.FromString("000000047406E0CE050445D4B9D975E35B8048DF");

				public static readonly string Name = "Signatures";
				/// <summary>
				/// FromInt32 fits here because 0x10031F00 is below int.MaxValue.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x10031F00);
			}
		}
	}
}
