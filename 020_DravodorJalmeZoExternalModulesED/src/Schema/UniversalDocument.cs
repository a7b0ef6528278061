using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Расширитель категории "Универсальный документ".
	/// </summary>
	public class UniversalDocument
	{
		/// <summary>
		/// Категория "Универсальный документ".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Universal.Document";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("00000004D8AD9E2284524E5DB76B150F97565245");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Обобщённые реквизиты.
			/// </summary>
			public static class DocSum
			{
				/// <summary>
				/// Attribute that holds the universal document's summary details; its name and tag
				/// must match the designer.
				/// </summary>
				public const string Name = "DOCSUM";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC1900006);
			}
		}
	}
}
