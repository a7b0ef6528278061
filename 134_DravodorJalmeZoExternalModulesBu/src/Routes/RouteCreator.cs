/*
 * Creates routes for documents either from caller-built route descriptions or by copying route
 * templates. The description path first builds aligned arrays and lists of parents, container
 * tags, OIDs and property sets for every route and point. Then, in one transaction, it creates the
 * routes, creates the points, adds next-point and document links, and raises an after-created
 * event per route before committing. The template path copies each template into the route
 * storage, validates it against its document and raises the same event. Finally it starts the
 * routes flagged for starting, all inside one transaction.
 */
using System.Collections.Generic;
using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using href = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using odmSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using System;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Storage;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	/// <summary>
	/// Builds on BaseContextAndSession, whose session, context holder and event concentrator are
	/// used by every creation method here.
	/// </summary>
	class RouteCreator : BaseContextAndSession
	{
		IRoutePointsSpecialReplacerFactory _RoutePointsSpecialReplacerFactory;
		IRouteStorage _RouteStorage;

		/// <summary>
		/// Both extra dependencies are required. The factory is only passed on to RouteStarter when
		/// template routes are started, and the storage supplies the parent for described routes.
		/// </summary>
		public RouteCreator(ISession userSession, IRouteContextsHolder contextsHolder,
			IRouteManagerEventsNotificatable2 eventConcentrator,
			IRoutePointsSpecialReplacerFactory routePointsSpecialReplacerFactory,
			IRouteStorage routeStorage) :
				base(userSession, contextsHolder, eventConcentrator)
		{
			if (routePointsSpecialReplacerFactory == null) throw new ArgumentNullException("routePointsSpecialReplacerFactory");
			if (routeStorage == null) throw new ArgumentNullException("routeStorage");

			_RoutePointsSpecialReplacerFactory = routePointsSpecialReplacerFactory;
			_RouteStorage = routeStorage;
		}

		/// <summary>
		/// documentsOIDs and routes are parallel: routes[i] is created for and linked to
		/// documentsOIDs[i], so routes must be at least as long as documentsOIDs. Point OIDs chosen
		/// here are written back into the passed Route objects.
		/// </summary>
		internal void CreateRoutes(OID[] documentsOIDs, Route[] routes)
		{
			IObjectDataManager objDM = _UserSession.ObjectDataManager;

			// Per-route arrays are indexed by document. The per-point lists grow across all
			// routes, and routesVecParents, routesVecTags, allRoutesVec and destinationParameters
			// stay aligned, one entry per point.
			OID[] routesStorageOIDs = new OID[documentsOIDs.Length];
			List<OID> allRoutesVec = new List<OID>();

			TPropertyTag[] routesStorageTags = new TPropertyTag[documentsOIDs.Length];
			List<TPropertyTag> routesVecTags = new List<TPropertyTag>();
			ObjectProperty[][] parameters = new ObjectProperty[documentsOIDs.Length][];
			List<ObjectProperty[]> destinationParameters = new List<ObjectProperty[]>();

			OID[] destOIDs = new OID[documentsOIDs.Length];
			List<OID> routesVecParents = new List<OID>();

			// ROUTES VEC
			List<OID> header_ParentsVec = new List<OID>(); // Объекты по которым нужно делать отношения и дочерние объекты
			List<TPropertyTag[]> header_ContainerTag = new List<TPropertyTag[]>();
			List<OID[][]> header_addedObj = new List<OID[][]>();


			for (int i = 0; i < documentsOIDs.Length; i++)
			{
				// OIDs
				var rootOid = _RouteStorage.GetRouteStorage();
				// The storage OID is requested again for each document and becomes the route's
				// parent under the storage's Routes tag.
				routesStorageOIDs[i] = rootOid;
				routesStorageTags[i] = href.RoutesStorage.Attributes.Routes.Tag;

				// A route keeps its own OID only when the OID flag is set in Fields; otherwise a
				// new OID is generated here, before creation, so points and links can already
				// refer to it.
				var route = routes[i];

				// OIDs
				destOIDs[i] = (route.Fields & RouteFields.OID) == RouteFields.OID ? route.OID : ApplicationServer.Converters.OID.NewOID(0);

				// Category and author fall back to the route category and to the user the session
				// acts as when their flags are not set; display name and linked document are
				// always written.
				var res = new ObjectProperty[]
					{
						// Категория переносимого объекта
						ObjectPropertyBuilder.Create((route.Fields & RouteFields.CategoryOID) == RouteFields.CategoryOID?
							route.CategoryOID : href.Route.Category.OID,odmSchema.PropertyTags.ObjectCategoryOID),
						// Автор
						ObjectPropertyBuilder.Create(((route.Fields & RouteFields.Author) == RouteFields.Author)?
							route.Author : _UserSession.AccessControlManager.RoleManager.ActAsUserOID, href.Route.Attributes.Author.Tag),
						// Отображаемое имя
						ObjectPropertyBuilder.Create(route.DisplayName, odmSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(documentsOIDs[i], href.Route.Attributes.LinkedDocument.Tag)
					};
				parameters[i] = res;

				// A route without points is still created and linked to its document; only the point
				// copying is skipped.
				if (route.Points != null)
				{
					// Копируем объекты точек

					for (int j = 0; j < route.Points.Length; j++)
					{
						// Point OIDs follow the same rule as route OIDs and are stored back on the
						// point. NextPointsOIDs that use caller-chosen OIDs can therefore refer to
						// points created in this same call.
						var routePointOID = (route.Points[j].Fields & RoutePointFields.OID) == RoutePointFields.OID ?
							route.Points[j].OID : ApplicationServer.Converters.OID.NewOID(0);
						route.Points[j].OID = routePointOID;
						allRoutesVec.Add(routePointOID);
						routesVecParents.Add(destOIDs[i]);
						routesVecTags.Add(href.Route.Attributes.RoutePoints.Tag);

						Dravodor.JalmeZo.ApplicationServer.Utilities.ObjectPropertyList prop = new ObjectPropertyList();
						prop.Add(new ObjectProperty[] {
								// Ссылка на документ 
								ObjectPropertyBuilder.Create(documentsOIDs[i],href.RoutePoint.Attributes.LinkedDocument.Tag),
								// Категория переносимого объекта
								ObjectPropertyBuilder.Create((route.Points[j].Fields & RoutePointFields.CategoryOID) == RoutePointFields.CategoryOID?
								route.Points[j].CategoryOID:href.RoutePoint.Category.OID,odmSchema.PropertyTags.ObjectCategoryOID),
								// Исполнитель
								ObjectPropertyBuilder.Create(route.Points[j].ExecutorOID,href.RoutePoint.Attributes.Executor.Tag),
								// Имя
								ObjectPropertyBuilder.Create(route.Points[j].DisplayName,odmSchema.PropertyTags.DisplayName),
								// Автор
								ObjectPropertyBuilder.Create(((route.Points[j].Fields & RoutePointFields.Author) == RoutePointFields.Author)?
								route.Points[j].AuthorOID : _UserSession.AccessControlManager.RoleManager.ActAsUserOID, href.RoutePoint.Attributes.Author.Tag),
								// Ссылка на объект route 
								ObjectPropertyBuilder.Create(destOIDs[i],href.RoutePoint.Attributes.Route.Tag)
								});

						// The estimated finish date is written only when its flag is set;
						// otherwise the point gets no such property.
						if ((route.Points[j].Fields & RoutePointFields.EstimatedFinishDate) == RoutePointFields.EstimatedFinishDate)
						{
							
							prop.AddRange(new ObjectProperty[] {
								// дата ожидаемого выполнения точки
								ObjectPropertyBuilder.Create(route.Points[j].EstimatedFinishDate,href.RoutePoint.Attributes.EstimatedFinishDate.Tag),
								});
						}


						destinationParameters.Add(prop.ToArray());

						var routeMapOids = route.Points[j].NextPointsOIDs;

						// Next-point links are queued as children of this point and added only
						// after all points exist.
						if (routeMapOids != null && routeMapOids.Length > 0)
						{
							header_ParentsVec.Add(routePointOID);
							header_ContainerTag.Add(new TPropertyTag[] { href.RoutePoint.Attributes.NextRoutePoints.Tag });
							header_addedObj.Add(new OID[][] { routeMapOids });
						}


					}// for Подготовка данных для route points
				}

				// Привязываем Route к документам 
				header_ParentsVec.Add(documentsOIDs[i]);
				// Every route, with or without points, is linked to its document under the
				// document's Routes tag.
				header_ContainerTag.Add(new TPropertyTag[] { href.Document.Attributes.Routes.Tag });
				header_addedObj.Add(new OID[][] { new OID[] { destOIDs[i] } });
			}

			// Order matters here. Routes must exist before points are created under them, and both
			// must exist before AddChildren links points to next points and documents to routes.
			// Commit runs only after every creation and every after-created handler has returned
			// without throwing.
			using (TransactionWithEventsMarker ti = new TransactionWithEventsMarker(_UserSession.EventsManager,
				_UserSession.TransactionManager))
			{
				// Создаём объекты route и привязываем их к routesStorage
				objDM.CreateObjectsWithOID(routesStorageOIDs, routesStorageTags, destOIDs, parameters);
				// Создаём объекты точек и привязываем их к route
				objDM.CreateObjectsWithOID(routesVecParents.ToArray(), routesVecTags.ToArray(), allRoutesVec.ToArray(), destinationParameters.ToArray());

				// Добавляем дочерние объекты
				objDM.AddChildren(header_ParentsVec.ToArray(), header_ContainerTag.ToArray(), header_addedObj.ToArray());

				// Вызываем события после создания route
				for (int i = 0; i < destOIDs.Length; i++)
				{
					// Each event gets a context opened for the new route, which is disposed as
					// soon as the handler returns.
					using (var routeContext = _RouteContextsHolder.GetContext(_UserSession, destOIDs[i], RouteQueryContext.CreateRoutes))
						((IRouteManagerEventsNotificatable)_EventConcentrator).OnAfterRouteCreated(routeContext);
				}
				ti.Commit();
			}
		}

		/// <summary>
		/// Applies one start flag to every document and delegates to the per-document overload.
		/// </summary>
		internal OID[] CreateRoutes(OID[] documentsOIDs, OID[] routeTemplatesOIDs, bool startRoutes)
		{
			var res = new bool[documentsOIDs.Length];
			for (int i = 0; i < res.Length; i++)
				res[i] = startRoutes;

			return CreateRoutes(documentsOIDs, routeTemplatesOIDs, res);
		}

		/// <summary>
		/// documentsOIDs, routeTemplatesOIDs and startRoutes are parallel, and the new route OIDs
		/// are returned in document order.
		/// </summary>
		internal OID[] CreateRoutes(OID[] documentsOIDs, OID[] routeTemplatesOIDs, bool[] startRoutes)
		{
			var routesStorageOID = ApplicationServer.Converters.OID.Unspecified;
			//Getting the OID of Storage for Routes
			IRouteStorageManager manager = (IRouteStorageManager)_UserSession.ExternalModulesManager.GetExternalModuleInterface
				("Business logic", typeof(IRouteStorageManager).FullName);
			// The storage OID is fetched once through the business logic module interface and used
			// as the parent of every copied route.
			routesStorageOID = manager.GetRouteStorage();

			using (TransactionWithEventsMarker ti = new TransactionWithEventsMarker(_UserSession.EventsManager,
					_UserSession.TransactionManager))
			{
				List<OID> allOIDs = new List<OID>();
				List<OID> routesBeenStarted = new List<OID>();

				RouteValidator validator = new RouteValidator(_UserSession);

				for (int i = 0; i < documentsOIDs.Length; i++)
				{
					// A fresh copier copies template i under the storage's Routes tag, and the
					// copy is validated against its document before its event is raised.
					RouteCopy2 copier = new RouteCopy2(_UserSession.ObjectDataManager);

					var oid = copier.CopyRouteObject(routesStorageOID, Schema.RoutesStorage.Attributes.Routes.Tag,
						routeTemplatesOIDs[i]);
					
					if(startRoutes[i])
						routesBeenStarted.Add(oid);

					allOIDs.Add(oid);

					validator.ValidateRoute(oid, documentsOIDs[i]);
					using (var routeContext = _RouteContextsHolder.GetContext(_UserSession, oid, RouteQueryContext.CreateRoutes))
						((IRouteManagerEventsNotificatable)_EventConcentrator).OnAfterRouteCreated(routeContext);
				}


				// Flagged routes are started together after every copy has been created and
				// validated, still inside the same transaction.
				if (routesBeenStarted.Count != 0)
				{
					RouteStarter starter = new RouteStarter(_UserSession, _RoutePointsSpecialReplacerFactory, _RouteContextsHolder, _EventConcentrator);
					starter.StartRoutes(routesBeenStarted.ToArray());
				}
				// The OID array is returned only after Commit succeeds.
				ti.Commit();

				return allOIDs.ToArray();
			}
		}


	}
}
