using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
	/// <summary>
	/// Вид отправляемых данных.
	/// </summary>
	public enum SendDataKind
	{
		/// <summary>
		/// Не указано.
		/// </summary>
		Unspecified,

		/// <summary>
		/// XML-файл (медок).
		/// </summary>
		XML,

		/// <summary>
		/// PDF-файл.
		/// </summary>
		PDF,

		/// <summary>
		/// Двоичный объект (вложенный файл).
		/// </summary>
		AttachmentFile
	}

	/// <summary>
	/// Интерфейс объекта, предназначенный для отправки файлов.
	/// Информация о пользователях-подписантах и файлах документа
	/// содержится в контексте отправки.
	/// </summary>
	public interface ISendDataManager : IDisposable
	{
		/// <summary>
		/// Загрузка тела файла.
		/// </summary>
		/// <param name="kind">Вид отправляемых данных.</param>
		/// <param name="fileName">Имя файла отправляемых данных (из контекста отправки).</param>
		/// <returns>Поток записи для загрузки тела файла в Аспне.</returns>
		StreamEx GetDownloadStream(SendDataKind kind, string fileName);

		/// <summary>
		/// Получить поток записи для загрузки ЭЦП файла в формате CMS.
		/// </summary>
		/// <param name="kind">Вид отправляемых данных.</param>
		/// <param name="fileName">Имя файла отправляемых данных (из контекста отправки).</param>
		/// <returns>Поток записи для загрузки ЭЦП файла в формате CMS.</returns>
		StreamEx GetUploadSignatureStream(SendDataKind kind, string fileName);

		/// <summary>
		/// Установка используемого подписанта документа.
		/// </summary>
		/// <param name="kind">Вид отправляемых данных.</param>
		/// <param name="signatureRecord">Используемый подписант документа.</param>
		void UseExistingSignature(SendDataKind kind, OID signatureRecord);

		/// <summary>
		/// Отправка 2-ой подписи документа.
		/// </summary>
		/// <param name="signatureRecords">Массив используемых подписей документа.</param>
		void SendAdditionalSignatures(OID[] signatureRecords);

		/// <summary>
		/// Отправка информации об искомом документе.
		/// </summary>
		/// <returns>OID документа, информация о котором была отправлена от tmpDataMgr.</returns>
		OID Send();
	}
}
