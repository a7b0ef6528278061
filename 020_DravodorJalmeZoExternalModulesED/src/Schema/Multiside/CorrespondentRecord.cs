using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside
{
	/// <summary>
	/// Запись корреспондента для многосторонней отправки.
	/// </summary>
	public static class CorrespondentRecord
	{
		/// <summary>
		/// Категория "Запись корреспондента для многосторонней отправки.".
		/// </summary>
		/// <version>1.1.0</version>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Multiside.Record";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static readonly OID ID = Converters.OID.FromString("00000004B97FFF8044E24B6F9F51FBF2FF5768F1");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Корреспондент.
			/// </summary>
			public static class Correspondent
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Correspondent";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x50D50F00);
			}

			/// <summary>
			/// Порядок.
			/// </summary>
			public static class Order
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Order";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x504A0003);
			}
		}
	}
}
