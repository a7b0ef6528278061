using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Категория "Отправленные документы. Отправка завершена".
	/// </summary>
	public static class SendRecordQueue
	{
		/// <summary>
		/// Категория "Отправленные документы. Отправка завершена".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Send record.Queue";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("00000004D6171EDEB83C4A3FA34E6E2FF2E47BF9");
		}
	}

	/// <summary>
	/// Категория "Отправленные документы. Передан".
	/// </summary>
	public static class SendRecordSent
	{
		/// <summary>
		/// Категория "Отправленные документы. Передан".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Send record.Document sent";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("00000004B3BA442AD3CB4649977CB9259DB24420");
		}
	}

	/// <summary>
	/// Категория "Отправленные документы. Доставлен".
	/// </summary>
	public static class SendRecordDelivered
	{
		/// <summary>
		/// Категория "Отправленные документы. Доставлен".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Send record.Delivered";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("0000000433503E344A6C40FFAE940EA2F3117957");
		}
	}

	/// <summary>
	/// Категория "Отправленные документы. Принят".
	/// </summary>
	public static class SendRecordAccepted
	{
		/// <summary>
		/// Категория "Отправленные документы. Принят".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Send record.Accepted";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("00000004A30FD91CC5E2443FA44DF99EE87E2BB2");
		}
	}

	/// <summary>
	/// Категория "Отправленные документы. Отклонён".
	/// </summary>
	public static class SendRecordRejected
	{
		/// <summary>
		/// Категория "Отправленные документы. Отклонён".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Send record.Rejected";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("00000004E4A91B464D4D43EAB11863783BA43E8C");
		}
	}

	/// <summary>
	/// Базовый класс для этапов обработки отправки документов во внешнюю ИС.
	/// Имеет подкатегории: Отправленные документы.
	/// </summary>
	/// <version>1.1.0</version>
	public static class BaseRecord
	{
		/// <summary>
		/// Категория.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Send record.Base";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("0000000451772E061C994B00A9569454747AAF6D");
		}

		/// <summary>
		/// Атрибуты категории.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Дата отправки.
			/// </summary>
			public static class SendDate
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Send date";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC1810040);
			}

			/// <summary>
			/// Дата отклонения.
			/// </summary>
			public static class RejectDate
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Reject date";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC7870040);
			}

			/// <summary>
			/// Дата доставки.
			/// </summary>
			public static class DeliveredDate
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Delivered date";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC7850040);
			}

			/// <summary>
			/// Код предприятия.
			/// </summary>
			public static class RcvEdrpou
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "RcvEdrpou";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC151001E);
			}

			/// <summary>
			/// Наименование предприятия.
			/// </summary>
			public static class RcvName
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "RcvName";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC152001E);
			}

			/// <summary>
			/// Подразделение.
			/// </summary>
			public static class RcvDept
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "RcvDept";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC153001E);
			}

			/// <summary>
			/// Код ошибки.
			/// </summary>
			public static class ErrorCode
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "ErrorCode";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC16B0003);
			}

			/// <summary>
			/// Описание ошибки.
			/// </summary>
			public static class ErrorText
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "ErrorText";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC16A001E);
			}

			/// <summary>
			/// Дата приёма.
			/// </summary>
			public static class AcceptDate
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Accept date";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC7860040);
			}

			/// <summary>
			/// Имя документа после обработки.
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
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC14C001E);
			}

			/// <summary>
			/// Подписанный xml-пакет.
			/// </summary>
			public static class XMLSignedPackage
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "XML signed package";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC7880102);
			}

			/// <summary>
			/// Подписанный PDF-пакет.
			/// </summary>
			/// <version>1.1.0</version>
			public static class PDFSignedPackage
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "PDF signed package";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC7890102);
			}

			/// <summary>
			/// Имя файла PDF-тела.
			/// </summary>
			/// <version>1.1.0</version>
			public static class PDFBodyFileName
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "PDF body file name";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC790001E);
			}

			/// <summary>
			/// Многосторонний режим.
			/// </summary>
			/// <version>1.1.0</version>
			public static class MultisideMode
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Multiside mode";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xD722000B);
			}

			/// <summary>
			/// Порядок многостороннего режима.
			/// </summary>
			/// <version>1.1.0</version>
			public static class MultisideModeOrder
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Multiside mode order";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x502B0003);
			}

			/// <summary>
			/// ID записи-родителя в многостороннем режиме.
			/// </summary>
			/// <version>1.1.0</version>
			public static class MultisideMainRecordID
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Multiside main record id";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x504C001E);
			}

			/// <summary>
			/// Пользователь, отправивший многосторонний документ.
			/// </summary>
			/// <version>1.1.0</version>
			public static class SenderUser
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Sender user";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x505D0F00);
			}

			/// <summary>
			/// Информация об отправляемом файле.
			/// </summary>
			/// <version>1.1.0</version>
			public static class PDFBodyFile
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "PDF body file";

				/// <summary>
				/// Идентификатор атрибута.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x505E0F00);
			}

			/// <summary>
			/// Номер версии.
			/// </summary>
			/// <version>1.0.0</version>
			public static class DocVer
			{
				/// <summary>
				/// The same name and tag as DocumentIncoming.Attributes.DocVer, so both categories
				/// share one version property; change both together.
				/// </summary>
				public const string Name = "EDI DocVer";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x263D0014);
			}
		}
	}
}
