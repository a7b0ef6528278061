namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema
{
	/// <summary>
	/// Schema identifiers for the script dictionary category and its attributes.
	/// </summary>
	public class Dictionary
	{
		public class Category
		{
			public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000049E1FE0AF1C6F4FFA977373A834692229");
			public const string UniqueName = "JalmeZo.System.Scripting.Dictionary";
		}

		/// <summary>
		/// Wrapper object for the dictionary, holding any number of scripts
		/// </summary>
		public class Object
		{
			public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000006B2CAFC7265F4C33A172DB7700DE2DE5");
		}

		public class Attributes
		{
			/// <summary>
			/// A list of scripts accessible in a given domain
			/// </summary>
			public class Scripts
			{
				public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000046A808677ADFE411195D0FC8240628204");
				/// <summary>
				/// Property tag for the Scripts attribute of a dictionary.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromInt32(0x50141f00);
				public const string UniqueName = "Scripts";
			}
		}
	}
}
