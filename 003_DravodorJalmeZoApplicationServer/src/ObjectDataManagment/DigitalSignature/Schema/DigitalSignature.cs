
/*
 * Declares two related categories: one for a single digital signature object and one for objects
 * that hold a collection of signatures. The signature category names its author, acting author,
 * signed object, the signed object's attribute and display-name lists, the signature data, a
 * separate signature file and a third-party signer. Every tag is parsed at run time from a "0x"
 * hex string, so a malformed string fails only when its nested class is first used.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema
{
	public static class DigitalSignature
	{
		public static class Category
		{
			public const string Name = "JalmeZo.System.Data.Digitial signature.Object digitial signature";
			public static readonly DS.OID OID = Converters.OID.FromString("00000004F2D8682FBC2F40EC95F73AC57AB5080C");
		}
		
		public static class Attributes
		{
			/// <summary>
			/// Names here mix static readonly strings with const ones (SeparateSignatureFile,
			/// ThirdPartySigner); only the const ones are copied into callers at compile time and
			/// need a caller rebuild after a change.
			/// </summary>
			public static class SignatureAuthor
			{
				public static readonly string Name = "Signature author";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x80100F00");
			}
			
			public static class SignedObjectAttributes
			{
				public static readonly string Name = "Signed object attributes";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x8012101E");
			}
			
			public static class SignedObjectAttributesDisplayNames
			{
				public static readonly string Name = "Signed object displayed attributes";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x8014101E");
			}
			
			public static class SignedObject
			{
				public static readonly string Name = "Signed object";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x80110F00");
			}
			
			public static class Signature
			{
				public static readonly string Name = "Signature";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x80130102");
			}
			
			public static class SignatureActingAuthor
			{
				public static readonly string Name = "Acting author";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x46020F00");
			}
			
			public static class SeparateSignatureFile
			{
				public const string Name = "Separate signature file";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x8016001E");
			}
			
			public static class ThirdPartySigner
			{
				public const string Name = "Third party signer";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x80CC001E");
			}
		}
	}
	
	/// <summary>
	/// This category has a single attribute, DigitalSignatures, and its own category OID, separate
	/// from the signature category's.
	/// </summary>
	public static class ObjectWithDigitalSignatures
	{
		public static class Category
		{
			public const string Name = "JalmeZo.System.Data.DigitalSignature.Object with digital signatures";
			public static readonly DS.OID OID = Converters.OID.FromString("00000004CF0E81EBD0B44B7CA35B7130E6526609");
		}
		
		public static class Attributes
		{
			public static class DigitalSignatures
			{
				public static readonly string Name = "Object digital signatures";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromString("0x800F1F00");
			}
		}
	}
}
