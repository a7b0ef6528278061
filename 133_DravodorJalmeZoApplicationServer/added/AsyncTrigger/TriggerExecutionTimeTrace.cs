namespace Dravodor.JalmeZo.ApplicationServer.AsyncTrigger
{
	/// <summary>
	/// Scoped timing trace of the async trigger work (compiling a trigger's scripts); it writes
	/// through the same switch and format as the server-side scripting trace.
	/// </summary>
	internal class TriggerExecutionTimeTrace : Scripting.ServerSide.ScriptingExecutionTimeTrace
	{
		public TriggerExecutionTimeTrace(string message)
			: base(message)
		{
		}
	}
}
