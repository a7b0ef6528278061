namespace JalmeZo.WebApi.Interfaces.Home
{
	/// <summary>
	/// Values match TypesCounter one for one, so the two enums can be converted by casting. The
	/// values are plain numbers, not flags, so they must not be combined.
	/// </summary>
	public enum FolderCounter
	{
		//
		// Summary:
		//     счетчик должен быть выключен родительским объектом
		Unspecified = 0x0,
		//
		// Summary:
		//     Счетчик показывает документы всех видов, не просмотренные текущим пользователем
		ShowNewCount = 0x1,
		//
		// Summary:
		//     Счетчик показывает все документы, относящиеся к данному объекту (входящие в папку
		//     и т.д.)
		ShowAllCount = 0x2,
		//
		// Summary:
		//     Счетчик вообще не будет показываться.
		DontShow = 0x3
	}

	/// <summary>
	/// главная корневая папка
	/// </summary>
	public class Folder : JalmeZoObject
	{
		/// <summary>
		/// Описание папки
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Уникальное имя папки
		/// </summary>
		public string UniqueName { get; set; }

		/// <summary>
		/// Тип показываемого счётчика
		/// </summary>
		public FolderCounter DisplayCounters { get; set; }
		/// <summary>
		/// Признак виртуальности папки
		/// (используется для группировки других папок и документов)
		/// </summary>
		public bool VirtualFolder { get; set; }
		/// <summary>
		/// Перечень OID ресурсов, составляющих суммируемый список,
		/// отображаемый внутри виртуальной папки
		/// </summary>
		public string[] VirtualSourcesIDs { get; set; }
		/// <summary>
		/// Признак наличия подпапок в данной папке
		/// </summary>
		public bool HasSubfolders { get; set; }
		/// <summary>
		/// Объекты, найденные на данном уровне
		/// </summary>
		public Folder[] Folders { get; set; }

		/// <summary>
		/// Перечень OID категорий дочерних документов, для которых создаётся данная папка
		/// </summary>
		public string[] DocumentCategories { get; set; }
		/// <summary>
		/// Перечень OID категорий подпапок папки
		/// </summary>
		public string[] SubfolderCategories { get; set; }
	}

	/// <summary>
	/// Информация по корневым объектам
	/// </summary>
	public class HomeRoots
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
