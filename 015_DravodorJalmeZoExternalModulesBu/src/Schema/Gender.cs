
/*
 * Declares the "Gender" category identifier and two fixed object identifiers, Male and Female,
 * which have no property tag or name.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
	using Dravodor.JalmeZo.ApplicationServer.Converters;

	public static class Gender
	{
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Gender";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000421FC3D447692460898B527C97A2B2967");
		}

		public static class Male
		{
			/// <summary>
			/// Like GenderDictionary.Object and NumeratorDictionary.Object, these identifiers start
			/// with eight zeros rather than the 00000004 prefix of the category and attribute
			/// identifiers.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000009A6B4646D6CE4402A556853F31DE72A7");
		}

		public static class Female
		{
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000E5DE8B70FA4F43DB884899F3E5BDD4ED");
		}
	}
}
