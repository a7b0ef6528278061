using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Designer for the route points of one route attached to a document. It is disposable, so the
    /// owner must dispose it.
    /// </summary>
    public interface IRouteDesigner: System.IDisposable
    {
        /// <summary>
		/// Gets or sets the session.
		/// </summary>
		/// <value>The session.</value>
        IJalmeZoSession Session { get; set; }
        /// <summary>
		/// Gets or sets the main category description.
		/// </summary>
		/// <value>The category description.</value>
        ICategoryDescriptionHolder[] RoutePointsCategories { get; set; }
        /// <summary>
        /// Získá nebo nastaví RouteObject.
        /// </summary>
        /// <value>The route object.</value>
        IObjectHolder RouteObject { get; set; }
        /// <summary>
        /// objekt RoutePoint, pro který se má formulář zobrazit
        /// </summary>
        IObjectHolder RoutePointObject { get; set; }
        /// <summary>
        /// název atributu routePointContainer
        /// </summary>
        IAttributeDescriptionHolder RoutePointContainerAttribute { get; set; }
        /// <summary>
        /// Získá nebo nastaví objekt, ke ktermu náleží routePointObject.
        /// </summary>
        /// <value>The container object.</value>
        IObjectHolder DocumentObject { get; set; }
        /// <summary>
        /// Gets or sets the route points relation direction.
        /// </summary>
        /// <value>
        /// The route points relation direction.
        /// </value>
        RoutePointsRelationDirectionEnum RoutePointsRelationDirection { get; set; }

    }
}
