namespace JalmeZo.WebApi.Interfaces.Folders
{
	/// <summary>
	/// Описатель папки
	/// </summary>
	public class Folder
	{
		/// <summary>
		/// OID папки
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// Имя
		/// </summary>
		public string DisplayName { get; set; }
		/// <summary>
		/// Тип отображаемого счётчика
		/// </summary>
		public TypesCounter TypeCounter { get; set; }
		/// <summary>
		/// Счётчик
		/// </summary>
		public int DisplayCounter { get; set; }
		/// <summary>
		/// Признак папки-справочника
		/// </summary>
		public bool IsDictionary { get; set; }
		/// <summary>
		/// Подпапки
		/// </summary>
		public SubFolder[] SubFolders { get; set; }
		/// <summary>
		/// Документы
		/// </summary>
		public Document[] Documents { get; set; }
	}
}
