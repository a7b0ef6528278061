using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.Request;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using RequestSchema = Dravodor.JalmeZo.ExternalModules.Request.Schema;
using ApprovalCategory = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category;

namespace Dravodor.JalmeZo.ExternalModules.Workflows.Request
{
	/// <summary>
	/// Makes a request's routes from the route templates of its type and of its department (the business logic's route code) and
	/// starts them, on the calling user's session.
	/// </summary>
	class RequestsManagement : DisposableMarshalByRefObject, IRequestsManagement
	{
		readonly ISession _Session;

		public RequestsManagement(ISession session)
		{
			_Session = session;
		}

		IRouteManager3 _RouteManager()
		{
			return (IRouteManager3)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
		}

		/// <summary>
		/// The routes of the request's type, then those its department has in the routes-per-department dictionary, each made from its
		/// template and chained after the one before it; their points in route order, and among them the approval points.
		/// </summary>
		public DS.OID[] PrepareRequestRoutes(DS.OID requestID, out DS.OID[] approvalRoutePoints)
		{
			var data = _Session.ObjectDataManager;
			DS.ObjectProperty[] request = data.GetProperties(requestID, new[] { RequestSchema.Request.Attributes.Type.Tag, RequestSchema.Request.Attributes.FromDepartment.Tag });
			var templates = new List<DS.OID>();
			if (request[0].PropertyTag.IsEquals(RequestSchema.Request.Attributes.Type.Tag))
				templates.AddRange(data.GetChildren(request[0].Value.GetoidVal(), RequestSchema.RequestType.Attributes.LinkedRoutes.Tag) ?? new DS.OID[0]);
			if (request[1].PropertyTag.IsEquals(RequestSchema.Request.Attributes.FromDepartment.Tag))
			{
				DS.OID[] entries = data.GetChildren(new[] { RequestSchema.DictionaryRoutesDepartments.Objects.OID },
					new[] { RequestSchema.DictionaryRoutesDepartments.Attributes.RoutesDepartments.Tag },
					new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { new PropertyRestrictionHelper(
						RequestSchema.RoutesDepartments.Attributes.Department.Tag, request[1].Value.GetoidVal(), DS.relopEQ.ConstVal) }).GetTableRestriction(),
					default(DS.SortOrderSet));
				foreach (DS.OID entry in entries ?? new DS.OID[0])
					templates.AddRange(data.GetChildren(entry, RequestSchema.RoutesDepartments.Attributes.Routes.Tag) ?? new DS.OID[0]);
			}
			if (templates.Count == 0)
				throw new RequestException(Resources.ForDepartmentNotFindRoute);
			var categories = data.CategoriesManager;
			templates = templates.Where(t => categories.IsOrInheritedFrom(_Category(t), RoutesSchema.Route.Category.OID)).ToList();
			if (templates.Count == 0)
				throw new RequestException(Resources.NoSuitableRoutesFound);

			var points = new List<DS.OID>();
			using (IRouteManager3 routes = _RouteManager())
			{
				DS.OID previous = OIDs.Unspecified;
				foreach (DS.OID template in templates)
				{
					DS.OID route = routes.CreateRoute(requestID, template, false);
					if (!OIDs.IsUnspecified(previous))
						routes.AddRoutesToExistingRoutes(new[] { previous }, null, route);
					previous = route;
					points.AddRange(_InRouteOrder(data.GetChildren(route, RoutesSchema.Route.Attributes.RoutePoints.Tag) ?? new DS.OID[0]));
				}
			}
			approvalRoutePoints = points.Where(p => categories.IsOrInheritedFrom(_Category(p), ApprovalCategory.OID)).ToArray();
			return points.ToArray();
		}

		DS.OID _Category(DS.OID objectID)
		{
			return _Session.ObjectDataManager.GetProperties(objectID, new[] { ObjectsSchema.PropertyTags.ObjectCategoryOID })[0].Value.GetoidVal();
		}

		/// <summary>The points from those no other point leads to, each after the points that lead to it.</summary>
		List<DS.OID> _InRouteOrder(DS.OID[] points)
		{
			var next = new Dictionary<DS.OID, DS.OID[]>(OIDs.EqualityComparer.Instance);
			DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(points, new[] { RoutesSchema.RoutePoint.Attributes.NextRoutePoints.Tag });
			for (int i = 0; i < points.Length; i++)
				next[points[i]] = properties[i][0].PropertyTag.IsEquals(RoutesSchema.RoutePoint.Attributes.NextRoutePoints.Tag) ? properties[i][0].Value.GetMVoidVal() : new DS.OID[0];
			var ordered = new List<DS.OID>();
			var seen = new HashSet<DS.OID>(OIDs.EqualityComparer.Instance);
			var queue = new Queue<DS.OID>(points.Where(p => !next.Values.Any(n => n.Contains(p, OIDs.EqualityComparer.Instance))));
			while (queue.Count > 0)
			{
				DS.OID point = queue.Dequeue();
				if (!next.ContainsKey(point) || !seen.Add(point))
					continue;
				ordered.Add(point);
				foreach (DS.OID following in next[point])
					queue.Enqueue(following);
			}
			ordered.AddRange(points.Where(p => !seen.Contains(p)));
			return ordered;
		}

		/// <summary>The request goes "Under consideration" and the routes made for it start.</summary>
		public void StartRequest(DS.OID requestID)
		{
			var data = _Session.ObjectDataManager;
			data.SetProperties(requestID, new[] { ObjectPropertyBuilder.Create(RequestSchema.RequestState.Objects.UnderConsiderationOID, RequestSchema.Request.Attributes.State.Tag) });
			DS.OID[] made = (data.GetChildren(requestID, RequestSchema.Request.Attributes.Routes.Tag) ?? new DS.OID[0])
				.Where(r => !data.GetProperties(r, new[] { RoutesSchema.Route.Attributes.StartDate.Tag })[0].PropertyTag.IsEquals(RoutesSchema.Route.Attributes.StartDate.Tag)).ToArray();
			if (made.Length == 0)
				return;
			using (IRouteManager routes = _RouteManager())
				routes.StartRoutes(made);
		}
	}
}
