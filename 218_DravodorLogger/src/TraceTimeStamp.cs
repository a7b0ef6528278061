namespace Dravodor.Logger
{
	// **************************************************************
	// * Class TraceTimeStamp                                       *
	// **************************************************************

	using System;
	using System.Diagnostics;

	/// <summary>
	/// Writes traces into specific category. 
	/// Used with C# using directive to delimit trace COMMAND block.
	/// Writes COMMAND block START, commands END with total E
	/// LAPSED TIME ms and optional time checkpoints.
	/// </summary>
	public class TraceTimeStamp: IDisposable
	{
		private bool _Disposed = false;
		protected string _TraceCategory = "";
		protected string _BlockName = "";
		/// <summary>
		/// Captured when the field initializer runs, before the constructor body, so the START line
		/// and the elapsed time share this tick.
		/// </summary>
		private int _StartTick = Environment.TickCount;

		//***************************************************************
		public TraceTimeStamp(string blockName, string traceCategory)
		{
			_TraceCategory = traceCategory;
			_BlockName = blockName;
			string buf = String.Format(
				"{0} |          | {1}",
				_StartTick, 
				blockName);
			Trace.WriteLine(buf, _TraceCategory);
		} // Constructor

		//***************************************************************
		~TraceTimeStamp()
		{
			// The finalizer passes false, so a block that is never disposed writes no END line.
			_Dispose(false);
		} // destructor

		//***************************************************************
		/// <summary>
		/// Writes trace with current tick of process and message
		/// </summary>
		/// <param name="msg">Trace message</param>
		public void CheckPoint(string msg)
		{
			string buf = String.Format(
				"{0} |          | {1}",
				Environment.TickCount,
				msg);
			Trace.WriteLine(buf, _TraceCategory);
		} // CheckPoint

		//***************************************************************
		private void _Dispose(bool disposing)
		{
			if (!this._Disposed)
			{
				if (disposing)
				{
					int t = Environment.TickCount;
					// TickCount is a signed int that wraps about every 24.9 days; the int
					// subtraction still gives the right difference across one wrap, e.g.
					// int.MinValue+5 minus (int.MaxValue-4) gives 10.
					int lapsedTime = t - _StartTick;
					// D8 pads the elapsed milliseconds to eight digits, e.g. 1234 prints as
					// 00001234, so the END line lines up with the blank column of the START and
					// checkpoint lines.
					string buf = String.Format("{0} | {1:D8} | {2} - END",
						t, 
						lapsedTime,
						this._BlockName);
					Trace.WriteLine(buf, _TraceCategory);
				}
			}
			// Set outside the checks, so a second Dispose or a later finalizer run writes nothing.
			this._Disposed = true;
		} // _Dispose

		//***************************************************************
		public void Dispose()
		{
			this._Dispose(true);
		} // Dispose

	} // class TraceTimeStamp
} // namespace Dravodor.Logger
