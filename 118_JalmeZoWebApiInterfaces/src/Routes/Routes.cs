using System;

namespace JalmeZo.WebApi.Interfaces.Routes
{
	/// <summary>
	/// Flags enum: a task type may combine several bits, and AvailableRoutes.AvailableRouteTypes
	/// holds such a combination. The three Execution values only apply to execution routes.
	/// Numbering differs from TaskActions, so the two enums must not be cast to each other; for
	/// example, Approval is 0x1 here but 0x100 in TaskActions.
	/// </summary>
	[Flags]
	public enum TaskTypes 
	{
		/// <summary>
		/// Не задан 
		/// </summary>
		None = 0x00000000,
		/// <summary>
		/// Согласование 
		/// </summary>
		Approval = 0x00000001,
		/// <summary>
		/// Визирование
		/// </summary>
		Signature = 0x00000002,
		/// <summary>
		/// Резолюция
		/// </summary>
		Resolution = 0x00000004,
		/// <summary>
		/// Регистрация 
		/// </summary>
		Registration = 0x00000008,
		/// <summary>
		/// Завершение автоматическое (только для RouteType.Execution) 
		/// </summary>
		ExecutionAutoClose = 0x00000010,
		/// <summary>
		/// Завершение вручную (только для RouteType.Execution)
		/// </summary>
		ExecutionHandClosing = 0x00000020,
		/// <summary>
		/// Завершение с предварительной экспертизой (только для RouteType.Execution)
		/// </summary>
		ExecutionExamination = 0x00000040,
		/// <summary>
		/// Рассылка 
		/// </summary>
		SendOnRoutes = 0x00000080,
	}

	/// <summary>
	/// Описание новой резолюции
	/// </summary>
	public class NewResolution
	{
		/// <summary>
		/// Автор резолюции
		/// </summary>
		public string Author { get; set; }
		/// <summary>
		/// Данные по срокам
		/// </summary>
		public int[] DeadLineDays { get; set; }
		/// <summary>
		/// OID ответственных исполнителей (только для Resolution)
		/// </summary>
		public string ResponsibleExecutors { get; set; }
		/// <summary>
		/// Исполнители
		/// </summary>
		public string[] Executors { get; set; }
		/// <summary>
		/// Содержимое резолюции
		/// </summary>
		public string[] Content { get; set; }
		/// <summary>
		/// Типы маршрутов
		/// </summary>
		public TaskTypes[] RouteTypes { get; set; }
		/// <summary>
		/// OID документа
		/// </summary>
		public string DocumentOID { get; set; }
	}
    /// <summary>
    /// Описание новой задачи 
    /// </summary>
    public class NewTask
    {
        /// <summary>
        /// Тип маршрута
        /// </summary>
        public TaskTypes RouteType { get; set; }
        /// <summary>
        /// Данные по срокам
        /// </summary>
        public int[] DeadLineDays { get; set; }
        /// <summary>
        /// Исполнители
        /// </summary>
        public string[] Executors { get; set; }
        /// <summary>
        /// Содержимое резолюции
        /// </summary>
        public string[] Content { get; set; }
        /// <summary>
        /// OID документа
        /// </summary>
        public string DocumentOID { get; set; }
    }
}
