using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ExecutionStatus
{
	/// <summary>
	/// Восстанавливает статус документа по текущему состоянию маршрутов.
	/// </summary>
	internal interface IStatusApplier
	{
		/// <summary>
		/// The status can be recalculated from a single point, from a document, or from a route
		/// context.
		/// </summary>
		void RecalculateStatusFromPoint(RoutePoint point);
		void RecalculateStatus (OID documentID);
		void RecalculateStatus (IRouteContext routeContext);
	}
}
