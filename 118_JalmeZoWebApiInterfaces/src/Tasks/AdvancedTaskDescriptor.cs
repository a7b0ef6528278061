using System;

namespace JalmeZo.WebApi.Interfaces.Tasks
{
	/// <summary>
	/// Расширенное описание задачи
	/// </summary>
	public class AdvancedTaskDescriptor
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
		/// Имя исполнителя (может быть пустым)
		/// </summary>
		public string ExecutorName { get; set; }
		/// <summary>
		/// Признак активного поручения
		/// </summary>
		public bool IsActive { get; set; }
		/// <summary>
		/// Содержание задачи
		/// </summary>
		public string Content { get; set; }
		/// <summary>
		/// Содержимое отчёта
		/// </summary>
		public string Report { get; set; }
		/// <summary>
		/// Дата постановки
		/// </summary>
		public DateTime StartDate { get; set; }
		/// <summary>
		/// Отчётная дата
		/// </summary>
		public DateTime DeadlineDate { get; set; }
		/// <summary>
		/// Дата экспертизы
		/// </summary>
		public DateTime ExaminationDate { get; set; }
		/// <summary>
		/// Дата отчёта
		/// </summary>
		public DateTime ReportDate { get; set; }
		/// <summary>
		/// Дата завершения
		/// </summary>
		public DateTime FinishDate { get; set; }
		/// <summary>
		/// Результат поручения выполнения (может быть пустым)
		/// </summary>
		public string StringResult { get; set; }
		/// <summary>
		/// OID связанного компонента (часто - это OID документа, к которому относится данная задача). Может быть пустым
		/// </summary>
		public string LinkedDocumentOID { get; set; }
		/// <summary>
		/// Имя связанного компонента (может быть пустым)
		/// </summary>
		public string LinkedDocumentDisplayName { get; set; }
		/// <summary>
		/// Признак прочитанного поручения
		/// </summary>
		public bool IsRead { get; set; }
		/// <summary>
		/// Признак наличия вложения к поручению
		/// </summary>
		public bool HasAttach { get; set; }
		/// <summary>
		/// Признак доступности действия над поручением согласно правам
		/// </summary>
		public bool IsAllowActions { get; set; }
		/// <summary>
		/// Признак подготовки отчёта по поручению
		/// </summary>
		public bool IsPresentDateReport { get; set; }
		/// <summary>
		/// Признак экспертизы исполнением поручения
		/// </summary>
		public bool IsExaminationByExecutor { get; set; }
		/// <summary>
		/// Признак, что пользователь автор поручения
		/// </summary>
		public bool IsAuthor { get; set; }
		/// <summary>
		/// Признак, что пользователь исполнитель поручения
		/// </summary>
		public bool IsExecutor { get; set; }
		/// <summary>
		/// Перечень доступных действий согласно правам
		/// </summary>
		public TaskActions AvailableActions { get; set; }
	}
}
