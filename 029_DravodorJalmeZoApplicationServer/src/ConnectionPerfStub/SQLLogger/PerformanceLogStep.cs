/*
 * Pairs an Environment.TickCount reading with the message recorded at that moment. Both properties
 * are read-only from outside, and PerformanceLogger turns the ticks of consecutive steps into
 * per-step durations.
 */
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger
{
	//------------------------------------------------------------------------
	public class PerformanceLogStep
	{
		//------------------------------------------------------------------------
		public PerformanceLogStep(int tick, string logMessage)
		{
			Tick = tick;
			LogMessage = logMessage;
		}
		//------------------------------------------------------------------------
		public int Tick { get; private set; }
		public string LogMessage { get; private set; }
	}
}
