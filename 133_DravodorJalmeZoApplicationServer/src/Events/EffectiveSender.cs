/*
 * Wraps another sender and forwards events to it with the event manager's current context markers
 * attached. Events are generated only when both the manager and the wrapped sender ask for them.
 */
using System;
using System.Collections.Generic;
using DS.Events;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	class EffectiveSender : IEffectiveSender
	{
		ISender _ChainedSender;
		IEventManagerInternal _Manager;

		internal EffectiveSender(ISender chainedSender, IEventManagerInternal manager)
		{
			_ChainedSender = chainedSender ?? throw new ArgumentNullException(nameof(chainedSender));
			_Manager = manager ?? throw new ArgumentNullException(nameof(manager));
		}

		public bool NeedGenerateEvents
		{
			get { return _Manager.GenerateEvents && _ChainedSender.NeedGenerateEvents; }
		}

		/// <summary>
		/// Stamps every event with the manager's markers in place and returns the same list, so the
		/// caller's list is changed; with null or empty markers the list passes through untouched.
		/// Each copy is written back so the change holds even if _Event is a value type.
		/// </summary>
		private IList<_Event> _MarkEvents(IList<_Event> events)
		{
			var effectiveMarkers = _Manager.ContextMarker;

			if (effectiveMarkers == null || effectiveMarkers.Length == 0)
				return events;

			for (int i = 0; i < events.Count; ++i)
			{
				var @event = events[i];
				@event.Contexts = effectiveMarkers;
				events[i] = @event;
			}

			return events;
		}

		#region ISender Members
		public void Send(_Event jalmezoEvent)
		{
			// Unlike the list overload, this assigns the markers even when they are null or empty.
			jalmezoEvent.Contexts = _Manager.ContextMarker;
			_ChainedSender.Send(jalmezoEvent);
		}

		public void Send(IList<_Event> events)
		{
			_ChainedSender.Send(_MarkEvents(events));
		}
		#endregion
	}
}
