using DS;
namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign
{
	/// <summary>
	/// Определяет методы работы с записями подписи. 
	/// </summary>
	internal interface ISignatureRecord
	{
		/// <summary>
		/// Осуществляет создание записи подписи для заданного файла и заданного пользователя.
		/// </summary>
		/// <param name="attachID"></param>
		/// <param name="fileName"></param>
		/// <param name="userID"></param>
		/// <param name="thirdPartyAuthor"></param>
		/// <param name="signature"></param>
		/// <returns></returns>
		DS.OID CreateSignatureRecordForUser(DS.OID attachID, string fileName, DS.OID userID, string thirdPartyAuthor, byte[] signature);


		/// <summary>
		/// Осуществляет поиск записи подписи для заданного файла и заданного пользователя.
		/// </summary>
		/// <param name="attachID"></param>
		/// <param name="userID"></param>
		/// <returns></returns>
		DS.OID FindSignatureRecordForUser(DS.OID attachID, DS.OID userID);


		/// <summary>
		/// Осуществляет поиск записи подписи для заданного файла и заданного пользователя.
		/// </summary>
		/// <param name="attachID"></param>
		/// <param name="thirdPartyAuthor"></param>
		/// <returns></returns>
		DS.OID FindSignatureRecordForUser(DS.OID attachID, string thirdPartyAuthor);


		/// <summary>
		/// Устанавливает значение подписи в заданной записи.
		/// </summary>
		/// <param name="signatureRecordID"></param>
		/// <param name="signature"></param>
		void SetSignature(DS.OID signatureRecordID, byte[] signature);
	}
}
