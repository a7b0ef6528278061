/*
 * Holds events in a list and hands them out in two phases. Dequeue moves a read index forward
 * without removing anything. CommitDequeue then drops everything read so far, or RollbackDequeue
 * rewinds so the same events are delivered again. Each dequeue refreshes the time that IsAlive
 * compares against an eight-hour limit.
 */
using System;
using System.Collections.Generic;
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	class PersistentQueue
	{
		List<EventHolder> _Events = new List<EventHolder>();
		private int _DequeueIndex;
		private DateTime _LastDequeueTime = Time.ContinualTimeSource.GetTime();

		internal void Enqueue(EventHolder item)
		{
			lock (this)
			{
				_Events.Add(item);
			}
		}

		/// <summary>
		/// Reads from the current index, so repeated calls without a commit keep moving forward:
		/// with 5 events, Dequeue(3) returns events 0 to 2 and the next Dequeue(3) returns 3 and 4.
		/// A maxCount of zero or less still yields one event when any are pending.
		/// </summary>
		internal _Event[] Dequeue(int maxCount)
		{
			lock (this)
			{
				_LastDequeueTime = Time.ContinualTimeSource.GetTime();

				if (_Events.Count == 0) return new _Event[0];

				List<_Event> events = new List<_Event>();
				for (int i = _DequeueIndex; i < _Events.Count; i++)
				{
					events.Add(_Events[i].Event);
					_DequeueIndex++;

					if (--maxCount <= 0)
						break;
				}

				return events.ToArray();
			}
		}

		internal int Size
		{
			get { return _Events.Count; }
		}

		internal void CommitDequeue()
		{
			lock (this)
			{
				if (_Events.Count == 0) return;

				// Removes the first _DequeueIndex entries, back to front, and ends with the index
				// at zero.
				while (_DequeueIndex > 0)
				{
					_Events.RemoveAt(_DequeueIndex - 1);
					if (_DequeueIndex == 0) return;
					_DequeueIndex--;
				} 
			}
		}

		internal void RollbackDequeue()
		{
			lock (this)
			{
				_DequeueIndex = 0;
			}
		}

		internal DateTime LastDequeueTime
		{
			get
			{
				lock (this)
				{

					return _LastDequeueTime;
				}
			}
		}

		public bool IsAlive
		{
			get
			{
				lock (this)
				{
					return _LastDequeueTime + TimeSpan.FromHours(8) > Time.ContinualTimeSource.GetTime();
				}
			}
		}

		internal void Clear()
		{
			lock (this)
			{
				_Events.Clear();
				_DequeueIndex = 0;
			}
		}
	}
}
