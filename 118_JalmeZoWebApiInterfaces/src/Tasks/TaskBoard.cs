namespace JalmeZo.WebApi.Interfaces.Tasks
{
	/// <summary>
	/// Информация по задачам (используется в Dashboard при инициализации проекта)
	/// </summary>
	public class TaskBoard
	{
		/// <summary>
		/// Количество входящих задач
		/// </summary>
		public int IncomingCount { get; set; }
		/// <summary>
		/// Количество новых входящих задач
		/// </summary>
		public int IncomingNewCount { get; set; }
		/// <summary>
		/// Количество срочных задач
		/// </summary>
		public int DeadlineTaskCount { get; set; }
		/// <summary>
		/// Количество законченных входящих задач
		/// </summary>
		public int IncomingFinishedCount { get; set; }
		/// <summary>
		/// Количество выходящих задач
		/// </summary>
		public int OutgoingCount { get; set; }
		/// <summary>
		/// Количество законченных выходящих задач
		/// </summary>
		public int OutgoingFinishedCount { get; set; }
		/// <summary>
		/// Перечень наименований новых задач (в последующем может быть пустым)
		/// </summary>
		public TaskDescriptor[] NewTasks { get; set; }
		/// <summary>
		/// Перечень наименований срочных задач (в последующем может быть пустым)
		/// </summary>
		public TaskDescriptor[] DeadlineTask { get; set; }
	}
}
