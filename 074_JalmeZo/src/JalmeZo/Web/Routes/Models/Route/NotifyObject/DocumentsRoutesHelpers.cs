/*
 * Keeps an in-memory map of the routes of one document and the points of each route, and turns raw
 * object-container events from the session into route and point notifications. Initialize fills
 * two maps, one from each route to its point set and one from each point to its route, then
 * registers this object with the session's event manager. OnEvent hands each batch to
 * EventTranslator, and the OnRows callbacks update the maps and collect the affected OIDs. Each
 * collected set is raised through _SendEvent on a queue worker, and exceptions from handlers are
 * swallowed there. Dispose unregisters this object and drops the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;
using DS.Events;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

namespace JalmeZo.Web.Routes.Models.Route.NotifyObject
{
	using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
	using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

	internal class DocumentsRoutesHelpers : DisposableMarshalByRefObject, IEventSubscriber, IObjectContainerNotifierEx
	{
		private IJalmeZoSession _JalmeZoSession;
		/// <summary>
		/// Initialize resets this to Unspecified when the given OID is itself a route. After that,
		/// the document-level branches of OnRowsAdded and OnRowsDeleted never match.
		/// </summary>
		private OID _DocumentOID;
		/// <summary>
		/// Маршруты с токами маршрутов
		/// </summary>
		private readonly Dictionary<OID, HashSet<OID>> _RoutesOIDsToPointsOIDs = new Dictionary<OID, HashSet<OID>>(OIDConverter.EqualityComparer.Instance);
		/// <summary>
		/// Токи маршрутов с маршрутами
		/// </summary>
		private readonly Dictionary<OID, OID> _PointsOIDsRoutesOIDs = new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance);
		private ThreadPoolQueueWorker _PollThreadPoolQueueWorker = new ThreadPoolQueueWorker();

		public DocumentsRoutesHelpers(IJalmeZoSession jalmeZoSession, OID documentOID)
		{
			this._JalmeZoSession = jalmeZoSession;
			this._DocumentOID = documentOID;
		}

		/// <summary>
		/// Returns false only when there is no session, or when nothing was cached and no document
		/// OID remains to watch.
		/// </summary>
		public bool Initialize()
		{
			if (this._JalmeZoSession == null) return false;

			//Получение маршрутов
			OID[] routesOIDs = null;
			if (this._JalmeZoSession.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(this._DocumentOID, Route.Category.OID, true))
			{
				// A route passed in directly becomes the only tracked route.
				routesOIDs = new OID[] { this._DocumentOID };
				this._DocumentOID = OIDConverter.Unspecified;
			}
			else
				routesOIDs = this._JalmeZoSession.ObjectDataManager.GetChildren(this._DocumentOID, Document.Attributes.Routes.Tag);

			// Example: for a document with no routes, _FillRoutePointsCache returns false. The
			// document OID is still specified, so the check passes, events are subscribed and
			// routes added later are reported.
			if (!this._FillRoutePointsCache(routesOIDs) && this._DocumentOID.IsEmptyOrUnspecified()) return false;

			this._SubscribeEvents();

			return true;
		}

		/// <summary>
		/// Заполнение кэша точек маршрутов в памяти
		/// </summary>
		private bool _FillRoutePointsCache(OID[] routesOIDs)
		{
			// An empty route list returns false, and Initialize treats that as a failure only when
			// no document is being watched.
			if (this._JalmeZoSession == null || routesOIDs == null || routesOIDs.Length == 0) return false;

			//Проход по маршрутам
			foreach (ParentAndChildren item in this._JalmeZoSession.ObjectDataManager.GetChildren(routesOIDs, routesOIDs.Select(x => Route.Attributes.RoutePoints.Tag).ToArray(), true))
			{
				// The children are fetched in one batched call, with the RoutePoints tag repeated
				// once per route so both arrays line up by index. Each result item names its route
				// as ParentOID.
				var routeOID = item.ParentOID;

				var routePointsCache = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);

				// Only a single child container is read; any other shape stores the route with an
				// empty step set. A non-step container skips the route entirely, leaving it out of
				// the cache; an empty step list stores the route with an empty step set.
				if (item.Children != null && item.Children.Length == 1)
				{
					ParentAndChildren.ContainerTagsAndChildren containerTagsAndChildren = item.Children[0];
					if (containerTagsAndChildren.ContainerTag.IsEquals(Route.Attributes.RoutePoints.Tag) == false) continue;
					
					foreach (OID routePointOID in containerTagsAndChildren.OIDs ?? new OID[0])
					{
						routePointsCache.Add(routePointOID);
						// If a point is listed under two routes, the point map keeps the route
						// that was read last.
						this._PointsOIDsRoutesOIDs[routePointOID] = routeOID;
					}					
				}

				this._RoutesOIDsToPointsOIDs[routeOID] = routePointsCache;
			}

			return true;
		}

		public event EventHandler<RoutesPointsEventArgs> RoutesAdded;
		public event EventHandler<RoutesPointsEventArgs> RoutesChanged;
		public event EventHandler<RoutesPointsEventArgs> RoutesRemoved;
		public event EventHandler<RoutesPointsEventArgs> RoutesStarted;
		public event EventHandler<RoutesPointsEventArgs> PointsAdded;
		public event EventHandler<RoutesPointsEventArgs> PointsChanged;
		public event EventHandler<RoutesPointsEventArgs> PointsRemoved;

		private void _OnRoutesAdded(OID[] routesOIDs)
		{
			this._SendEvent(this.RoutesAdded, new RoutesPointsEventArgs { RoutesOIDs = routesOIDs });
		}

		private void _OnRoutesChanged(OID[] routesOIDs)
		{
			this._SendEvent(this.RoutesChanged, new RoutesPointsEventArgs { RoutesOIDs = routesOIDs });
		}

		private void _OnRoutesRemoved(OID[] routesOIDs)
		{
			this._SendEvent(this.RoutesRemoved, new RoutesPointsEventArgs { RoutesOIDs = routesOIDs });
		}

		private void _OnPointsAdded(OID[] pointsOIDs)
		{
			this._SendEvent(this.PointsAdded, new RoutesPointsEventArgs { PointsOIDs = pointsOIDs });
		}

		private void _OnPointsChanged(OID[] pointsOIDs)
		{
			this._SendEvent(this.PointsChanged, new RoutesPointsEventArgs { PointsOIDs = pointsOIDs });
		}

		private void _OnPointsRemoved(OID[] pointsOIDs)
		{
			this._SendEvent(this.PointsRemoved, new RoutesPointsEventArgs { PointsOIDs = pointsOIDs });
		}

		private void _OnRoutesStarted(OID[] routesOIDs)
		{
			this._SendEvent(this.RoutesStarted, new RoutesPointsEventArgs { RoutesOIDs = routesOIDs });
		}

		#region Events
		private void _SubscribeEvents()
		{
			this._JalmeZoSession.EventManager.AddSubscriber(this);
		}

		private void _SendEvent(EventHandler<RoutesPointsEventArgs> eventHandler, RoutesPointsEventArgs routesPointsEventArgs)
		{
			// The handler list is read when the notification is queued. A handler attached
			// afterwards misses that notification, and one detached afterwards still receives it.
			if (eventHandler == null) return;

			this._PollThreadPoolQueueWorker.EnqueueAction(() =>
			{
				try
				{
					// Exceptions from handlers are caught and discarded inside the queued action.
					eventHandler(this, routesPointsEventArgs);
				}
				catch { }
			}, $"{nameof(DocumentsRoutesHelpers)}.{nameof(_SendEvent)}");
		}

		private void _UnsubscribeEvents()
		{
			// Without a session there is nothing to unregister, so a second Dispose does nothing
			// here.
			if (this._JalmeZoSession == null) return;

			this._RoutesOIDsToPointsOIDs.Clear();

			this._JalmeZoSession.EventManager.RemoveSubscriber(this);
		}

		/// <summary>
		/// Returning null gives this remoted object an infinite lease, so it does not expire under
		/// the default remoting lifetime.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// EventTranslator receives the raw batch together with this instance, which implements the
		/// OnRows callbacks below.
		/// </summary>
		public void OnEvent(_Event[] events)
		{
			EventTranslator.Translate(events, this);
		}

		/// <summary>
		/// All array arguments are parallel: entry i is one child added under parentOIDs[i] in
		/// container containerTags[i]. Route notifications are raised before point notifications,
		/// and each is raised only when its set is not empty.
		/// </summary>
		public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
		{
			HashSet<OID> routesOIDs = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
			HashSet<OID> pointsOIDs = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
			for (int i = 0; i < parentOIDs.Length; i++)
			{
				// Pass one: a route added under the watched document gets an empty point set. Its
				// existing points are then read from the store, recorded in both maps and reported
				// as added.
				if (this._DocumentOID.IsEmptyOrUnspecified() == false && parentOIDs[i].IsEquals(this._DocumentOID) && containerTags[i].IsEquals(Document.Attributes.Routes.Tag))
				{
					OID newObjectOID = newObjectOIDs[i];

					routesOIDs.Add(newObjectOID);

					HashSet<OID> routePointsCache = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
					this._RoutesOIDsToPointsOIDs[newObjectOID] = routePointsCache;
					if (this._JalmeZoSession != null)
					{
						OID[] routePointsOIDs = this._JalmeZoSession.Session.ObjectDataManager.GetChildren(newObjectOID, Route.Attributes.RoutePoints.Tag);
						if (routePointsOIDs != null && routePointsOIDs.Length > 0)
						{
							foreach (var oid in routePointsOIDs)
							{
								routePointsCache.Add(oid);
								pointsOIDs.Add(oid);
								this._PointsOIDsRoutesOIDs[oid] = newObjectOID;
							}
						}
					}
				}
			}

			// Pass two runs after pass one, so a point added in the same batch as its new route
			// already finds that route in the map. The hash set drops the duplicate if pass one
			// fetched the same point.
			for (int i = 0; i < parentOIDs.Length; i++)
			{
				if (this._RoutesOIDsToPointsOIDs.ContainsKey(parentOIDs[i]) && containerTags[i].IsEquals(Route.Attributes.RoutePoints.Tag))
				{
					OID parentOID = parentOIDs[i];
					OID newObjectOID = newObjectOIDs[i];

					if (this._RoutesOIDsToPointsOIDs.TryGetValue(parentOID, out HashSet<OID> routePointOIDsCache))
					{
						routePointOIDsCache.Add(newObjectOID);
						this._PointsOIDsRoutesOIDs[newObjectOID] = parentOID;
						pointsOIDs.Add(newObjectOID);
					}
				}
			}

			for (int i = 0; i < parentOIDs.Length; i++)
			{
				// Pass three reports a child of a tracked point's NextRoutePoints container as an
				// added point, but records it in neither map. OnRowsModified therefore ignores it
				// unless another pass recorded it.
				if (this._PointsOIDsRoutesOIDs.ContainsKey(parentOIDs[i]) && containerTags[i].IsEquals(RoutePoint.Attributes.NextRoutePoints.Tag))
				{
					OID newObjectOID = newObjectOIDs[i];					
					pointsOIDs.Add(newObjectOID);
				}				
			}

			if(routesOIDs.Count > 0)
				this._OnRoutesAdded(routesOIDs.ToArray());
			if(pointsOIDs.Count > 0)
				this._OnPointsAdded(pointsOIDs.ToArray());
		}

		/// <summary>
		/// Uses the same parallel layout as OnRowsAdded, with events[i] giving the kind of each
		/// removal. Point removals are handled before route removals, while routes are reported
		/// before points.
		/// </summary>
		public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
		{
			HashSet<OID> routesOIDs = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
			HashSet<OID> pointsOIDs = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
			for (int i = 0; i < parentOIDs.Length; i++)
			{
				if (this._RoutesOIDsToPointsOIDs.ContainsKey(parentOIDs[i]) && containerTags[i].IsEquals(Route.Attributes.RoutePoints.Tag))
				{
					OID parentOID = parentOIDs[i];
					OID objectOID = objectOIDs[i];

					if (this._RoutesOIDsToPointsOIDs.TryGetValue(parentOID, out HashSet<OID> routePointOIDsCache))
					{
						routePointOIDsCache.Remove(objectOID);
						this._PointsOIDsRoutesOIDs.Remove(objectOID);
						pointsOIDs.Add(objectOID);
					}
				}
			}

			for (int i = 0; i < parentOIDs.Length; i++)
			{
				// Because && binds tighter than ||, this matches a child-removed event for a
				// tracked route. It also matches any row taken out of the watched document's
				// Routes container.
				if (events[i].Info.Discriminator == EventTypeEnum.eChildRemoved && this._RoutesOIDsToPointsOIDs.ContainsKey(objectOIDs[i]) || this._DocumentOID.IsEmptyOrUnspecified() == false && parentOIDs[i].IsEquals(this._DocumentOID) && containerTags[i].IsEquals(Document.Attributes.Routes.Tag))
				{
					OID objectOID = objectOIDs[i];
					if (this._RoutesOIDsToPointsOIDs.TryGetValue(objectOID, out var ar))
					{
						this._RoutesOIDsToPointsOIDs.Remove(objectOID);
						// Points of a removed route leave the point map but are not reported
						// separately; only the route appears in RoutesRemoved.
						foreach (OID oid in ar)
						{
							this._PointsOIDsRoutesOIDs.Remove(oid);
						}
						routesOIDs.Add(objectOID);
					}
				}
			}

			if (routesOIDs.Count > 0)
				this._OnRoutesRemoved(routesOIDs.ToArray());
			if (pointsOIDs.Count > 0)
				this._OnPointsRemoved(pointsOIDs.ToArray());
		}

		public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
		{
			// Nothing is checked unless at least one of the change or start events has handlers.
			if (this.RoutesChanged == null && this.PointsChanged == null && this.RoutesStarted == null) return;

			HashSet<OID> routesOIDs = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
			HashSet<OID> pointsOIDs = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
			HashSet<OID> routesOIDsWithStartDateModified = new HashSet<OID>(OIDConverter.EqualityComparer.Instance);
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				OID objectOID = objectOIDs[i];
				// Routes are checked before points, so an OID present in both maps counts only as
				// a route.
				if (this._RoutesOIDsToPointsOIDs.ContainsKey(objectOID))
				{
					routesOIDs.Add(objectOID);
					if (modifiedTags[i] != null)
					{
						foreach (var tag in modifiedTags[i])
						{
							// Example: route R modified with tags StartDate and one other tag
							// queues RoutesChanged with R first and then RoutesStarted with R.
							if (tag.IsEquals(Route.Attributes.StartDate.Tag))
								routesOIDsWithStartDateModified.Add(objectOID);
						}
					}
				}
				else if (this._PointsOIDsRoutesOIDs.ContainsKey(objectOID))
				{
					pointsOIDs.Add(objectOID);
				}
			}


			if (routesOIDs.Count > 0)
				this._OnRoutesChanged(routesOIDs.ToArray());
			if (pointsOIDs.Count > 0)
				this._OnPointsChanged(pointsOIDs.ToArray());
			if (routesOIDsWithStartDateModified.Count > 0)
				this._OnRoutesStarted(routesOIDsWithStartDateModified.ToArray());
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// Unregistering runs before the session is dropped, because _UnsubscribeEvents needs
			// the session.
			this._UnsubscribeEvents();

			this._JalmeZoSession = null;

			base.Dispose(disposing);
		}
	}


	/// <summary>
	/// Each raise in DocumentsRoutesHelpers sets exactly one of the two arrays, never both.
	/// </summary>
	public class RoutesPointsEventArgs : EventArgs
	{
		public OID[] RoutesOIDs { get; set; }
		public OID[] PointsOIDs { get; set; }
	}
}
