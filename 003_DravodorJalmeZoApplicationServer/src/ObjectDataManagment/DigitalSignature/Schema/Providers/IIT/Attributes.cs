
/*
 * Holds three signature-provider attributes: two URL settings and a package-format setting, with
 * two format constants grouped beside its tag.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Providers.IIT
{
	public static class Attributes
	{
		public static class URLCACertificates_p7b
        {
			public const string Name = "URL CACertificates_p7b";
			public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2152988702);
		}
		
		public static class URLCAs_json
		{
			public const string Name = "URL CAs_json";
			public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2153054238);
		}
	
		public static class DigitalSignaturePackageFormat
		{
			public const string Name = "Digital signature package format";
			/// <summary>
			/// The format values 16 and 128 are int constants, compiled directly into any caller
			/// that reads them.
			/// </summary>
			public const int EU_SIGN_TYPE_CADES_X_LONG = 16;
			public const int EU_SIGN_TYPE_CADES_X_LONG_TRUSTED = 128;
			public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(1192558595);
		}
	}
}
