/*
 * Holds the fixed identifiers used to refer to the signature category and its three attributes.
 * Each one lives in its own nested static class. Name, OID and, for attributes, Tag are set from
 * literals when that nested class is first used. Callers read these fields instead of repeating
 * the literals, so editing a literal here changes every reference that goes through it.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema
{
	public class Signature
	{
		public static class Category
		{
			/// <summary>
			/// A const, so this text is compiled into every assembly that references it; changing
			/// it needs those assemblies rebuilt, unlike the static readonly Name fields below.
			/// </summary>
			public const string Name = "JalmeZo.Business logic.Document signature.Signature";
			/// <summary>
			/// Written with the full namespace because, inside this class, a bare OID binds to the
			/// field being declared here rather than to the imported converter type.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "0000000459A64B9B31FE4B3D997C3CFF13A8DB9B" );
		}

		public static class Attributes
		{
			public static class SignatureAuthor
			{
				public static readonly string Name = "Signature author";
				/// <summary>
				/// Tags in this file are parsed from hex text with FromString, while other schema
				/// classes build theirs from numeric literals with FromUInt32; both produce a
				/// DS.TPropertyTag.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString( "0x50B30F00" );
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "00000004233C2ED65A044189AB268456955AD85B" );
			}
			
			public static class SignatureDate
			{
				public static readonly string Name = "Signature date";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString( "0x51060040" );
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "000000042F7807E7E88A4621B76CDDEEEE6409E7" );
			}
			
			public static class Document
			{
				public static readonly string Name = "Document";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString( "0x667A0F00" );
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "000000047DCD0EF4C7E64F5994FF7D7CE2E24987" );
			}
		}
	}
}
