/*
 * Trace source named "Email notifications" that the module logs through. It has a shared Instance
 * and helpers that write Verbose and Error events with event ID 0.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.TraceSources
{
    internal class Main : TraceSource
    {
        #region Static members...

        public static readonly Main Instance = new Main();

        #endregion

        #region Constructors...

        /// <summary>
        /// SourceLevels.Information passes Error and Information events but filters Verbose ones
        /// unless the switch level is changed.
        /// </summary>
        public Main() : base("Email notifications", SourceLevels.Information)
        {
            
        }

        /// <summary>
        /// The suffix is appended directly to the base name with no separator.
        /// </summary>
        protected Main(string name) : base("Email notifications" + name, SourceLevels.Information)
        {
           
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Because of Conditional("TRACE"), calls to these helpers are dropped from callers
        /// compiled without the TRACE symbol.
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
        #endregion
    }
}
