using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect
{
	/// <summary>
	/// Селектор файлов,для экспорта в PDF, которые будут проставлены в документ (QR-коды, штампы).
	/// </summary>
	public interface IFilesSelector
	{

		/// <summary>
		/// Этот метод возвращает данные об искомом вложении данного документа.
		/// Параметр fileNamesInDocument, при этом, содержит весь список имен аттачментов данного документа.
		/// </summary>
		DocumentFileInfo[] GetSourceFiles(OID documentID, out Dictionary<string, object> fileNamesInDocument);



		/// <summary>
		/// Разрешение выбора подходящего документа, в том числе и если найден предпочитаемый файл
		/// </summary>
		bool AllowChoiseIfPrefferedFound { get; set; }
	}
}
