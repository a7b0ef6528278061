/*
 * Event data that holds a DS.OID route identifier, set either by the constructor or later through
 * the settable RouteID property.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
	public class AfterRouteStartedEventArgs : System.EventArgs
	{
		public AfterRouteStartedEventArgs()
		{
		}

		public AfterRouteStartedEventArgs(
			DS.OID routeID
			)
		{
			this.RouteID = routeID;
		}

		public DS.OID RouteID { get; set; }
	}
}
