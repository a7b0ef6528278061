using System;

namespace JalmeZo.WebApi.Interfaces.Tasks
{
	/// <summary>
	/// Описатель задачи
	/// </summary>
	public class TaskDescriptor
	{
		/// <summary>
		/// OID задачи
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// Имя автора
		/// </summary>
		public string AuthorName { get; set; }
		/// <summary>
		/// Тип задачи (например, для согласования, для регистрации и т.д. - отображается в виде перечня наименований типов задач, которые включают в себя базовый тип - см. описание перечня TaskTypes)
		/// </summary>
		public string TypeName { get; set; }
		/// <summary>
		/// Имя связанного компонента (может быть пустым)
		/// </summary>
		public string LinkedDocumentDisplayName { get; set; }
		/// <summary>
		/// OID связанного компонента (часто - это OID документа, к которому относится данная задача). Может быть пустым
		/// </summary>
		public string LinkedDocumentOID { get; set; }
		/// <summary>
		/// Содержание задачи
		/// </summary>
		public string Content { get; set; }
		/// <summary>
		/// Признак наличия вложения к задаче
		/// </summary>
		public bool HasAttach { get; set; }
		/// <summary>
		/// Дата постановки
		/// </summary>
		public DateTime StartDate { get; set; }
		/// <summary>
		/// Дата подготовки отчёта
		/// </summary>
		public DateTime ReportDate { get; set; }
		/// <summary>
		/// Дата установленная соисполнителю
		/// </summary>
		public DateTime DeadlineDate { get; set; }
		/// <summary>
		/// Выполнено
		/// </summary>
		public bool IsСompleted { get; set; }
		/// <summary>
		/// Признак прочитанного поручения
		/// </summary>
		public bool IsRead { get; set; }
	}
}
