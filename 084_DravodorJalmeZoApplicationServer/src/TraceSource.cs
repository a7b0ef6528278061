/*
 * Shared trace source for the connection library, created at Information level, so verbose events
 * are dropped unless configuration sets a more verbose level. Every helper is conditional on
 * TRACE, so calls from code compiled without that symbol vanish, along with the work of building
 * their arguments. TraceError(object) calls ToString, so a null message throws.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    public sealed class TraceSource : System.Diagnostics.TraceSource
    {
        public static TraceSource Instance = new TraceSource();

        /// <summary>
        /// The source name is the key that configuration uses to attach listeners and set the
        /// level.
        /// </summary>
        public TraceSource()
            : base("Dravodor.JalmeZo.ApplicationServer.Connection", SourceLevels.Information)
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
        public void TraceError(object message)
        {
            TraceEvent(TraceEventType.Error, 0, message.ToString());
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
