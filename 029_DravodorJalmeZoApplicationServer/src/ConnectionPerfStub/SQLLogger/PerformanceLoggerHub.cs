/*
 * Gives out per-call loggers based on a switch set once at construction. When logging is disabled,
 * it returns the shared no-op logger and never builds a FunctionLogger. When logging is enabled,
 * every logger it creates shares one FunctionLogger that writes ".sql" files under the given
 * folder. minTime acts both as each logger's minimum and as the FunctionLogger's skip threshold.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.ArgumentLoggers;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger
{
	//------------------------------------------------------------------------
	public class PerformanceLoggerHub : IPerformanceLoggerHub
	{
		//------------------------------------------------------------------------
		int _MinTime = 0;
		bool _LogginEnabled = false;
		FunctionLogger _FunctionLogger = null;
		//------------------------------------------------------------------------
		public PerformanceLoggerHub(bool loggingEnabled, int minTime, string logFolderPath)
		{
			_LogginEnabled = loggingEnabled;
			_MinTime = minTime;

			if (loggingEnabled)
			{
				// The hub creates one instance, so its folder map and lock are shared by all
				// loggers it returns.
				_FunctionLogger = new FunctionLogger(logFolderPath, minTime, "sql");
			}
		}
		//------------------------------------------------------------------------
		#region IPerformanceLoggerHub Members
		public IPerformanceLogger CreateLogger(string functionName)
		{
			if (!_LogginEnabled)
				return PerformanceLoggerInactive.INACTIVE_LOGGER;

			return new PerformanceLogger(functionName, _MinTime, _FunctionLogger);
		}
		#endregion
	}
}
