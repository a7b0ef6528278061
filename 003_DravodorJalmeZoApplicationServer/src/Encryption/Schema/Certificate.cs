using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Encryption.Schema
{
	/// <summary>
	/// Schema classes for Certificates
	/// </summary>
	public abstract class Certificate
	{
		/// <summary>
		/// Class that represents Category-specific constants
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// OID for the Certificate category
			/// </summary>
			public static readonly DS.OID OID = Converters.OID.FromString("0000000442F63F547BC74A6E99DB58D8BBD5BB5E");

			/// <summary>
			/// Name for the Certificate category
			/// </summary>
			public static readonly string Name = "JalmeZo.System.Data.Encryption.Certificate";
		}

		/// <summary>
		/// Class that represents Attribute-specific constants
		/// </summary>
		public static class Attributes
		{

			/// <summary>
			/// Class that represents Attribute-specific constants
			/// </summary>
			public class ID
			{
				/// <summary>
				/// Name of the ID attribute.
				/// </summary>
				public const string Name = "ID";
				
				/// <summary>
				/// OID for the ID attribute.
				/// </summary>
				public static readonly DS.OID OID = Converters.OID.FromString("00000004239E36B6ACB74CF3B817DD762FA30148");
				
				/// <summary>
				/// Tag id for the ID attribute.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x83D8001E);
			}

			/// <summary>
			/// Class that represents Attribute-specific constants
			/// </summary>
			public class Type
			{
				/// <summary>
				/// Name of the Type attribute.
				/// </summary>
				public const string Name = "Type";

				/// <summary>
				/// OID for the Type attribute.
				/// </summary>
				public static readonly DS.OID OID = Converters.OID.FromString("000000048A767EBC840C4B4F9A96509602C9DAD6");

				/// <summary>
				/// Tag id for the Type attribute.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x83DA001E);
			}

		}
	
		/// <summary>
		/// Prevent instantiation.
		/// </summary>
		protected Certificate()
		{
		}


	}
}
