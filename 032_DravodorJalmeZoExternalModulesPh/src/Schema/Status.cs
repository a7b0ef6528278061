/*
 * Describes the physical-person status category: its full name and OID, the OID and tag of its
 * display-name attribute, and OIDs of the predefined status entries. All values are constants or
 * static read-only fields set at type initialization. The category OID matches
 * Objects.StatusPhysicalPersonCategoryOID, and the display-name tag 0x3001001E is the same one
 * CategoryPhysicalPerson uses, while the two display-name OIDs differ.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	public class Status
	{
		public Status()
		{
		}


		/// <summary>
		/// Статус физического лица.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя (полное).
			/// </summary>
			public const string Name = "JalmeZo.Business logic.Physical person subsystem.Status physical person";

			/// <summary>
			/// OID.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000457EC56C890F342349024E61A39A4F123");
		}

		/// <summary>
		/// Атрибуты.
		/// </summary>
		public static class Attributes
		{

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
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EAAF274E5F844F34955800646732B1CA");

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
			/// Status entries use OID.FromString without qualification because this nested class
			/// declares no member named OID; they are parsed only when Status.Objects is first
			/// accessed.
			/// </summary>
			public static readonly DS.OID SeniorsOID = OID.FromString("00000004FFEE565526BF414C9A5EE05FE25BA3BF");

			public static readonly DS.OID EmployeesOID = OID.FromString("000000047095C8BF1DE14E538064BAED4347F56A");

			public static readonly DS.OID PeasantsOID = OID.FromString("000000048B9735770FFA4158BD528647D4756667");

			public static readonly DS.OID EmployeesOfPublicSectorOID = OID.FromString("00000004DC32E1A5EBEA4C9786D19259EA39352F");

			public static readonly DS.OID StateEmployeesOID = OID.FromString("0000000419AC7EB2529848E089B36F31AE1EDF2F");

			public static readonly DS.OID MilitariesOID = OID.FromString("000000040E924C900CDC4C84A95BC2F97E169488");

			public static readonly DS.OID EntrepreneursOID = OID.FromString("00000004F5E11BAA353B40ABA2DBAA94EE6A5F82");

			public static readonly DS.OID UnemployedsOID = OID.FromString("00000004C2154249E2F049648C257B140139B142");

			public static readonly DS.OID PupilsStudentsOID = OID.FromString("000000048C220F69A5F8425A84728DA9DFC92E3C");

			public static readonly DS.OID ServingInReligiousOrganizationsOID = OID.FromString("00000004F166B401EA7F42DB9A002C5C46E19D6F");

			/// <summary>
			/// Each status is its own field with its own OID string, so a new status is one more
			/// field here and leaves the others unchanged.
			/// </summary>
			public static readonly DS.OID PersonalitiesWhoLackTheWillOID = OID.FromString("000000045029A1C55D2B4055A52F35DABD8C5E60");

		}
	}
}
