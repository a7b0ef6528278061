/*
 * Exposes route and route-point changes of one document as named notify events. The constructor
 * builds a DocumentsRoutesHelpers for the document OID taken from the notify info, attaches a
 * handler to each of its seven events and then initializes it. Each handler passes the changed
 * OIDs, joined by ToSplitString, to the base notify mechanism under the event's own name. Without
 * notify info or an OID no helper is created, so this object never raises anything. Dispose
 * detaches the handlers, then disposes the helper and then the base.
 */
using System;
using System.Web;
using Dravodor.TemplateLibrary;

using JalmeZo.Web.Extenders;
using JalmeZo.Web.Notify.Models;
using JalmeZo.Web.Notify.Models.NotifyObject;

namespace JalmeZo.Web.Routes.Models.Route.NotifyObject
{
	public class DocumentRoutesNotifyObject : BaseNotifyObject
	{
		public static readonly String Name = "DocumentRoutesContainer";
		private DocumentsRoutesHelpers _DocumentsRoutesHelpers;

		public DocumentRoutesNotifyObject(INotifyObjectManager notifyObjectManager, NotifyObjectInfo notifyObjectInfo) : base(notifyObjectManager, notifyObjectInfo)
		{
			// Leaving the helper null is allowed, because Dispose checks for null before
			// detaching.
			if (notifyObjectInfo == null || notifyObjectInfo.OID == null) return;

			this._DocumentsRoutesHelpers = new DocumentsRoutesHelpers(notifyObjectManager.JalmeZoSession, notifyObjectInfo.OID.ToOID());
			this._DocumentsRoutesHelpers.PointsAdded += _DocumentsRoutesHelpers_PointsAdded;
			this._DocumentsRoutesHelpers.PointsChanged += _DocumentsRoutesHelpers_PointsChanged;
			this._DocumentsRoutesHelpers.PointsRemoved += _DocumentsRoutesHelpers_PointsRemoved;
			this._DocumentsRoutesHelpers.RoutesAdded += _DocumentsRoutesHelpers_RoutesAdded;
			this._DocumentsRoutesHelpers.RoutesChanged += _DocumentsRoutesHelpers_RoutesChanged;
			this._DocumentsRoutesHelpers.RoutesRemoved += _DocumentsRoutesHelpers_RoutesRemoved;
			this._DocumentsRoutesHelpers.RoutesStarted += _DocumentsRoutesHelpers_RoutesStarted;
			// Initialize runs only after every handler is attached, because it registers the
			// helper with the session's event manager. Its boolean result is not checked here, so
			// a helper that fails to start simply never notifies.
			this._DocumentsRoutesHelpers.Initialize();
		}

		private void _DocumentsRoutesHelpers_PointsAdded(object sender, RoutesPointsEventArgs e)
		{
			// Each handler reads only the array its event fills. Point events set PointsOIDs and
			// route events set RoutesOIDs, so a call with the array missing is dropped.
			if (e.PointsOIDs == null) return;

			// The event name string matches the helper event that fired, so receivers tell the
			// event kinds apart by it.
			base._OnNotifyEvent(new NotifyObjectEventData() { Name = "PointsAdded", Data = e.PointsOIDs.ToSplitString() });
		}

		private void _DocumentsRoutesHelpers_PointsChanged(object sender, RoutesPointsEventArgs e)
		{
			if (e.PointsOIDs == null) return;

			base._OnNotifyEvent(new NotifyObjectEventData() { Name = "PointsChanged", Data = e.PointsOIDs.ToSplitString() });
		}

		private void _DocumentsRoutesHelpers_PointsRemoved(object sender, RoutesPointsEventArgs e)
		{
			if (e.PointsOIDs == null) return;

			base._OnNotifyEvent(new NotifyObjectEventData() { Name = "PointsRemoved", Data = e.PointsOIDs.ToSplitString() });
		}

		private void _DocumentsRoutesHelpers_RoutesAdded(object sender, RoutesPointsEventArgs e)
		{
			if (e.RoutesOIDs == null) return;

			base._OnNotifyEvent(new NotifyObjectEventData() { Name = "RoutesAdded", Data = e.RoutesOIDs.ToSplitString() });
		}

		private void _DocumentsRoutesHelpers_RoutesChanged(object sender, RoutesPointsEventArgs e)
		{
			if (e.RoutesOIDs == null) return;

			base._OnNotifyEvent(new NotifyObjectEventData() { Name = "RoutesChanged", Data = e.RoutesOIDs.ToSplitString() });
		}

		private void _DocumentsRoutesHelpers_RoutesRemoved(object sender, RoutesPointsEventArgs e)
		{
			if (e.RoutesOIDs == null) return;

			base._OnNotifyEvent(new NotifyObjectEventData() { Name = "RoutesRemoved", Data = e.RoutesOIDs.ToSplitString() });
		}

		private void _DocumentsRoutesHelpers_RoutesStarted(object sender, RoutesPointsEventArgs e)
		{
			if (e.RoutesOIDs == null) return;

			base._OnNotifyEvent(new NotifyObjectEventData() { Name = "RoutesStarted", Data = e.RoutesOIDs.ToSplitString() });
		}


		public override void Dispose()
		{
			if (this._DocumentsRoutesHelpers != null)
			{
				this._DocumentsRoutesHelpers.PointsAdded -= _DocumentsRoutesHelpers_PointsAdded;
				this._DocumentsRoutesHelpers.PointsChanged -= _DocumentsRoutesHelpers_PointsChanged;
				this._DocumentsRoutesHelpers.PointsRemoved -= _DocumentsRoutesHelpers_PointsRemoved;
				this._DocumentsRoutesHelpers.RoutesAdded -= _DocumentsRoutesHelpers_RoutesAdded;
				this._DocumentsRoutesHelpers.RoutesChanged -= _DocumentsRoutesHelpers_RoutesChanged;
				this._DocumentsRoutesHelpers.RoutesRemoved -= _DocumentsRoutesHelpers_RoutesRemoved;
				this._DocumentsRoutesHelpers.RoutesStarted -= _DocumentsRoutesHelpers_RoutesStarted;
			}
			// Detaching first means the helper holds no delegates into this object by the time it
			// is disposed.
			Disposable.TryDisposeAndClear(ref this._DocumentsRoutesHelpers);

			base.Dispose();
		}
	}
}
