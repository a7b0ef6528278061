using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.DigitalSignature
{
	/// <summary>
	/// Sub-object signature category. It is used inside a signature type's sub-objects.
	/// </summary>
	public class SubobjectSignature
	{
		public class Category
		{
			public const string Name = "JalmeZo.EDMS.DigitalSignature.Subobject signature";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000472D8B20C4C21449E90FBA0816688D612");
		}

		public class Attributes
		{
			/// <summary>
			/// Names which attributes of sub-objects are signed.
			/// </summary>
			public static class AttributesForSubobjects
			{
				/// <summary>
				/// 
				/// Default name Attributes for subobjects
				/// </summary>
				public const string Name = "Attributes for subobjects";

				/// <summary>
				/// 
				/// Type Character
				/// Name Attributes for subobjects
				/// Description 
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x67FE1F00);
			}

			/// <summary>
			/// Links a sub-object signature back to a signature type.
			/// </summary>
			public static class SignatureType
			{
				/// <summary>
				/// 
				/// Default name Signature type
				/// </summary>
				public const string Name = "Signature type";

				/// <summary>
				/// 
				/// Type Link
				/// Name Signature type
				/// Description 
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x67FF0F00);
			}
		}
	}
}
