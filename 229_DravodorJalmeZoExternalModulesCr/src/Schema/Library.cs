/*
 * Holds fixed schema identifiers for the crypto certificates center library: its object ID, its
 * category, and its revoked certificates URL attribute, each built when its class is first used.
 */
namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

	public static class Library
	{
		public static DS.OID ObjectID = OID.FromString("000000004EE0C844A9CB41B088675EBF4686AD5F");

		public static class Category
		{
			public const string Name = "JalmeZo.Crypto certificates center.Library";
			
			public static DS.OID ID = OID.FromString("000000040F8FFC81DBB84E18A130B610AD0EC5AF");
		}

		public static class Attributes
		{
			public static class RevokedCertificatesUrl
			{
				public const string Name = "Revoked certificates url";

				/// <summary>
				/// The attribute's property tag is built from a fixed 32-bit value.
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8043001E);
			}
			
		}
	}
}
