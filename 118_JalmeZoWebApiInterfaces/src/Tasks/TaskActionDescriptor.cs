namespace JalmeZo.WebApi.Interfaces.Tasks
{
	/// <summary>
	/// Описатель действия с задачей
	/// </summary>
	public class TaskActionDescriptor
	{
		/// <summary>
		/// OID задачи
		/// </summary>
		public string OID { get; set; }

		/// <summary>
		/// Действия
		/// </summary>
		public TaskActions Actions { get; set; }

		/// <summary>
		/// Результат
		/// </summary>
		public TaskActionsResult Result { get; set; }

		/// <summary>
		/// Результат в строковом формате (например, отчёт для кнопки OK Sign Report)
		/// </summary>
		public string TextResult { get; set; }
	}
}
