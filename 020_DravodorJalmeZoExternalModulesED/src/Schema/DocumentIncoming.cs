using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Identifiers of the incoming document category. Some tags here are built by FromString and
	/// others by FromUInt32, and EDMS_FIELD_KORRESPONDENT uses the same number as
	/// Multiside.CorrespondentRecord.Correspondent, so a change to one should be checked against
	/// the other.
	/// </summary>
	public class DocumentIncoming
	{
		/// <summary>
		/// Категория.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Incoming.Document";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("00000004AE7A411EAF3D493C8E26840CFEE8C8B4");
		}

		/// <summary>
		/// Атрибуты категории.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// ResultUniqueFileName.
			/// </summary>
			public static class ResultUniqueFileName
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "ResultUniqueFileName";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC160001E);
			}

			/// <summary>
			/// Код предприятия.
			/// </summary>
			public static class Edrpou
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Edrpou";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC161001E);
			}

			/// <summary>
			/// Подразделение.
			/// </summary>
			public static class Dept
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Dept";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC162001E);
			}

			/// <summary>
			/// Кодовая страница.
			/// </summary>
			public static class CharCode
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "CharCode";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC163001E);
			}

			/// <summary>
			/// Версия шаблона.
			/// </summary>
			public static class TmplVersion
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "TmplVersion";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC164001E);
			}

			/// <summary>
			/// Код владельца шаблона.
			/// </summary>
			public static class TmplOwnerCode
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "TmplOwnerCode";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC165001E);
			}

			/// <summary>
			/// Содержимое документа.
			/// </summary>
			public static class Content
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "EDMS_FIELD_DOCUMENT_CONTENT";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromString("0x8065001E");
			}

			/// <summary>
			/// Корреспондент.
			/// </summary>
			public class EDMS_FIELD_KORRESPONDENT
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string UniqueName = "EDMS_FIELD_KORRESPONDENT";
				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x50D50F00);
			}

			/// <summary>
			/// Тело в формате системы Медок.
			/// </summary>
			/// <version>1.0.0</version>
			public class MedocBody
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string UniqueName = "MedocBody";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0xC1660102);
			}

			/// <summary>
			/// Тело в графическом формате.
			/// </summary>
			/// <version>1.1.0</version>
			public class ImageBody
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string UniqueName = "ImageBody";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0xC1670F00);
			}

			/// <summary>
			/// Имя файла квитанции об успешной обработке.
			/// </summary>
			/// <version>1.0.0</version>
			public static class FileNameSentReceipt
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "File name of sent receipt";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC168001E);
			}

			/// <summary>
			/// Номер версии.
			/// </summary>
			/// <version>1.0.0</version>
			public static class DocVer
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "EDI DocVer";
				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x263D0014);
			}

			/// <summary>
			/// Дата отклонения документа.
			/// </summary>
			/// <version>1.1.0</version>
			public static class TimeDocumentRejection
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Time document rejection";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0xC6720040);
			}

			/// <summary>
			/// Дата отправки ЭЦП.
			/// </summary>
			/// <version>1.1.0</version>
			public static class TimeSendingDigitalSignature
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Time sending digital signature";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0xC6730040);
			}

			/// <summary>
			/// Текст отклонения документа.
			/// </summary>
			/// <version>1.1.0</version>
			public static class RejectionText
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Rejection text";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0xC674001E);
			}

			/// <summary>
			/// Сотрудник, отклонивший документ.
			/// </summary>
			/// <version>1.1.0</version>
			public static class EmployeeWhoRejectedDocument
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Employee who rejected document";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0xC6750F00);
			}

			/// <summary>
			/// Сотрудник, отправивший ЭЦП.
			/// </summary>
			/// <version>1.1.0</version>
			public static class EmployeeWhoSentDigitalSignature
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Employee who sent digital signature";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0xC6760F00);
			}
		}
	}
}
