namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Информация для RPC-метода Remove_Children
	/// </summary>
	public class RemoveChildrenInfo
	{
		/// <summary>
		/// Папка порождения
		/// </summary>
		public string FolderOID { get; set; }
		/// <summary>
		/// Тег порождаемого объекта
		/// </summary>
		public string ContainerTag { get; set; }
		/// <summary>
		/// OID дочерних документов
		/// </summary>
		public string[] ObjectIDs { get; set; }
	}
}
