/*
 * Provides one shared trace source, Instance, named after the application server namespace, with
 * helpers that emit Verbose, Error and Warning events with event id 0. Every helper is marked
 * Conditional("TRACE"), so calls to it vanish from builds compiled without the TRACE symbol.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer
{
	using BaseType = System.Diagnostics.TraceSource;

	internal class MainTraceSource : BaseType
	{
		public static readonly MainTraceSource Instance = new MainTraceSource();

		const string _Prefix = "Dravodor.JalmeZo.ApplicationServer";
		
		/// <summary>
		/// The default level is Information, so Verbose events are filtered out unless the source
		/// switch is set lower.
		/// </summary>
		MainTraceSource() : this(SourceLevels.Information) {}
		MainTraceSource(SourceLevels sourceLevel) : base(_Prefix, sourceLevel) {}

		protected MainTraceSource(string name) : this(name, SourceLevels.Information) {}
		/// <summary>
		/// Derived sources are named under the prefix, e.g. name "Remoting" yields
		/// "Dravodor.JalmeZo.ApplicationServer.Remoting".
		/// </summary>
		protected MainTraceSource(string name, SourceLevels sourceLevel) : base(_Prefix + "." + name, sourceLevel) {}

		[Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			TraceEvent(TraceEventType.Verbose, 0, message);
		}

		[Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Verbose, 0, message, args);
		}

		[Conditional("TRACE")]
		public void TraceError(string message)
		{
			TraceEvent(TraceEventType.Error, 0, message);
		}

        [Conditional("TRACE")]
        public void TraceError(object message)
        {
            TraceEvent(TraceEventType.Error, 0, message.ToString());
        }

		[Conditional("TRACE")]
		public void TraceError(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Error, 0, message, args);
		}

		[Conditional("TRACE")]
		public void TraceWarning(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Warning, 0, message, args);
		}

		[Conditional("TRACE")]
		public void TraceWarning(string message)
		{
			TraceEvent(TraceEventType.Warning, 0, message);
		}
	}
}
