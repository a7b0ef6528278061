using System;

namespace JalmeZo.WebApi.Interfaces.Home
{
	/// <summary>
	/// Общее описание документа
	/// </summary>
	public class JalmeZoObject
	{
		/// <summary>
		/// Наименование документа
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Имя категории документа
		/// </summary>
		public string CategoryName { get; set; }
		/// <summary>
		/// OID категории документа
		/// </summary>
		public string CategoryID { get; set; }

		/// <summary>
		/// OID каталога-предка документа
		/// </summary>
		public string ParentID { get; set; }

		/// <summary>
		/// Время создания документа
		/// </summary>
		public DateTime CreationTime { get; set; }
		/// <summary>
		/// Время изменения
		/// </summary>
		public DateTime ModificationTime { get; set; }

		/// <summary>
		/// Returns Name when it is set, so a folder or document shows by its own name in lists and
		/// debugging; with a null Name it falls back to the default type name.
		/// </summary>
		public override string ToString()
		{
			// An empty Name is still returned as is; only null triggers the fallback.
			return Name == null ? base.ToString() : Name;
		}
	}
}
