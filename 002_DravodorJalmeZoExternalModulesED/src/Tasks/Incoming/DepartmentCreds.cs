using Dravodor.JalmeZo.ExternalModules.EDI.Core;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming
{
	/// <summary>
	/// Структура, содержащая информацию о подразделении
	/// </summary>
	/// <remarks>
	/// PIN-code for certificate(key) added in 26180
	/// </remarks>
	internal class DepartmentCreds
	{
		/// <summary>
		/// Конструктор класса
		/// </summary>
		/// <param name="cryptCert">Зашифрованнный данные</param>
		/// <param name="cryptKey">Зашифрованнный ключ шифрования</param>
		public DepartmentCreds(string edrpou, string cryptCert, string cryptKey, string password, Request request)
		{
			this.Edrpou = edrpou;
			this.CryptCert = cryptCert;
			this.CryptKey = cryptKey;
			this.Password = password;
			this.Request = request;
		}

		/// <summary>
		/// Код подразделения
		/// </summary>
		public string Edrpou
		{
			get;
			private set;
		}

		/// <summary>
		/// Зашифрованнный данные
		/// </summary>
		public string CryptCert
		{
			get;
			private set;
		}

		/// <summary>
		/// Зашифрованнный ключ
		/// </summary>
		public string CryptKey
		{
			get;
			private set;
		}

		/// <summary>
		/// PIN-code для доступа к закрытому ключу для 26180
		/// </summary>
		public string Password
		{
			get;
			private set;
		}

		public Request Request
		{
			get;
			private set;
		}
	}

	/// <summary>
	/// Result of one download pass: documents to process, the credentials to use, and the version
	/// to start from.
	/// </summary>
	internal class DocumentsForDepartment
	{
		public Core.Document[] DocumentsForDownload
		{
			get;
			set;
		}

		public DepartmentCreds Creds
		{
			get;
			set;
		}

		public long LastDocVer
		{
			get;
			set;
		}
	}
}
