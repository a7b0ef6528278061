/*
 * Trace source named TicketAuthentication at Information level, shared through Instance by the
 * module for error tracing.
 */
namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.TraceSources
{
	using System.Diagnostics;

	internal class Main : TraceSource
	{
		public static readonly Main Instance = new Main();

		public Main() :
			base("TicketAuthentication", SourceLevels.Information)
		{ }

		protected Main(string name) :
			base("TicketAuthentication" + name, SourceLevels.Information)
		{ }

		/// <summary>
		/// Conditional on TRACE, so calls vanish from callers compiled without that symbol; verbose
		/// events also fall below the Information level and are dropped unless the switch is set
		/// lower.
		/// </summary>
		[Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			this.TraceEvent(TraceEventType.Verbose, 0, message);
		}

		[Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args)
		{
			this.TraceEvent(TraceEventType.Verbose, 0, message, args);
		}

		[Conditional("TRACE")]
		public void TraceError(string message)
		{
			this.TraceEvent(TraceEventType.Error, 0, message);
		}

		[Conditional("TRACE")]
		public void TraceError(string message, params object[] args)
		{
			this.TraceEvent(TraceEventType.Error, 0, message, args);
		}
	}

}
