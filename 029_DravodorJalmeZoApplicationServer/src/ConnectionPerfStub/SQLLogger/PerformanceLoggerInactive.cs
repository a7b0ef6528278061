/*
 * A logger that does nothing, returned by the hub when logging is disabled. LogStep and Dispose
 * are empty, so callers can use the same code whether or not logging is on.
 */
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger
{
	//------------------------------------------------------------------------
	class PerformanceLoggerInactive : IPerformanceLogger
	{
		//------------------------------------------------------------------------
		public static PerformanceLoggerInactive INACTIVE_LOGGER = new PerformanceLoggerInactive();
		//------------------------------------------------------------------------
		public PerformanceLoggerInactive()
		{
		}
		//------------------------------------------------------------------------
		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
		#region IPerformanceLogger Members

		public void LogStep(string logMessage)
		{
			// silent ignore - no operation
		}

		#endregion
	}
}
