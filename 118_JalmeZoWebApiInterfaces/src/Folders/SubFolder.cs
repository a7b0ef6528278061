namespace JalmeZo.WebApi.Interfaces.Folders
{
	/// <summary>
	/// Описатель подпапки папки
	/// </summary>
	public class SubFolder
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
		/// Количество подпапок
		/// </summary>
		public int CountFolders { get; set; }
		/// <summary>
		/// Количество документов
		/// </summary>
		public int CountDocuments { get; set; }
		/// <summary>
		/// Счётчик
		/// </summary>
		public int DisplayCounter { get; set; }
		/// <summary>
		/// Признак папки-справочника
		/// </summary>
		public bool IsDictionary { get; set; }
	}
}
