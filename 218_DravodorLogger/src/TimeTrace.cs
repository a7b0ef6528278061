/*
 * Writes "tick | text" trace lines, using Environment.TickCount, to the registered Trace
 * listeners. Used in a using block, it writes the constructor's message at creation and again with
 * " - END" on Dispose, so the two ticks bracket the block.
 */
namespace Dravodor.Logger
{
	using System;
	using System.Diagnostics;

	public class TimeTrace: IDisposable
	{
		private string _Message;

		public TimeTrace(string message)
		{
			this._Message = message;
			Trace.WriteLine(string.Format("{0} | {1}",
				Environment.TickCount,
				this._Message));
		} // Constructor

		public void WriteLine(string message)
		{
			Trace.WriteLine(string.Format("{0} | {1}",
				Environment.TickCount,
				message));
		} // WriteLine

		public void WriteLine(object value, string category)
		{
			Trace.WriteLine(string.Format("{0} | {1}",
				Environment.TickCount,
				value),
				category);
		} // WriteLine

		public void WriteLine(string message, string category)
		{
			// The cast selects the object overload rather than calling this method again.
			this.WriteLine(message as object, category);
		} // WriteLine

		#region IDisposable Members

		public void Dispose()
		{
			Trace.WriteLine(string.Format("{0} | {1} - END",
				Environment.TickCount,
				this._Message));
		} // Dispose

		#endregion
	} // public class TimeTrace
} // namespace Dravodor.Logger
