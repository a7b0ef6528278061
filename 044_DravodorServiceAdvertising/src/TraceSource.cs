/*
 * Gives the code one shared trace source for verbose and error events with event id 0, and every
 * helper is compiled away unless TRACE is defined.
 */
namespace Dravodor.ServiceAdvertising
{
    class TraceSource : System.Diagnostics.TraceSource
    {
        /// <summary>
        /// A private constructor makes Instance the only object, and the Verbose level lets every
        /// event type pass the source switch.
        /// </summary>
        private TraceSource()
            : base("Dravodor.ServiceAdvertising", System.Diagnostics.SourceLevels.Verbose)
        {
        }

        /// <summary>
        /// Callers built without TRACE drop the call, and its argument evaluation, entirely.
        /// </summary>
        [System.Diagnostics.Conditional("TRACE")]
        public void TraceVerbose(string message)
        {
            this.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, message);
        }

        [System.Diagnostics.Conditional("TRACE")]
        public void TraceVerbose(string message, params object[] args)
        {
            // TraceEvent formats message with args, so "{0} ready", 3 logs "3 ready".
            this.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, message, args);
        }

        [System.Diagnostics.Conditional("TRACE")]
        public void TraceError(string message)
        {
            this.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, message);
        }

        [System.Diagnostics.Conditional("TRACE")]
        public void TraceError(object message)
        {
            // A null message throws NullReferenceException here.
            this.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, message.ToString());
        }

        [System.Diagnostics.Conditional("TRACE")]
        public void TraceError(string message, params object[] args)
        {
            this.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, message, args);
        }

        public static readonly TraceSource Instance = new TraceSource();
    }
}
