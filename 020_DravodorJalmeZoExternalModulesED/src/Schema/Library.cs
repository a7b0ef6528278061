using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Расширитель категории "Библиотека".
	/// </summary>
	public class Library
	{
		/// <summary>
		/// Статические элементы библиотеки.
		/// </summary>
		public class Objects
		{
			/// <summary>
			/// Библиотека модуля.
			/// </summary>
			public static OID LibraryOID = Converters.OID.FromString("0000000036283F30C4044B6DB13C525595B4E5CF");
		}

		/// <summary>
		/// Категория "Библиотека.EDI".
		/// </summary>
		public class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string UniqueName = "JalmeZo.EDI.Library";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static readonly OID OID = Converters.OID.FromString("0000000488E97F92E83541ED99103B0694F69A5A");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public class Attributes
		{
			/// <summary>
			/// Кодовая страница.
			/// </summary>
			public class CharCode
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "CharCode";
				/// <summary>
				/// Идентификатор атрибута категории.
				/// </summary>
				public static OID OID = Converters.OID.FromString("00000004712FBB35B7E648768DA46E875D67D78E");
				/// <summary>
				/// Код свойства атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromString("0xC170001E");
			}

			/// <summary>
			/// Код владельца шаблона.
			/// </summary>
			public class TmplOwnerCode
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "TmplOwnerCode";
				/// <summary>
				/// Идентификатор атрибута категории.
				/// </summary>
				public static OID OID = Converters.OID.FromString("00000004726FC77DF03648BE847C162DE104B196");
				/// <summary>
				/// Код свойства атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromString("0xC171001E");
			}
		}
	}
}
