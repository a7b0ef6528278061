using System;
using System.Collections.Generic;
using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using PMC = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Z = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	/// <summary>
	/// The members of IRouteManager and IRouteManager3 (part 015) that Manager.cs does not hold; the
	/// clients call them through the route manager (154's RouteManagerReactivator and
	/// SerialRoutesCreationHelper, 037's DataRepresentation).
	/// </summary>
	internal partial class Manager
	{
		/// <summary>
		/// Removes the points from the route; every point must belong to routeOID.
		/// </summary>
		public void DeletePoints(OID routeOID, params OID[] pointsOIDs)
		{
			if (routeOID.IsEmptyOrUnspecified())
				throw new ArgumentException(nameof(routeOID), nameof(routeOID));
			if (pointsOIDs == null || pointsOIDs.Length == 0)
				throw new ArgumentNullException(nameof(pointsOIDs));

			DS.ObjectProperty[][] routeProperties = _UserSession.ObjectDataManager.GetProperties(pointsOIDs,
				new DS.TPropertyTag[] { Schema.RoutePoint.Attributes.Route.Tag });
			for (int i = 0; i < pointsOIDs.Length; i++)
			{
				if (routeProperties[i] == null || !routeProperties[i][0].PropertyTag.IsEquals(Schema.RoutePoint.Attributes.Route.Tag)
					|| !routeProperties[i][0].Value.GetoidVal().IsEquals(routeOID))
					throw new ArgumentException(pointsOIDs[i].ToStringRepresentation(), nameof(pointsOIDs));
			}

			new RoutePointsRemover(_UserSession, _RouteContextsHolder, _EventConcentrator).RemovePoints(pointsOIDs);
		}

		/// <summary>
		/// Copies the point once for every executor. Each copy takes the place of the point: it
		/// follows the point's previous points and leads to the point's next points.
		/// </summary>
		public OID[] CreatePointsCopiesToExecutors(OID routeOID, OID pointOID, params OID[] executorsOIDs)
		{
			if (routeOID.IsEmptyOrUnspecified())
				throw new ArgumentException(nameof(routeOID), nameof(routeOID));
			if (pointOID.IsEmptyOrUnspecified())
				throw new ArgumentException(nameof(pointOID), nameof(pointOID));
			if (executorsOIDs == null || executorsOIDs.Length == 0)
				throw new ArgumentNullException(nameof(executorsOIDs));

			var copiesOIDs = new OID[executorsOIDs.Length];
			using (RouteContext context = _RouteContextsHolder.GetContext(_UserSession, routeOID, RouteQueryContext.CreatePointsCopiesToExecutors))
			{
				OID[] previousPointsOIDs = context.Route.GetPreviousPoints(pointOID);
				OID[] nextPointsOIDs = context.Route.GetNextPoints(pointOID, false) ?? new OID[0];

				using (TransactionWithEventsMarker transaction = new TransactionWithEventsMarker(_UserSession.EventsManager, _UserSession.TransactionManager))
				{
					for (int i = 0; i < executorsOIDs.Length; i++)
					{
						copiesOIDs[i] = _UserSession.ObjectDataManager.CopyObject(pointOID, routeOID, Schema.Route.Attributes.RoutePoints.Tag,
							Schema.RoutePoint.Attributes.NextRoutePoints.Tag);
						_UserSession.ObjectDataManager.SetProperties(copiesOIDs[i], new DS.ObjectProperty[] {
							PMC.Create(executorsOIDs[i], Schema.RoutePoint.Attributes.Executor.Tag),
							PMC.Create(nextPointsOIDs, Schema.RoutePoint.Attributes.NextRoutePoints.Tag) });
					}

					if (previousPointsOIDs != null)
					{
						for (int i = 0; i < previousPointsOIDs.Length; i++)
						{
							OID[] next = context.Route.GetNextPoints(previousPointsOIDs[i], false) ?? new OID[0];
							Arrays.Merge<OID>(ref next, copiesOIDs, Z.EqualityComparer.Instance);
							_UserSession.ObjectDataManager.SetProperties(previousPointsOIDs[i], new DS.ObjectProperty[] {
								PMC.Create(next, Schema.RoutePoint.Attributes.NextRoutePoints.Tag) });
							context.UpdatePoint(previousPointsOIDs[i], next, null);
						}
					}

					DS.ObjectProperty[][] copiesProperties = _UserSession.ObjectDataManager.GetProperties(copiesOIDs, new DS.TPropertyTag[] {
						Schema.RoutePoint.Attributes.Active.Tag, Schema.RoutePoint.Attributes.Author.Tag,
						Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag, Schema.RoutePoint.Attributes.Executor.Tag,
						Schema.RoutePoint.Attributes.FinishDate.Tag, Schema.RoutePoint.Attributes.StartDate.Tag,
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });
					for (int i = 0; i < copiesOIDs.Length; i++)
						context.AddPoint(copiesOIDs[i], nextPointsOIDs, copiesProperties[i]);

					_EventConcentrator.OnAfterPointsAdded(context, copiesOIDs);

					transaction.Commit();
				}
			}
			return copiesOIDs;
		}

		/// <summary>
		/// Writes the structure back: each node's point gets its children as next points (the
		/// reverse of GetArrangerRouteStructure). Nodes may belong to several routes.
		/// </summary>
		public void ArrangerRoute(PointNode[] routeStructure)
		{
			if (routeStructure == null || routeStructure.Length == 0)
				throw new ArgumentNullException(nameof(routeStructure));

			var nodes = new Dictionary<OID, PointNode>(Z.EqualityComparer.Instance);
			PointNode.ForEach(routeStructure, node => { nodes[node.PointOID] = node; }, node => node.Children != null);

			OID[] pointsOIDs = nodes.GetKeyArray();
			DS.ObjectProperty[][] routeProperties = _UserSession.ObjectDataManager.GetProperties(pointsOIDs,
				new DS.TPropertyTag[] { Schema.RoutePoint.Attributes.Route.Tag });

			var nextByRoute = new Dictionary<OID, List<KeyValuePair<OID, OID[]>>>(Z.EqualityComparer.Instance);
			using (TransactionWithEventsMarker transaction = new TransactionWithEventsMarker(_UserSession.EventsManager, _UserSession.TransactionManager))
			{
				using (ObjectPropertiesHolder propsWriter = new ObjectPropertiesHolder(_UserSession))
				{
					for (int i = 0; i < pointsOIDs.Length; i++)
					{
						if (routeProperties[i] == null || !routeProperties[i][0].PropertyTag.IsEquals(Schema.RoutePoint.Attributes.Route.Tag))
							throw new ArgumentException(pointsOIDs[i].ToStringRepresentation(), nameof(routeStructure));

						PointNode[] children = nodes[pointsOIDs[i]].Children ?? new PointNode[0];
						var next = new OID[children.Length];
						for (int j = 0; j < children.Length; j++)
							next[j] = children[j].PointOID;

						propsWriter.AddProperties(pointsOIDs[i], PMC.Create(next, Schema.RoutePoint.Attributes.NextRoutePoints.Tag));

						OID routeOID = routeProperties[i][0].Value.GetoidVal();
						List<KeyValuePair<OID, OID[]>> routePoints;
						if (!nextByRoute.TryGetValue(routeOID, out routePoints))
							nextByRoute[routeOID] = routePoints = new List<KeyValuePair<OID, OID[]>>();
						routePoints.Add(new KeyValuePair<OID, OID[]>(pointsOIDs[i], next));
					}
					propsWriter.SetProperties();
				}
				transaction.Commit();
			}

			foreach (var route in nextByRoute)
			{
				using (RouteContext context = _RouteContextsHolder.GetContext(_UserSession, route.Key, RouteQueryContext.None))
				{
					foreach (var point in route.Value)
						context.UpdatePoint(point.Key, point.Value, null);
				}
			}
		}

		/// <summary>
		/// A document may be sent on only when it carries a registration record (the clients
		/// refuse with "the document is not registered" when this returns false).
		/// </summary>
		public bool CanSendForRegistartion(OID documentOID)
		{
			if (documentOID.IsEmptyOrUnspecified())
				throw new ArgumentException(nameof(documentOID), nameof(documentOID));

			return new Registration.Helpers.CheckRegNumber(_UserSession).IsRegistered(documentOID);
		}

		/// <summary>
		/// Chains whole routes: every route in routeOIDs follows previousRoutesOIDs and leads to
		/// nextRoutesOIDs (the NextRoutes links, as RoutePointsAdder does for points).
		/// </summary>
		public void AddRoutesToExistingRoutes(OID[] previousRoutesOIDs, OID[] nextRoutesOIDs, params OID[] routeOIDs)
		{
			RoutePointsAdder adder = new RoutePointsAdder(_UserSession, _RouteContextsHolder, _EventConcentrator);

			adder.AddRoutesToExistingRoutes(previousRoutesOIDs, nextRoutesOIDs, routeOIDs);
		}
	}
}
