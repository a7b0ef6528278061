/*
 * Event filter whose context name is the routing-documents constant, passing matching events to
 * the notifier given to it.
 */
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
	internal class EventsFilter : ApplicationServer.Events.EventsContextFilter
	{
		public EventsFilter(IObjectContainerNotifierEx notificatable)
				: base(notificatable) { }


		public override string ContextName
		{
			get { return EventContextName.NAME; }
		}
	}
}
