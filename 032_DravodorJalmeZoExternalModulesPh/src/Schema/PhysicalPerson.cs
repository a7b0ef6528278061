/*
 * Gives the full name and OID of the physical-person category; its OID string matches
 * Objects.PhysicalPersonCategoryOID, so either field identifies the same category, and the outer
 * class itself holds no state.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	public class PhysicalPerson
	{
		public PhysicalPerson()
		{
		}


		/// <summary>
		/// Физическое лицо.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя (полное).
			/// </summary>
			public const string Name = "JalmeZo.Business logic.Physical person subsystem.Physical person";

			/// <summary>
			/// OID.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EB9DAA7E4F094EE298EB88EACB3B9A49");
		}
	}
}
