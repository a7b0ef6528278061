/*
 * Blocks the calling thread, waking every five seconds, until the task's start time plus its hour
 * limit has passed, and then stops the task. CancelMonitoring, called from another thread, ends
 * the loop at the next wake-up.
 */
using System;

using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.DurationLimit
{
	internal class DurationLimitter
	{
		private const int _SLEEP_TIME = 5000;

		private DateTime _StartTime;
		private int _LimitHours;
		private ITaskExecutorStoppable _Stoppable;
		/// <summary>
		/// Volatile so that the polling thread sees a cancel set from another thread.
		/// </summary>
		private volatile bool _Cancel;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="startTime">Start time</param>
		/// <param name="limitHours">Timeout</param>
		/// <param name="stoppable">Stoppable task</param>
		public DurationLimitter(DateTime startTime, int limitHours, ITaskExecutorStoppable stoppable)
		{
			if (startTime == DateTime.MinValue)
			{
				throw new ArgumentException("startTime");
			}
			if (limitHours <= 0)
			{
				throw new ArgumentException(String.Format("limitHours invalid: {0}", limitHours), "limitHours");
			}
			_StartTime = startTime;
			_LimitHours = limitHours;
			_Stoppable = stoppable ?? throw new ArgumentNullException("stoppable");
		}

		/// <summary>
		/// Monitor begin
		/// </summary>
		public void DoMonitor()
		{
			while (true)
			{
				Thread.Sleep(_SLEEP_TIME);
				if (_Cancel)
				{
					return;
				}
				// For example, a start of 10:00 with a 3-hour limit stops the task on the first
				// wake-up after 13:00; because the time is compared with DateTime.Now, the start
				// time is treated as local time.
				DateTime finishTime = _StartTime.AddHours(_LimitHours);
				if (DateTime.Now > finishTime)
				{
					try
					{
						_Stoppable.Stop();
					}
					catch (Exception)
					{
						
						// If Stop throws, the loop sleeps and tries again, until Stop succeeds or
						// monitoring is cancelled.
						continue;
					}
					break;
				}
			}
		}

		public void CancelMonitoring()
		{
			_Cancel = true;
		}

	}
}
