using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Расширитель категории "Документ (исходящий)".
	/// </summary>
	public static class DocumentOutgoing
	{
		/// <summary>
		/// Категория "Документ (исходящий)".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Outgoing.Document";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			/// <version>2.4.0</version>
			public static OID ID = Converters.OID.FromString("0000000453EFA662FED94F509E5A5B8DCF3AD60F");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Записи ПТАХ отправки.
			/// </summary>
			public static class Records
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "PTAH send records";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x8C3E1F00);
			}

			/// <summary>
			/// Статус передачи.
			/// </summary>
			public static class SubmissionStatus
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Submission status";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xE020001E);
			}
		}
	}
}
