using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
	/// <summary>
	/// Определяет причину закрытия маршрута.
	/// </summary>
	internal interface IRouteCloseReasonDetector
	{
		/// <summary>
		/// Задача: определить причину закрытия маршрута.
		/// </summary>
		string GetRouteCloseReason(Route route);
	}
}
