namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Информация для RPC-метода Document_Find
	/// </summary>
	public class DocumentFindInfo
	{
		/// <summary>
		/// Папка для поиска
		/// </summary>
		public string FolderOID { get; set; }
		/// <summary>
		/// Тег порождаемого объекта
		/// </summary>
		public string ContainerTag { get; set; }
		/// <summary>
		/// Тег поля
		/// </summary>
		public string FieldTag { get; set; }
		/// <summary>
		/// Значение поля
		/// </summary>
		public string FieldValue { get; set; }
	}
}
