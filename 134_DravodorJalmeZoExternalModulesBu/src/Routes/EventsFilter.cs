/*
 * Event filter that narrows EventsContextFilter to the context named by EventContextName.NAME,
 * passing the notifier straight to the base class.
 */
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	class EventsFilter : EventsContextFilter
	{
		public EventsFilter(IObjectContainerNotifierEx notificatable) : base(notificatable) { }

		public override string ContextName => EventContextName.NAME;
	}
}
