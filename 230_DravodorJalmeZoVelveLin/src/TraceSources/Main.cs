/*
 * Trace source shared by this module through its static Instance, with Verbose and Error helpers
 * built on TraceEvent.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.VelveLin.TraceSources
{
    internal class Main : TraceSource
    {
        public static readonly Main Instance = new Main();

        /// <summary>
        /// The default level is Information, so Verbose messages are filtered out unless the
        /// source's level is raised in configuration.
        /// </summary>
        public Main()
            : base("Dravodor.JalmeZo.VelveLin", SourceLevels.Information)
        {
        }

        /// <summary>
        /// The name is appended directly, with no separator, to form the source name.
        /// </summary>
        protected Main(string name)
            : base("Dravodor.JalmeZo.VelveLin" + name, SourceLevels.Information)
        {
        }

        /// <summary>
        /// Because of Conditional("TRACE"), calls to these helpers, including evaluation of their
        /// arguments, are dropped from builds without the TRACE symbol.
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
    }
}
