/*
 * Names four route states, with None as the enum's default value of zero.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

	public enum RouteState
	{
		None,
		NotStarted,
		Executing,
		Closed
	}
}
