namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Move
{
	/// <summary>
	/// Настройки операции <see cref="MoveFoldersOperation"/>
	/// </summary>
	internal class MoveSettings
	{
		/// <summary>
		/// Массив уникальных имен папок которые надо перенести
		/// </summary>
		public string[] FoldersUniqueNames
		{
			get;
			set;
		}

		/// <summary>
		/// Папка назначения для перемещаемых папок
		/// </summary>
		public string DestFolderUniqueName
		{
			get;
			set;
		}

		/// <summary>
		/// Удалить папки, вместо перемещения
		/// </summary>
		public bool RemoveFolders
		{
			get;
			set;
		}

		/// <summary>
		/// При удалении папок - удалять только пустые папки
		/// </summary>
		public bool RemoveOnlyEmpty
		{
			get;
			set;
		}
	}
}
