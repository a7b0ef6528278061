using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside
{
	/// <summary>
	/// Категория "Единица хранения для многосторонней отправки".
	/// </summary>
	/// <version>1.1.0</version>
	public static class Document
	{
		/// <summary>
		/// Категория "Единица хранения для многосторонней отправки".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Outgoing.Multiside.Document";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static readonly OID ID = Converters.OID.FromString("0000000422A064D1E0E54FF2A46EF7DBF1D76E42");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Корреспонденты для многосторонней отправки.
			/// </summary>
			public static class Records
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "EDI multiside records";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x66441F00);
			}
		}
	}
}
