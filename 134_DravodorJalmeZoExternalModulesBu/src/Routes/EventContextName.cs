/*
 * Holds the context name that EventsFilter reports as its ContextName.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	class EventContextName
	{
		public const string NAME = "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.EventsToSkipMyself";
	}
}
