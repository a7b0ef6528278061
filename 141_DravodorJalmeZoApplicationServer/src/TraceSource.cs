namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
	abstract class TraceSource: System.Diagnostics.TraceSource
	{
		protected TraceSource(string name, System.Diagnostics.SourceLevels sourceLevels)
			: base(typeof(TraceSource).Namespace + name, sourceLevels)
		{}

		[System.Diagnostics.Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			this.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, message);
		}

		[System.Diagnostics.Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args)
		{
#if TRACE
				this.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, message, args);
#endif
		}

		[System.Diagnostics.Conditional("TRACE")]
		public void TraceError(string message)
		{
			this.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, message);
		}

		[System.Diagnostics.Conditional("TRACE")]
		public void TraceError(string message, params object[] args)
		{
#if TRACE
				this.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, message, args);
#endif
		}
	}
}
