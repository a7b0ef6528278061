using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
	/// <summary>
	/// Тип квитанции.
	/// </summary>
	public enum KvtTypes
	{
		/// <summary>
		/// Не указано.
		/// </summary>
		Unspecified = 0,

		/// <summary>
		/// Утверждение.
		/// </summary>
		Accept = 2,

		/// <summary>
		/// Отказ.
		/// </summary>
		Reject = 3
	}

	/// <summary>
	/// Интерфейс интеграторского объекта, отвечающего за работу с входящими документами.
	/// Получается средствами ExternalSystemIntegrator.
	/// </summary>
	public interface IDocumentAcceptanceClient : IDisposable
	{
		/// <summary>
		/// Установка типа квитанции и текста (для отказа).
		/// </summary>
		/// <param name="documentID">ID задания на подтверждение.</param>
		/// <param name="kvt">Тип квитанции.</param>
		/// <param name="rejectText">Текст квитанции об отказе.</param>
		void Begin(OID documentID, KvtTypes kvt, string rejectText);

		/// <summary>
		/// Получение головного потока для получения документа в формате XML из Аспны.
		/// </summary>
		/// <returns>Поток для загрузки документа в формате XML из Аспны.</returns>
		StreamEx GetDownloadStreamForXML();

		/// <summary>
		/// Получение потока для загрузки ЭЦП под XML в Аспну.
		/// </summary>
		/// <returns>Операция Записи для загрузки ЭЦП под XML в Аспну.</returns>
		StreamEx GetUploadSignatureStreamForXML();

		/// <summary>
		/// Получение потока для загрузки квитанции о результате подтверждения.
		/// </summary>
		/// <returns>Поток для загрузки квитанции о результате подтверждения.</returns>
		StreamEx GetDownloadStreamForKvt();

		/// <summary>
		/// Установка квитанции о результате подтверждения (клиентский режим).
		/// После подготовки необходимо вызвать метод AcceptDocument или RejectDocument.
		/// </summary>
		/// <param name="kvtBody">Квитанция о результате подтверждения в вормате XML.</param>
		void SetDownloadStreamForKvt(byte[] kvtBody);

		/// <summary>
		/// Получение потока для загрузки ЭЦП под квитанцией о результате подтверждения в Аспну.
		/// </summary>
		/// <returns>Поток для загрузки ЭЦП квитанции в Аспну.</returns>
		StreamEx GetUploadSignatureStreamForKvt();

		/// <summary>
		/// Утверждение документа.
		/// </summary>
		void AcceptDocument();

		/// <summary>
		/// Отклонение документа.
		/// </summary>
		void RejectDocument();
	}
}
