using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Категория "Сертификат шифрования".
	/// </summary>
	public static class EncryptionСertificate
	{
		/// <summary>
		/// Категория "Сертификат шифрования".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Encryption certificate";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			/// <version>2.4.0</version>
			public static OID ID = Converters.OID.FromString("00000004B6CEE9356ACC4DA4B16070E24B215686");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public static class Attributes
		{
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
			/// Использовать по умолчанию для отправки.
			/// </summary>
			/// <version>2.3.0</version>
			public static class UseDefaultForSending
			{
				/// <summary>
				/// Имя атрибута.
				/// </summary>
				public const string Name = "Use default for sending";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x904A000B);
			}
		}
	}
}
