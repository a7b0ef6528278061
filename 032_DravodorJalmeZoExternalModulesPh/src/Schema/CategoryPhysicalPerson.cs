/*
 * Describes the physical-person category: its full name and OID, the OID and property tag of its
 * Codifier and display-name attributes, and OIDs of predefined category entries such as veterans
 * or disability groups. Every value is a constant or a static read-only field set at type
 * initialization, reached by paths such as CategoryPhysicalPerson.Attributes.Codifier.Tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	/// <summary>
	/// Only the nested classes carry data; Category.OID is built from the same string as
	/// Objects.CategoryPhysicalPersonCategoryOID, so both fields name the same category.
	/// </summary>
	public class CategoryPhysicalPerson
	{
		/// <summary>
		/// Does nothing; instances carry no state.
		/// </summary>
		public CategoryPhysicalPerson()
		{
		}


		/// <summary>
		/// Категории физических лиц.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя (полное).
			/// </summary>
			public const string Name = "JalmeZo.Business logic.Physical person subsystem.Category physical person";

			/// <summary>
			/// OID.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004523F89B0785F4084AEF995484A06963D");
		}

		/// <summary>
		/// Атрибуты.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// The OID fields in Category and in these attribute classes spell out
			/// Dravodor.JalmeZo.ApplicationServer.Converters.OID, because a field named OID in the
			/// same class hides the OID type from simple-name lookup; Objects below declares no
			/// such field and calls OID.FromString directly.
			/// </summary>
			public static class Codifier
			{
				/// <summary>
				/// Имя (полное).
				/// </summary>
				public const string Name = "Codifier";

				/// <summary>
				/// OID.
				/// </summary>
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045AFC2BD2C1E14331B2741785852722A1");

				/// <summary>
				/// Тег.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5220001E);
			}

			
			/// <summary>
			/// Параметры отображения.
			/// </summary>
			public static class DisplayName
			{
				/// <summary>
				/// Имя (полное).
				/// </summary>
				public const string Name = "Display name";

				/// <summary>
				/// OID.
				/// </summary>
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044728D7FAD3FB466AA6AB7192C5038483");

				/// <summary>
				/// Тег.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3001001E);
			}
		}

		/// <summary>
		/// Представления объектов.
		/// </summary>
		public static class Objects
		{
			/// <summary>
			/// These entries carry only an OID, with no name or tag, and are parsed when
			/// CategoryPhysicalPerson.Objects is first accessed; each nested class has its own type
			/// initializer, so touching Category or Attributes does not parse them.
			/// </summary>
			public static readonly DS.OID WarVeteransOID = OID.FromString("00000000907B6B0AA1D1495E89B53987125D91C4");

			public static readonly DS.OID ChildrenOfWarOID = OID.FromString("00000000C70894806DFE438D8CBF3F0EA1EF3FA3");

			public static readonly DS.OID HandicappedTheGreatPatrioticWarOID = OID.FromString("00000000C70894806DFE438D8CBF3F0EA1EF3FA3");

			public static readonly DS.OID DisabledVeteransOID = OID.FromString("000000007D429BDF8B3F40AAADB90AFCD38331E8");

			public static readonly DS.OID CombatantsOID = OID.FromString("000000007D429BDF8B3F40AAADB90AFCD38331E8");

			public static readonly DS.OID VeteranLabourOID = OID.FromString("0000000055B6DC1027D54BADA3ECB179DA6779B9");

			/// <summary>
			/// Disability groups I, II and III are three separate fields with their own OID
			/// strings, not one value with a level.
			/// </summary>
			public static readonly DS.OID DisabilityGroupIOID = OID.FromString("000000046C8335177F2A449AA1FA298AE8C90B29");

			public static readonly DS.OID DisabilityGroupIIOID = OID.FromString("0000000485E5C979B1FD41B58DFF548FE1F8FBC4");

			public static readonly DS.OID DisabilityGroupIIIOID = OID.FromString("000000047DD6CBFAAD7545B1A3256D363C603E37");

			public static readonly DS.OID DisabledChildrenOID = OID.FromString("00000004A48CFEA2EDC643699F3373DCFB3FF096");

			public static readonly DS.OID SingleMothersOID = OID.FromString("000000045EE729C2363B46B0BCDEB9DDFF44EDC2");

			public static readonly DS.OID MothersHeroinesOID = OID.FromString("0000000428FC2F22182440529CF7D89B2C229678");

			public static readonly DS.OID FamiliesOID = OID.FromString("00000000D5D00104B9EB43C1B35533038A749730");

			public static readonly DS.OID PersonsAffectedByTheChernobylDisasterOID = OID.FromString("00000000EDD89DDE54A54008B39CF01EE207D24E");

			public static readonly DS.OID LiquidatorsOftheChernobylAccidentOID = OID.FromString("00000004F14F53D160B7440D8B38C5D76F83E1B9");

			public static readonly DS.OID HeroesOfUkraineOID = OID.FromString("000000003A66E364E9A143A589070DD05F23D679");

			public static readonly DS.OID HeroesOfTheSovietUnionOID = OID.FromString("0000000400E67C2E30CF422CBDB7D3B88DE649B7");

			public static readonly DS.OID HeroesOfSocialistLaborOID = OID.FromString("00000004E21F11AD45704A78804509E9461081AF");

			public static readonly DS.OID ChildrenOID = OID.FromString("000000042C9EC990AB6742209B712B0517D34ADA");

		}
	}
}
