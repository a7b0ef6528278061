using System;
using ftp = JalmeZo.WebApi.Interfaces.Tasks;

namespace JalmeZo.WebApi.Interfaces.Folders
{
	/// <summary>
	/// Values are sequential codes, not flags. None (0) marks a subfolder entry rather than a
	/// document, so code that reads Document entries should expect it for folder branches.
	/// </summary>
	public enum TypeDocument 
	{
		//
		// Summary:
		//     Branch is unspecified since it is not a document, but a subdirectory
		None = 0x0,
		//
		// Summary:
		//     Документ представляет собой поручение (Task)
		Task = 0x1,
		//
		// Summary:
		//     Документ представляет собой электронный документ
		Document = 0x2,
		//
		// Summary:
		//     Документ представляет собой почтовое сообщение
		Message = 0x3,
		//
		// Summary:
		//     Документ представляет собой отчет сообщения
		ReportMessage = 0x4,
		//
		// Summary:
		//     Документ представляет собой запись словаря
		DictionaryRecord = 0x5
	}

	/// <summary>
	/// Описатель документа
	/// </summary>
	public class Document
	{
		/// <summary>
		/// OID документа
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// OID папки документов
		/// </summary>
		public string FolderID { get; set; }
		/// <summary>
		/// Имя документа
		/// </summary>
		public string DisplayName { get; set; }
		/// <summary>
		/// OID категории
		/// </summary>
		public string CategoryID { get; set; }
		/// <summary>
		/// Тип документа
		/// </summary>
		public TypeDocument TypeDocument { get; set; }
		/// <summary>
		/// Дата документа
		/// </summary>
		public DateTime Date { get; set; }
		/// <summary>
		/// Признак прочитанного документа
		/// </summary>
		public bool IsRead { get; set; }
	}
}
