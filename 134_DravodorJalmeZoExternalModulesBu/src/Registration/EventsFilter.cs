using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
	/// <summary>
	/// Класс для создания контекста игнорирования событий, создаваемых внутри этого модуля 
	/// </summary>
	internal class EventsFilter : EventsContextFilter
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="notificatable"></param>
		public EventsFilter(IObjectContainerNotifierEx notificatable)
			: base(notificatable)
		{ }

		/// <summary>
		/// Имя контекста.
		/// </summary>
		/// <value>The name of the context.</value>
		public override string ContextName
		{
			get
			{
				// Events raised inside a context with this name are skipped, so changes this
				// module makes itself are filtered out; the string must stay unique to this
				// module.
				return "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.EventsToSkipMyself";
			}
		}
	}
}
