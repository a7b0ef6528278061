namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// Информация о создании новой версии документа
	/// </summary>
	public class CreateNewVersionInfo
	{
		/// <summary>
		/// OID документа, относительно которого создаётся новая метка версии
		/// </summary>
		public string DocumentOID { get; set; }
		/// <summary>
		/// Описание версии
		/// </summary>
		public string VersionDescription { get; set; }
		/// <summary>
		/// Теги свойств, которые удаляются при создании новой версии
		/// </summary>
		public string[] RemoveProperties { get; set; }
	}
}
