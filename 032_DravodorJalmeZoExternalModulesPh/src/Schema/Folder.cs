using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	/// <summary>
	/// Identifiers for the folder category of the natural-person subsystem.
	/// </summary>
	public class Folder
	{
		/// <summary>
		/// The instance carries no state; all members are static.
		/// </summary>
		public Folder()
		{
		}


		/// <summary>
		/// Категория пакета.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя (полное).
			/// </summary>
			public const string Name = "JalmeZo.Business logic.Physical person subsystem.Physical person.Folder";

			/// <summary>
			/// OID.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004135D06315A20454BA64DB50910051626");
		}

		/// <summary>
		/// Атрибуты.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Статьи.
			/// </summary>
			public static class Records
			{
				/// <summary>
				/// Имя (полное).
				/// </summary>
				public const string Name = "Records";

				/// <summary>
				/// Тег.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
			}
		}
	}
}
