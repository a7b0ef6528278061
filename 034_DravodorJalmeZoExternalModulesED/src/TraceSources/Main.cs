/*
 * Shared trace source named "EDMS" with Information as its default level, plus helpers for verbose
 * and error events.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.TraceSources
{
    internal class Main : TraceSource
    {
        public static readonly Main Instance = new Main();

        public Main()
            : base("EDMS", SourceLevels.Information)
        {
        }

        /// <summary>
        /// Derived sources get a prefixed name; for example, name "Routes" gives "EDMSRoutes".
        /// </summary>
        protected Main(string name)
            : base("EDMS" + name, SourceLevels.Information)
        {
        }

        /// <summary>
        /// Because of Conditional("TRACE"), calls are removed from callers compiled without TRACE
        /// defined. Verbose events pass only if configuration raises the switch above Information.
        /// </summary>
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
