using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
	/// <summary>
	/// Интерфейс объекта, предназначенный для отправки документа.
	/// </summary>
	public interface IDocumentSendManager : IDisposable
	{
		/// <summary>
		/// Получение тела документа в формате XML.
		/// </summary>
		/// <returns>Тело документа в формате XML.</returns>
		byte[] GetXMLBody();

		/// <summary>
		/// Установка готового тела документа в формате XML.
		/// </summary>
		/// <param name="xmlBody">Готовое тело документа в формате XML.</param>
		void SetXMLBody(byte[] xmlBody);

		/// <summary>
		/// Установить готовое тело документа в формате PDF.
		/// </summary>
		/// <version>2.2.0</version>
		/// <param name="pdfBody">Готовое тело документа в формате PDF.</param>
		void SetPdfBody(byte[] pdfBody);

		/// <summary>
		/// Установка файла ЭЦП к XML-телу.
		/// </summary>
		/// <param name="signature">ЭЦП.</param>
		void SetXMLBodySignature(byte[] signature);

		/// <summary>
		/// Получить операцию Записи для загрузки в тело PDF-файла – по умолчанию вьювера.
		/// </summary>
		/// <returns>Операция Записи для загрузки PDF-файла</returns>
		StreamEx GetPDFBody();

		/// <summary>
		/// Установка файла ЭЦП к PDF-телу.
		/// </summary>
		/// <param name="signature">ЭЦП.</param>
		void SetPDFSignature(byte[] signature);

		/// <summary>
		/// Выполнить отправку PDF-файла на обработку в External Modules
		/// </summary>
		/// <returns>ID записи с отправляемыми данными</returns>
		OID Send();

		/// <summary>
		/// Имя файла с телом документа.
		/// Если формат тела не pdf, а xml, то указано имя pdf с "визуализатором".
		/// gs - генератор сообщений.
		/// </summary>
		string PdfBodyFileName { get; set; }
	}
}
