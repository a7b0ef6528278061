using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Расширитель категории "Тип документа".
	/// </summary>
	public class DocumentTypeExtender
	{
		/// <summary>
		/// Категория "Тип документа".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Document type";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("000000041CC851A1A136414F99024C609E90A4C3");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Код шаблона.
			/// </summary>
			public static class TemplateCode
			{
				/// <summary>
				/// The name must match the designer's attribute name, and the tag is the property
				/// it is read from.
				/// </summary>
				public const string Name = "Template code";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9050001E);
			}

			/// <summary>
			/// Коды шаблонов для конвертации типа в категорию (обратной конвертации нет).
			/// </summary>
			/// <version>1.1.0</version>
			public static class TemplateCodesForCategoryConvertation
			{
				/// <summary>
				/// Rule is one way only: the template codes turn a type into a category, and
				/// nothing converts back.
				/// </summary>
				public const string Name = "Template codes for category convertation";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x4F92101E);
			}

			/// <summary>
			/// Уникальные имена полей для автоматической конвертации типа в категорию (обратной конвертации нет).
			/// </summary>
			/// <version>1.1.0</version>
			public static class UniqueFieldNames
			{
				/// <summary>
				/// The field names drive the automatic type to category conversion, which is one
				/// way only like the codes above.
				/// </summary>
				public const string Name = "Unique field names";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9051101E);
			}

			/// <summary>
			/// Версия шаблона.
			/// </summary>
			public static class TemplateVersion
			{
				/// <summary>
				/// Kept next to the template code so that the code and its version are read from
				/// the same type record.
				/// </summary>
				public const string Name = "Template version";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9052001E);
			}

			/// <summary>
			/// Код владельца шаблона.
			/// </summary>
			public static class EDRPOUTemplateOwner
			{
				/// <summary>
				/// The template owner code for this document type.
				/// </summary>
				public const string Name = "EDRPOU template owner";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9053001E);
			}

			/// <summary>
			/// Использовать универсальный шаблон.
			/// </summary>
			/// <version>1.1.0</version>
			public static class UseUniversalTemplate
			{
				/// <summary>
				/// Flag attribute of the document type.
				/// </summary>
				public const string Name = "Use universal template";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9054000B);
			}

			/// <summary>
			/// Для принятия требуется регистрация.
			/// </summary>
			/// <version>1.1.0</version>
			public static class AcceptanceRequiresRegistration
			{
				/// <summary>
				/// The name string differs from the class name ("Accept" rather than "Acceptance");
				/// lookups by name must use the string as written.
				/// </summary>
				public const string Name = "Accept requires registration";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5C8F000B);
			}
		}
	}
}
