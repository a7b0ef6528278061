
/*
 * Defines the mailing category and its single Mailing attribute, each identified by a unique name,
 * with a tag and an OID for the attribute.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	public static class ObjectWithMailing
	{
		public static class Category
        {
            public const string UniqueName = "JalmeZo.System.Messaging.Object with Mailing";
			public static readonly DS.OID CategoryOID = Converters.OID.FromString("000000043804FEA6AD0643DAA735C83E5FA69CA3");
        }

		public static class Attributes
		{
			public static class Mailing
            {
				public const string UniqueName = "Mailing";
				/// <summary>
				/// The hex literal 0x85211F00 is above int.MaxValue, so only the FromUInt32
				/// overload accepts it without an explicit cast.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x85211F00);
                public static readonly DS.OID OID = Converters.OID.FromString("00000004F1C0ED75206D49328357C6B98806E48C");
            }
		}
	}
}
