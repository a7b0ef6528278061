/*
 * Provides a trace source named DocumentDiscussion at Information level, shared through Instance,
 * with Verbose and Error helpers. The helpers are marked Conditional("TRACE"), so call sites
 * compiled without the TRACE symbol drop them, argument evaluation included. The protected
 * constructor gives a derived source the name DocumentDiscussion followed by a suffix.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.TraceSources
{
   class Main: TraceSource
	{
		public static readonly Main Instance = new Main();

		public Main()
			: base("DocumentDiscussion", SourceLevels.Information)
		{
		}

		protected Main(string name)
			: base("DocumentDiscussion" + name, SourceLevels.Information)
		{
		}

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
	}
}
