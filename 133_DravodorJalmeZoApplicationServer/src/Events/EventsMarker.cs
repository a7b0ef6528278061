/*
 * Keeps its own record of context names and forwards each mark or unmark to the event manager, so
 * that disposing the marker can unmark the contexts it still holds. The local dictionary is
 * guarded by a lock, and the manager is called after that lock is released.
 */
using System;
using System.Collections.Generic;
using DS.Events;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	class EventsMarker : DisposableMarshalByRefObject, IEventsMarker
	{
		private IEventManagerMarks _Manager;
		private Dictionary<string, object> _ContextMarker = new Dictionary<string, object>();

		public EventsMarker(IEventManagerMarks manager, params String[] contexts)
		{
			_Manager = manager ?? throw new ArgumentNullException(nameof(manager));
			MarkEvents(contexts);
		}

		#region IEventsMarker Members

		public void MarkEvents(params String[] contexts)
		{
			if (contexts == null) throw new ArgumentNullException(nameof(contexts));

			lock (_ContextMarker)
				_ContextMarker.FillDictionary<String, Object>(contexts);

			_Manager.MarkEvents(contexts);
		}

		/// <summary>
		/// Removing a name that was never marked does nothing locally, but the manager still
		/// receives that name.
		/// </summary>
		public void UnMarkEvents(params String[] contexts)
		{
			if (contexts == null) throw new ArgumentNullException(nameof(contexts));

			lock (_ContextMarker)
			{
				for (int i = 0; i < contexts.Length; ++i)
					_ContextMarker.Remove(contexts[i]);
			}

			_Manager.UnMarkEvents(contexts);
		}

		/// <summary>
		/// Clearing _Manager makes a second shutdown do nothing.
		/// </summary>
		void _Shutdown()
		{
			if (_Manager != null)
			{
				_Manager.UnMarkEvents(_ContextMarker.GetKeyArray());
				_Manager = null;
				_ContextMarker = null;
			}
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_Shutdown();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
