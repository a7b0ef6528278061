/*
 * Loads a document's routes from the route manager, picks out chains that match an ordered list of
 * requested categories, and creates or removes routes by category index. RequestedRoutesCategories
 * must be set before LoadRoutesInfo runs. LoadRoutesInfo fills RouteInfos with one slot per
 * requested category, and CreateRoutes and RemoveRoutes read those slots. CreateRoutes builds
 * route objects in the routes storage inside a transaction and notifies the optional Site. It then
 * links each new route to the found routes in the neighbouring slots, or to the route it created
 * just before.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.SerialRoutes
{
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
	using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;


	/// <summary>
	/// Creates serial routes. 
	/// </summary>
	/// <remarks> 
	/// <see cref="ISerialRoutesCreationHelper"/> interface is implemented. 
	/// </remarks>
	public class SerialRoutesCreationHelper : ISerialRoutesCreationHelper
	{
		#region construction and fields

		private readonly InterfaceHolder<IRouteManager> _RouteManager;

		private readonly IObjectHolder _DocumentObjectHolder;

		/// <summary>
		/// One slot per requested category, null where no route matched; the whole array stays null
		/// when no chain start matched.
		/// </summary>
		private Route2[] _RouteInfos;
		/// <summary>
		/// Holds only the document's routes that are Route2, keyed by OID with the OID equality
		/// comparer.
		/// </summary>
		private readonly Dictionary<DS.OID, Route2> _RoutesDictionary = new Dictionary<DS.OID, Route2>(OID.EqualityComparer.Instance);

		public SerialRoutesCreationHelper(IObjectHolder documentObjectHolder, InterfaceHolder<IRouteManager> routeManager)
		{
			this._RouteManager = routeManager;
			this._DocumentObjectHolder = documentObjectHolder;
		}

		#endregion

		#region ISerialRoutesCreationHelper implemenration

		public IObjectHolder ObjectHolder { get { return _DocumentObjectHolder; } }

		public void LoadRoutesInfo(RoutePointFields routePointFields)
		{
			if (RequestedRoutesCategories == null) throw new Exception("Specifiy RequestedRoutesCategories property first!");

			// Reset first so results from an earlier load never survive; with no routes returned,
			// RouteInfos stays null.
			this._RouteInfos = null;
			this._RoutesDictionary.Clear();

			Route[] routes = this._RouteManager.Interface
				.GetDocumentRoutes(_DocumentObjectHolder.Id, RouteFields.All, routePointFields, RouteFilter.None);

			if (routes == null || routes.Length == 0) return;

			_RoutesDictionary.Clear();
			foreach (Route route in routes)
			{
				Route2 route2 = route as Route2;
				// Routes that are not Route2 are ignored and cannot be found as next routes later.
				if (route2 == null) { continue; }

				_RoutesDictionary[route2.OID] = route2;
			}


			//n^2 algorithm:
			foreach (var i in _RoutesDictionary)
			{
				Route2 route1 = i.Value;
				// Routes whose NextRoutes array is empty or holds several entries are skipped;
				// routes with null or exactly one next route go on.
				if (route1.NextRoutes != null && route1.NextRoutes.Length != 1) continue;

				Route2[] prev = Route2.GetPreviousRoutes(routes, route1);
				// Only routes for which GetPreviousRoutes returns null can start a chain.
				if (prev != null) continue;

				// The first requested category that the route's category is or inherits from gives
				// its slot; with categories [A, B, C], a route of category B goes to slot 1.
				for (int j = 0; j < RequestedRoutesCategories.Length; j++)
				{
					if (this._DocumentObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(route1.CategoryOID, RequestedRoutesCategories[j]))
					{
						this._AppendFoundedRoute(route1, j);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Stores the route in its slot, then follows its single next route recursively, so a whole
		/// chain fills the slots in order.
		/// </summary>
		private void _AppendFoundedRoute(Route2 route, int routeIndex)
		{
			// Allocated on first match, sized to the number of requested categories.
			if (this._RouteInfos == null) this._RouteInfos = new Route2[this.RequestedRoutesCategories.Length];
			this._RouteInfos[routeIndex] = route;

			// The chain ends at a route with null, zero or several next routes.
			if (route.NextRoutes == null || route.NextRoutes.Length != 1) return;

			Route2 nextRoute;
			// The chain also ends when the next route is not a Route2 of this document.
			if (!_RoutesDictionary.TryGetValue(route.NextRoutes[0], out nextRoute)) return;

			// The search starts at routeIndex itself, so a next route of the same category
			// replaces the route in that same slot; if no category matches, the chain ends.
			for (int j = routeIndex; j < RequestedRoutesCategories.Length; j++)
			{
				if (this._DocumentObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(nextRoute.CategoryOID, RequestedRoutesCategories[j]))
				{
					this._AppendFoundedRoute(nextRoute, j);
					return;
				}
			}
		}

		public Route2[] RouteInfos { get { return _RouteInfos; } }

		public ISerialRoutesCreationHelperSite Site { get; set; }

		/// <summary>
		/// Each index selects a requested category and yields one route object holding one route
		/// point. The method always returns null.
		/// </summary>
		public DS.OID[] CreateRoutes(int[] cateroyIndeces)
		{
			IJalmeZoSession session = this._DocumentObjectHolder.Session;
			// When the manager is not an IRouteManager3, routes are still created and saved but
			// never linked to other routes.
			IRouteManager3 routeManager = this._RouteManager.Interface as IRouteManager3;
			Route2[] lRoutesInfo = this.RouteInfos;

			// A transaction is begun only if none exists; a null t leaves the commit to the outer
			// transaction.
			using (ApplicationServer.ITransaction t = session.TransactionManager.BeginTransactionIfNotExist())
			{
				using (IObjectHolder routesStorage = session.OpenObject(Schema.RoutesStorage.OID))
				{
					DS.OID prevRouteId = OID.Unspecified;

					foreach (int routeIndex in cateroyIndeces)
					{
						ICategoryDescriptionHolder routesCategory = session.CategoriesManager.GetCategories(new DS.OID[] { this.RequestedRoutesCategories[routeIndex] })[0];
						using (IObjectHolder routeObject = routesStorage.CreateObject(routesStorage.Category[Schema.RoutesStorage.Attributes.Routes.Tag], routesCategory))
						{
							// Site sees the route object before its route point exists.
							if (this.Site != null) this.Site.OnRouteObjectCreating(routeObject, routeIndex);

							IAttributeDescriptionHolder attribute = routeObject.Category[Schema.Route.Attributes.RoutePoints.Tag];

							using (IObjectHolder routePointObject = routeObject.CreateObject(attribute, attribute.ContainedCategory))
							{
								if (this.Site != null) this.Site.OnRouteObjectPointCreated(routeObject, routePointObject);

								//post object
								routePointObject[Schema.RoutePoint.Attributes.Author.Tag].OID = session.ActAsUserOID;
								// The point is saved before its owning route object.
								routePointObject.SaveChanges();
							}

							routeObject.SaveChanges();
							// Validation runs only for a route object that is no longer new after
							// saving.
							if (!routeObject.IsNew) this._RouteManager.Interface.ValidateRoute(routeObject.Id, this._DocumentObjectHolder.Id);

							if (routeManager != null)
							{
								DS.OID prevRoute = OID.Unspecified;
								DS.OID nextRoute = OID.Unspecified;
								if (lRoutesInfo != null)
								{
									// Neighbours come from the adjacent slots: with RouteInfos
									// [R0, null, R2], creating index 1 links the new route between
									// R0 and R2.
									int previousCateroyIndex = routeIndex - 1;
									if (previousCateroyIndex >= 0 && lRoutesInfo[previousCateroyIndex] != null)
										prevRoute = lRoutesInfo[previousCateroyIndex].OID;

									int nextCateroyIndex = routeIndex + 1;
									if (nextCateroyIndex < lRoutesInfo.Length && lRoutesInfo[nextCateroyIndex] != null)
										nextRoute = lRoutesInfo[nextCateroyIndex].OID;


								}
								// Without a found previous route, the route created earlier in
								// this call is used, so indexes [0, 1] on an empty RouteInfos
								// chain the second route after the first.
								if (DS.OIDExtensions.IsEmptyOrUnspecified(prevRoute))
									prevRoute = prevRouteId;

								// When neither neighbour is known, no link call is made.
								if (!DS.OIDExtensions.IsEmptyOrUnspecified(prevRoute) && !DS.OIDExtensions.IsEmptyOrUnspecified(nextRoute))
								{
									routeManager.AddRoutesToExistingRoutes(new DS.OID[] { prevRoute }, new DS.OID[] { nextRoute }, new DS.OID[] { routeObject.Id });
								}
								else if (DS.OIDExtensions.IsEmptyOrUnspecified(prevRoute) && !DS.OIDExtensions.IsEmptyOrUnspecified(nextRoute))
								{
									routeManager.AddRoutesToExistingRoutes(null, new DS.OID[] { nextRoute }, new DS.OID[] { routeObject.Id });
								}
								else if (!DS.OIDExtensions.IsEmptyOrUnspecified(prevRoute) && DS.OIDExtensions.IsEmptyOrUnspecified(nextRoute))
								{
									routeManager.AddRoutesToExistingRoutes(new DS.OID[] { prevRoute }, null, new DS.OID[] { routeObject.Id });
								}

								// Remembered as the fallback previous route for the next index.
								prevRouteId = routeObject.Id;
							}
						}
					}
				}

				if (t != null) t.Commit();
			}

			return null;
		}

		/// <summary>
		/// Every given index must have a found route in RouteInfos; a null RouteInfos or an empty
		/// slot throws NullReferenceException before any removal in that loop step.
		/// </summary>
		public void RemoveRoutes(int[] cateroyIndeces)
		{
			IJalmeZoSession session = this._DocumentObjectHolder.Session;
			IRouteManager routeManager = this._RouteManager.Interface;

			Route2[] routesInfo = this.RouteInfos;


			using (ApplicationServer.ITransaction t = session.TransactionManager.BeginTransactionIfNotExist())
			{
				foreach (int routeIndex in cateroyIndeces)
				{
					routeManager.RemoveRouteFormDocument(_DocumentObjectHolder.Id, routesInfo[routeIndex].OID);
				}

				if (t != null) t.Commit();
			}
		}



		/// <summary>
		/// Array order defines the slot indexes used by RouteInfos, CreateRoutes and RemoveRoutes.
		/// </summary>
		public DS.OID[] RequestedRoutesCategories { get; set; }

		#endregion

	}
}
