/*
 * Base for the provider's trace sources: each subclass supplies a suffix, appended to a fixed
 * namespace prefix to form the source name, plus a default level. Subclasses inherit Verbose and
 * Error helpers that log with event id 0. The helpers are marked Conditional("TRACE"), so calls to
 * them are dropped from code compiled without the TRACE symbol.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    internal abstract class TraceSource : System.Diagnostics.TraceSource
    {
        /// <summary>
        /// The suffix is appended directly, so it needs its own leading dot; an empty suffix yields
        /// the bare prefix.
        /// </summary>
        protected TraceSource(string name, SourceLevels sourceLevels)
            : base("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL" + name, sourceLevels)
        {
        }

        [Conditional("TRACE")]
        public void TraceVerbose(string message)
        {
            base.TraceEvent(TraceEventType.Verbose, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceVerbose(string message, params object[] args)
        {
            base.TraceEvent(TraceEventType.Verbose, 0, message, args);
        }

        [Conditional("TRACE")]
        public void TraceError(string message)
        {
            base.TraceEvent(TraceEventType.Error, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceError(string message, params object[] args)
        {
            base.TraceEvent(TraceEventType.Error, 0, message, args);
        }
    }
}
