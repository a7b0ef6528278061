/*
 * Trace source named EDMS.Routes at Information level, shared through Instance. It also serves
 * ITrace by forwarding Verbose and Error to the trace methods.
 */
using System.Diagnostics;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources
{
	internal class Main : System.Diagnostics.TraceSource, ITrace
	{
		public static readonly Main Instance = new Main();

		public Main()
			: base("EDMS.Routes", SourceLevels.Information) { }

		/// <summary>
		/// The suffix is appended with no separator, so name ".Tasks" gives the source name
		/// EDMS.Routes.Tasks.
		/// </summary>
		protected Main(string name)
			: base("EDMS.Routes" + name, SourceLevels.Information) { }

		/// <summary>
		/// Because of Conditional, calls to this method are omitted from callers compiled without
		/// the TRACE symbol.
		/// </summary>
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
		public void TraceError(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Error, 0, message, args);
		}


		public void Verbose(string message)
		{
			TraceVerbose(message);
		}

		public void Verbose(string message, params object[] args)
		{
			TraceVerbose(message, args);
		}

		public void Error(string message)
		{
			TraceError(message);
		}

		public void Error(string message, params object[] args)
		{
			TraceError(message, args);
		}

	}
}
