namespace JalmeZo.WebApi.Interfaces.Folders
{
	/// <summary>
	/// Информация по корневым папкам
	/// </summary>
	public class RootFolders
	{
		/// <summary>
		/// Ящк почты
		/// </summary>
		public Folder MailRoot { get; set; }
		/// <summary>
		/// Папка с документами
		/// </summary>
		public Folder DocumentsRoot { get; set; }
	}
}
