/*
 * Holds the event context name that EventsFilter reports.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
	internal class EventContextName
	{
		public const string NAME = "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.EventBasedManagement";
	}
}
