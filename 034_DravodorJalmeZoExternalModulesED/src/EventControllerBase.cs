/*
 * Base for server-side listeners of object container events. The constructor captures the solution
 * culture and registers the instance with the persistent events manager of the business logic
 * module, and disposal removes that registration. Each public notifier sets the calling thread's
 * culture, forwards to a protected virtual hook that derived classes override, then passes the
 * same event array to OnEvent. OnEvent dispatches each event to _ProcessEvent only when
 * _RaiseOldOnEvent is overridden to true. Failures in hooks are logged through the trace source
 * with the log prefix instead of reaching the caller.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	public abstract class EventControllerBase :
		Dravodor.TemplateLibrary.DisposableMarshalByRefObject,
		IObjectContainerNotifierEx,
		IObjectContainerNotifierEx2,
		IEventSubscriber
	{
		protected ISession _Session;
		protected IPersistentEventsManager _PersistentEventsManager;
		private CultureInfo _ServerCulture;
		private TraceSource _TraceSource;
		private string _LogPrefix;

		public EventControllerBase(
			ISession session,
			string logPrefix, // Каждое event log сообщение будет начинаться с logPrefix + "."
			TraceSource traceSource
		)
		{
			_Session = session;
			_TraceSource = traceSource;
			_LogPrefix = logPrefix;
			_ServerCulture = _Session.LocalizationManager.SolutionCultureInfo;

			// Subscription runs inside the base constructor, before any derived constructor body,
			// so notifications can reach overridden hooks before derived fields are set.
			_SubscribeEvents();
		}

		/// <summary>Если true, то вызывается OnEvent, чего по умолчанию не делается.</summary>
		protected virtual bool _RaiseOldOnEvent
		{
			get { return false; }
		}

		protected void _SubscribeEvents()
		{
			// This is an explicit cast, so a returned object of another type throws here, and a
			// null result fails at AddSubscriber.
			_PersistentEventsManager = (IPersistentEventsManager)_Session.ExternalModulesManager.GetExternalModuleInterface(
				"Business logic", // module name
				typeof(IPersistentEventsManager).FullName
			);
			_PersistentEventsManager.AddSubscriber(this);
		}

		protected void _UnSubscribeEvents()
		{
			// Exceptions from RemoveSubscriber are swallowed so that Dispose always goes on to
			// clear its references and call the base.
			try
			{
				if (null != _PersistentEventsManager)
					_PersistentEventsManager.RemoveSubscriber(this);
			}
			catch
			{ }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_UnSubscribeEvents();
				_PersistentEventsManager = null;
				_Session = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>This is hack... For sponsoring. May be needed to wrap derived classes instances to small derived isolated by appdomain class.</summary>
		public override object InitializeLifetimeService() { return null; }

		private void _SetupThreadCulture()
		{
			Thread.CurrentThread.CurrentCulture = _ServerCulture;
			Thread.CurrentThread.CurrentUICulture = _ServerCulture;
		}

		// IObjectContainerNotifier implementation
		// ==============================================================================

		public void OnNonContainerEvents(DS.Events._Event[] events)
		{
			// If the hook throws, OnEvent is skipped for this batch and the exception is only
			// logged.
			_SetupThreadCulture();
			try
			{
				_OnNonContainerEvents(events);
				OnEvent(events);
			}
			catch (Exception exc)
			{
				_TraceError("NonContainerEvents failed: {0}", exc.ToString());
			}
		}

		protected virtual void _OnNonContainerEvents(DS.Events._Event[] events) { }
		protected virtual void _OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events) { }
		protected virtual void _OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events) { }
		protected virtual void _OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events) { }

		public void OnRowsAdded(
			DS.OID[] parentOIDs,
			DS.OID[] parentCategoryOIDs,
			DS.TPropertyTag[] containerTags,
			DS.OID[] newObjectOIDs,
			DS.OID[] newObjectCategoryOIDs,
			DS.Events._Event[] events
		)
		{
			_SetupThreadCulture();
			try
			{
				_OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
				OnEvent(events);
			}
			catch (Exception exc)
			{
				_TraceError("OnRowsAdded failed: {0}", exc.ToString());
			}
		}

		public void OnRowsDeleted(
			DS.OID[] parentOIDs,
			DS.OID[] parentCategoryOIDs,
			DS.TPropertyTag[] containerTags,
			DS.OID[] objectOIDs,
			DS.OID[] objectCategoryOIDs,
			DS.Events._Event[] events
		)
		{
			_SetupThreadCulture();
			try
			{
				_OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
				OnEvent(events);
			}
			catch (Exception exc)
			{
				_TraceError("OnRowsDeleted failed: {0} ", exc.ToString());
			}
		}

		public void OnRowsModified(
			DS.OID[] objectOIDs,
			DS.OID[] objectCategoryOIDs,
			DS.TPropertyTag[][] modifiedTags,
			DS.Events._Event[] events
		)
		{
			_SetupThreadCulture();
			try
			{
				_OnRowsModified(objectOIDs, objectCategoryOIDs, modifiedTags, events);
				OnEvent(events);
			}
			catch (Exception exc)
			{
				_TraceError("OnRowsModified failed: {0}", exc.ToString());
			}
		}

		protected void _TraceError(string message, params object[] args)
		{
			// The prefix and a dot are prepended to the formatted text. Callers pass exception
			// text as an argument rather than inside message, so braces in it are not read as
			// format items.
			_TraceSource.TraceEvent(TraceEventType.Error, 0, _LogPrefix + "." + string.Format(message, args));
		}

		protected void _TraceInfo(string message, params object[] args)
		{
			_TraceSource.TraceEvent(TraceEventType.Information, 0, _LogPrefix + "." + string.Format(message, args));
		}

		// old/hide implementation
		protected virtual void _ProcessEvent(DS.Events._Event ev) { }

		public void OnEvent(DS.Events._Event[] events)
		{
			// This is off by default, so the per-event path runs only for derived classes that
			// turn it on, and a null array is ignored.
			if (!_RaiseOldOnEvent)
				return;

			if (events == null)
				return;

			for (int i = 0; i < events.Length; i++)
			{
				// Each event has its own try block, so one failing event is logged and the rest of
				// the array is still processed.
				try
				{
					_ProcessEvent(events[i]);
				}
				catch (Exception exc)
				{
					_TraceError("_ProcessEvent failed: {0}", exc.ToString());
				}
			}
		}
	}
}
