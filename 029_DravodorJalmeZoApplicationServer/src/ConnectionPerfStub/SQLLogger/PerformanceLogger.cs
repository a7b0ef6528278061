/*
 * Times one function call from construction to its last LogStep and passes the formatted steps to
 * FunctionLogger when disposed. Each LogStep stores the current TickCount. Dispose takes the work
 * time as the last step minus the start, and if that reaches the minimum it writes one line per
 * step with the milliseconds since the previous step. The finalizer passes false, so only an
 * explicit Dispose writes anything.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.ArgumentLoggers;
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger
{
	//------------------------------------------------------------------------
	public class PerformanceLogger : IPerformanceLogger
	{
		//------------------------------------------------------------------------
		string _FuncName = null;
		int _MinimumLoggingTime = 0;
		/// <summary>
		/// The base for the first step's duration and for the total work time.
		/// </summary>
		int _StartTick = 0;
		/// <summary>
		/// Stays 0 until LogStep is first called.
		/// </summary>
		int _LastCallTick = 0;
		List<PerformanceLogStep> _Steps = null;
		FunctionLogger _Logger = null;
		//------------------------------------------------------------------------
		public PerformanceLogger(string functionName, int minimumLoggingTime, FunctionLogger logger)
		{
			_FuncName = functionName;
			_MinimumLoggingTime = minimumLoggingTime;
			_StartTick = Environment.TickCount;
			_Logger = logger ?? throw new ArgumentNullException(nameof(logger));
		}
		//------------------------------------------------------------------------
		~PerformanceLogger()
		{
			_Dispose(false);
		}
		//------------------------------------------------------------------------
		#region IDisposable Members
		public void Dispose()
		{
			_Dispose(true);
			GC.SuppressFinalize(this);
		}
		void _Dispose(bool disposing)
		{
			if (disposing)
			{
				// Measures up to the last step, not up to Dispose: a start at 1000 with steps at
				// 1040 and 1300 gives 300.
				int workTime = _LastCallTick - _StartTick;

				// FunctionLogger applies its own threshold again with the value the hub passes.
				if (workTime >= _MinimumLoggingTime)
				{
					if (_Steps == null)
						return;

					List<string> logLines = new List<string>();

					int lastTick = _StartTick;
					for (int i = 0; i < _Steps.Count; i++)
					{
						PerformanceLogStep step = _Steps[i];
						// With the ticks above, the lines are "[40] ms: …" and "[260] ms: …".
						int miliseconds = step.Tick - lastTick;
						string logLine = string.Format("[{0}] ms: {1}", miliseconds, step.LogMessage);
						logLines.Add(logLine);

						lastTick = step.Tick;
					}

					_Logger.Log(_FuncName, workTime, logLines);
				}
			}
		}
		#endregion
		//------------------------------------------------------------------------
		#region IPerformanceLogger Members
		public void LogStep(string logMessage)
		{
			// The list is created on the first step, so a logger with no steps writes nothing on
			// Dispose.
			if (_Steps == null)
				_Steps = new List<PerformanceLogStep>();

			_LastCallTick = Environment.TickCount;
			PerformanceLogStep step = new PerformanceLogStep(_LastCallTick, logMessage);
			_Steps.Add(step);
		}
		#endregion
	}
}
