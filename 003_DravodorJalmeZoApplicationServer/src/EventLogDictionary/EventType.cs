
namespace Dravodor.JalmeZo.ApplicationServer.EventLogDictionary
{
	/// <summary>
	/// Перечисление событий системы
	/// </summary>
	public enum EventType
	{
		/// <summary>
		/// Информационное событие
		/// </summary>
		Information = 0, 
		
		/// <summary>
		/// Предупреждающее событие
		/// </summary>
		Warning = 1,
		
		/// <summary>
		/// Ошибочное событие
		/// </summary>
		Error = 2
	}
}
