namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Информация для RPC-метода Get_Children
	/// </summary>
	public class GetChildrenInfo
	{
		/// <summary>
		/// Папка порождения
		/// </summary>
		public string FolderOID { get; set; }
		/// <summary>
		/// Тег порождаемого объекта
		/// </summary>
		public string ContainerTag { get; set; }
	}
}
