using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	/// <summary>
	/// Интерфейс для логирования событий
	/// </summary>
	public interface IEventTracer
	{
		/// <summary>
		/// Вывод информации о событиях
		/// </summary>
		/// <param name="formattedEvents">Список строк о выполненных на сервере событиях</param>
		void TraceEvents(IList<string> formattedEvents);
	}
}
