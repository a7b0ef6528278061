using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{

	/// <summary>
	/// Holds the category and attribute identifiers shared by incoming documents. The Name strings
	/// and tags must stay in step with the designer and the .rc declarations, or lookups by either
	/// will miss.
	/// </summary>
	public class BaseDocumentIncoming
	{
		/// <summary>
		/// Категория.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Incoming.BaseDocument";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("0000000491AEB9D8B5DD4F8989481B2D53805240");
		}

		/// <summary>
		/// Атрибуты категории.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Регистрационный номер документа-источника.
			/// </summary>
			public static class RegNumberSource
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере/.rc файле.
				/// </summary>
				public const string Name = "PR_REGNUMBER_SOURCE";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x50D6001E);
			}

			/// <summary>
			/// Дата регистрации документа-источника.
			/// </summary>
			public static class RegDateSource
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере/.rc файле.
				/// </summary>
				public const string Name = "EDMS_FIELD_CREATION_DATE_SOURCE";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x51050040);
			}
		}
	}
}
