/*
 * Writes already formatted event lines to every listener of the Events trace source through a
 * single shared instance. Each line is written and flushed under a lock on that instance, so
 * concurrent callers cannot interleave one listener's write with its flush.
 */
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;

using Dravodor.JalmeZo.ExternalModules.EventLogger.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	/// <summary>Singleton для занесения событий в лог</summary>
	internal class EventTracer : IEventTracer
	{
		// Экземпляр класса (Singleton)
		public static readonly EventTracer Instance = new EventTracer();

		/// <summary>Конструктор</summary>
		private EventTracer()
		{ }
		
		/// <see cref="IEventTracer"/>
		public void TraceEvents(IList<string> formattedEvents)
		{
			// Events are written in order, and each one goes to every listener before the next.
			for (int j = 0; j < formattedEvents.Count; j++)
			{
				foreach (TraceListener listener in Events.Instance.Listeners)
				{
					lock (this)
					{
						listener.WriteLine(formattedEvents[j]);
						listener.Flush();
					}
				}
			}
		}
		////////////////////////////////////////////////////////////////////////////
	} // class EventTracer
}
