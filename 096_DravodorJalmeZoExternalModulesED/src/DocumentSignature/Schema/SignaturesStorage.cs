/*
 * Holds the identifiers for the signature storage category, its entry storage object and its
 * Entries attribute, each set from a literal when its nested class is first used, in the same
 * layout as the signature schema plus an Objects group.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema
{
	public class SignaturesStorage
	{
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Document signature.Signatures storage";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "000000047DB57C28F09F4911B62601A5683B7698" );
		}
		public static class Objects
		{
			/// <summary>
			/// A bare OID works here because neither Objects nor SignaturesStorage declares a
			/// member of that name, so the name reaches the imported converter type.
			/// </summary>
			public static readonly DS.OID EntryStorage = OID.FromString( "00000000F0DCEF2517B84B00AA35E78D6E4D976C" );
		}

		public static class Attributes
		{
			public static class Entries
			{
				public static readonly string Name = "Entries";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString( "0x80591F00" );
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "00000004DC0A1CAD01F14FE68167F64E34613A28" );
			}
		}
	}
}
