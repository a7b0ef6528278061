using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.DigitalSignature
{
	/// <summary>
	/// Signature type category and the attributes that say what gets signed.
	/// </summary>
	public class SignatureType
	{
		public class Category
		{
			public const string Name = "JalmeZo.EDMS.DigitalSignature.DSType";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040BF4CCF75E7045388F879A7309C508B4");
		}

		public class Attributes
		{
			/// <summary>
			/// Links a signature type to the document types it applies to. It can hold several
			/// links.
			/// </summary>
			public static class FastenedTypesOfDocument
			{
				/// <summary>
				/// 
				/// Default name Fastened types of document
				/// </summary>
				public const string Name = "Fastened types of document";

				/// <summary>
				/// 
				/// Type Multivalued link
				/// Name Fastened types of document
				/// Description 
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x66621F00);
			}

			/// <summary>
			/// Sub-object records of the signature type.
			/// </summary>
			public static class SubobjectsSignature
			{
				/// <summary>
				/// 
				/// Default name Subobjects signature
				/// </summary>
				public const string Name = "Subobjects signature";

				/// <summary>
				/// 
				/// Type Sub objects
				/// Name Subobjects signature
				/// Description 
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x67601F00);
			}

			/// <summary>
			/// A set of names of the fields that are covered by the signature.
			/// </summary>
			public static class FieldsToBeSigned
			{
				/// <summary>
				/// 
				/// Default name Fields to be signed
				/// </summary>
				public const string Name = "Fields to be signed";

				/// <summary>
				/// 
				/// Type String set
				/// Name Fields to be signed
				/// Description 
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81EF101E);
			}
		}
	}
}
