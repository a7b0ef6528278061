using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Расширитель категории "Настройки".
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Категория "Настройки".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			/// <version>2.2.0</version>
			public const string Name = "JalmeZo.EDI.Settings";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("000000045E569326D5084907852B28B385D527BC");
		}

		/// <summary>
		/// Адрес сервиса.
		/// </summary>
		public static class URL
		{
			/// <summary>
			/// Address of the service the module talks to, read from the settings record.
			/// </summary>
			public const string Name = "Service URL";
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9040001E);
		}

		/// <summary>
		/// Код предприятия.
		/// </summary>
		/// <version>1.0.0</version>
		public static class Edrpou
		{
			/// <summary>
			/// Имя атрибута, указанное в дизайнере.
			/// </summary>
			public const string Name = "Edrpou";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9041001E);
		}

		/// <summary>
		/// Парольная фраза к ключу сертификата.
		/// </summary>
		/// <version>2.3.0</version>
		public static class PasswordKey
		{
			/// <summary>
			/// Имя атрибута.
			/// </summary>
			public const string Name = "Password key";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x90440102);
		}

		/// <summary>
		/// Сертификат ключа шифрования.
		/// </summary>
		/// <version>2.3.0</version>
		public static class CryptingCertificate
		{
			/// <summary>
			/// Имя атрибута.
			/// </summary>
			public const string Name = "Crypting certificate";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x90450102);
		}

		/// <summary>
		/// Ключ шифрования.
		/// </summary>
		/// <version>2.3.0</version>
		public static class CryptingPrivateKey
		{
			/// <summary>
			/// Имя атрибута.
			/// </summary>
			public const string Name = "Crypting key";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x90460102);
		}

		/// <summary>
		/// Интеграция с ЭДО включена.
		/// </summary>
		/// <version>2.3.0</version>
		public static class IntegrationEnabled
		{
			/// <summary>
			/// Имя атрибута.
			/// </summary>
			public const string Name = "EDI integration enabled";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9047000B);
		}

		/// <summary>
		/// Режим синхронизации ЭДО.
		/// </summary>
		/// <version>2.3.0</version>
		public static class SynchronizationMode
		{
			/// <summary>
			/// Имя атрибута.
			/// </summary>
			public const string Name = "EDI synchronization mode";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x250B000B);
		}

		/// <summary>
		/// Последний номер версии.
		/// </summary>
		/// <version>1.0.0</version>
		public static class LastDocVer
		{
			/// <summary>
			/// The tag is distinct from the DocVer tag on records; the two must not be confused
			/// when versions are compared.
			/// </summary>
			public const string Name = "EDI LastDocVer";
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x262C0014);
		}

		/// <summary>
		/// Использовать настройки подразделения.
		/// </summary>
		/// <version>2.4.0</version>
		public static class UseDepartmentSettings
		{
			/// <summary>
			/// Имя атрибута.
			/// </summary>
			public const string Name = "EDI use department settings";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x90490F00);
		}

		/// <summary>
		/// Сертификаты шифрования.
		/// </summary>
		/// <version>2.4.0</version>
		public static class EncryptionCertificates
		{
			/// <summary>
			/// Имя атрибута.
			/// </summary>
			public const string Name = "Encryption certificates";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x904D1F00);
		}

		/// <summary>
		/// Name and tag of the list of records given priority when download acknowledgements are
		/// handled.
		/// </summary>
		public static class PriorityRecordsForDownloadAcknowledgement
		{
			public const string Name = "Priority records for download acknowledgement";
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x2AA71F00);
		}

		/// <summary>
		/// Name and tag of the flag that controls naming documents after their file name.
		/// </summary>
		public static class GenerateDocumentNameFromFileName
		{
			public const string Name = "EDI generate document name from file name";
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x261C000B);
		}

		/// <summary>
		/// Альтернативное подразделение хранения входящих документов.
		/// </summary>
		/// <version>1.1.1</version>
		public static class AlternativeIncomingDocumentsFolder
		{
			/// <summary>
			/// Имя атрибута.
			/// </summary>
			public const string Name = "EDI alternative incoming documents folder";

			/// <summary>
			/// Идентификатор свойства.
			/// </summary>
			public static TPropertyTag Tag = PropertyTag.FromUInt32(0x71E60F00);
		}
	}
}
