/*
 * Base for handlers of route manager notifications. The constructor registers the instance with
 * the given concentrator through Advise, Dispose removes it with Unadvise, and each notification
 * method is an empty virtual for derived classes to override. Protected helpers resolve point OIDs
 * to RoutePoint objects through the event's route and skip points that resolve to null. They then
 * either visit each point or keep those whose category is or inherits from given categories, and
 * their bodies are timed by ExecutionTimeTrace on the main trace source.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes
{
	public class BaseProcessor : IRouteManagerEventsNotificatable, IDisposable
	{
		private IRoutesNotificatablesConcentrator _Concentrator;

		protected virtual IRoutesNotificatablesConcentrator Concentrator { get { return _Concentrator; } }

		public BaseProcessor(IRoutesNotificatablesConcentrator concentrator)
		{
			// A null concentrator throws at Advise, so construction fails before the object is
			// registered.
			_Concentrator = concentrator;
			_Concentrator.Advise(this);
		}

		protected delegate void PointIterator(RoutePoint point);

		protected virtual void IteratePoints(IRouteContext evContext, DS.OID[] pointsOIDs, PointIterator iterator)
		{
			using (var trace = new ExecutionTimeTrace(Dravodor.JalmeZo.ExternalModules.EDMS.Components.TraceSources.Main.Instance, "EDMS.Components.Routes.BaseProcessor.IteratePoints"))
			{
				RoutePoint[] points = evContext.Route.GetRoutePointsFromOIDs(pointsOIDs);

				for (int i = 0; i < points.Length; i++)
					if (points[i] != null)
						iterator(points[i]);
			}
		}

		protected virtual List<DS.OID> FilterByCategory(IRouteContext evContext, DS.OID categoryOID, DS.OID[] pointsOIDs)
		{
			using (var trace = new ExecutionTimeTrace(Dravodor.JalmeZo.ExternalModules.EDMS.Components.TraceSources.Main.Instance, "EDMS.Components.Routes.BaseProcessor.FilterByCategory"))
			{
				List<DS.OID> obs = new List<DS.OID>();
				List<DS.OID> categories = new List<DS.OID>();

				RoutePoint[] points = evContext.Route.GetRoutePointsFromOIDs(pointsOIDs);

				// Only non-null points go into pointsOIDs2, obs and categories, which keeps the
				// three lists aligned so that flags[i] refers to pointsOIDs2[i]. For points [A,
				// null, B] where only A matches, pointsOIDs2 is [A, B], flags is [true, false] and
				// the result is [A].
				List<DS.OID> pointsOIDs2 = new List<DS.OID>();
				for (int i = 0; i < points.Length; i++)
					if (points[i] != null)
					{
						pointsOIDs2.Add(points[i].OID);
						obs.Add(points[i].CategoryOID);
						categories.Add(categoryOID);
					}

				bool[] flags = evContext.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(obs.ToArray(), categories.ToArray());

				List<DS.OID> resultsObs = new List<DS.OID>();
				for (int i = 0; i < pointsOIDs2.Count; i++)
					if (flags[i])
						resultsObs.Add(pointsOIDs2[i]);

				return resultsObs;
			}
		}

		protected virtual List<DS.OID> FilterByCategory(IRouteContext evContext, DS.OID[] categoryOID, DS.OID[] pointsOIDs)
		{
			using (var trace = new ExecutionTimeTrace(Dravodor.JalmeZo.ExternalModules.EDMS.Components.TraceSources.Main.Instance, "EDMS.Components.Routes.BaseProcessor.FilterByCategory"))
			{
				RoutePoint[] points = evContext.Route.GetRoutePointsFromOIDs(pointsOIDs);

				Dictionary<DS.OID, object> categoriesDict = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

				// The buffer is sized to the candidate categories and refilled for each point with
				// that point's category, so one IsOrInheritedFrom call tests the point against
				// every candidate. For candidates [X, Y] and a point inheriting only from Y, flags
				// is [false, true] and the point is kept.
				DS.OID[] obs = new DS.OID[categoryOID.Length];
				for (int i = 0; i < points.Length; i++)
				{
					if (points[i] == null)
						continue;

					for (int j = 0; j < obs.Length; j++)
						obs[j] = points[i].CategoryOID;
					bool[] flags = evContext.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(obs, categoryOID);

					for (int j = 0; j < flags.Length; j++)
						if (flags[j])
							categoriesDict[points[i].OID] = null;
				}

				DS.OID[] categories = Dravodor.TemplateLibrary.Sets.GetKeyArray(categoriesDict);

				var list = new List<DS.OID>(categories);

				return list;
			}
		}

		// IRouteManagerEventsNotificatable implementation
		// ===============================================
		public virtual void OnAfterRouteCreated(IRouteContext evContext) { }
		public virtual void OnAfterRouteStarted(IRouteContext evContext) { }
		public virtual void OnAfterRouteFinished(IRouteContext evContext) { }
		public virtual void OnAfterPointsAdded(IRouteContext evContext, params DS.OID[] pointsOIDs) { }
		public virtual void OnBeforePointsDeleted(IRouteContext evContext, params DS.OID[] pointsOIDs) { }
		public virtual void OnBeforePointsStarted(IRouteContext evContext, params DS.OID[] pointsOIDs) { }
		public virtual void OnBeforePointsFinished(IRouteContext evContext, params DS.OID[] pointsOIDs) { }
		public virtual void OnAfterPointsStarted(IRouteContext evContext, params DS.OID[] pointsOIDs) { }
		public virtual void OnAfterPointsFinished(IRouteContext evContext, params DS.OID[] pointsOIDs) { }

		// IDisposable implementation
		// ==========================
		public void Dispose() { Dispose(true); }

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Clearing the field after Unadvise makes a second Dispose a no-op, and the
				// Concentrator property returns null from then on.
				if (_Concentrator != null)
					_Concentrator.Unadvise(this);
				_Concentrator = null;
			}
		}
	}
}
