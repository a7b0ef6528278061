using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
	/// <summary>
	/// Gives out the route manager that the execution status code uses to work with routes.
	/// </summary>
	internal interface IRouteManagerFactory
	{
		/// <summary>
		/// Задача: вернуть управляющий объект для работы с маршрутом.
		/// </summary>
		IRouteManager GetManager();
	}
}
