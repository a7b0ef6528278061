namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes {
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

	/// <summary>
	/// Builds routes for one document, one for each requested category.
	/// </summary>
	public interface ISerialRoutesCreationHelper {
		IObjectHolder ObjectHolder { get; }

		/// <summary>
		/// Loads the route information for the given fields into RouteInfos.
		/// </summary>
		void LoadRoutesInfo(RoutePointFields routePointFields);
		Route2[] RouteInfos { get; }

        /// <summary>
        /// Indices select entries in RequestedRoutesCategories; returns the OIDs of the new routes.
        /// </summary>
        DS.OID[] CreateRoutes(int[] cateroyIndeces);
		void RemoveRoutes(int[] cateroyIndeces);

        DS.OID[] RequestedRoutesCategories { get; set; }

		ISerialRoutesCreationHelperSite Site { get; set; }
	}

	public interface ISerialRoutesCreationHelperSite {
		/// <summary>
		/// Called before each route is created so the site can fill it in.
		/// </summary>
		void OnRouteObjectCreating(IObjectHolder routeObject, int categoryIndex);
		/// <summary>
		/// Called once the first point of a new route is created, before it is saved.
		/// </summary>
		void OnRouteObjectPointCreated(IObjectHolder routeObject, IObjectHolder routeObjectPoint);
	}
}
