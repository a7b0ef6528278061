#region Using directives

using System;
using System.Diagnostics;

#endregion

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields.TraceSources
{
    /// <summary>
    /// Implements the TraceSource for the main application
    /// </summary>
    internal class Main : TraceSource
    {
        /// <summary>
        /// Holds the singleton instance of this class.
        /// </summary>
        public static readonly Main Instance = new Main();

        /// <summary>
        /// Constructor.
        /// </summary>
        public Main()
            : base("CalculatedFields", SourceLevels.Information)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">The name of the sub TraceSource.</param>
        protected Main(string name)
            : base("CalculatedFields" + name, SourceLevels.Information)
        { }

        /// <summary>
        /// Traces the specified verbose message.
        /// </summary>
        /// <param name="message">Verbose message.</param>
        [Conditional("TRACE")]
        public void TraceVerbose(String message)
        {
            // Because of the Conditional attribute, calls to this method and their arguments are
            // dropped entirely when the caller is compiled without TRACE.
            this.TraceEvent(TraceEventType.Verbose, 0, message);
        }

        /// <summary>
        /// Traces the specified verbose message.
        /// </summary>
        /// <param name="message">Verbose message.</param>
        /// <param name="args">Message arguments.</param>
        [Conditional("TRACE")]
        public void TraceVerbose(String message, params object[] args)
        {
            // The args are passed through as format arguments, so the message must be a valid
            // composite format string whenever args are given.
            this.TraceEvent(TraceEventType.Verbose, 0, message, args);
        }

        /// <summary>
        /// Traces the specified error message.
        /// </summary>
        /// <param name="message">Error message.</param>
        [Conditional("TRACE")]
        public void TraceError(String message)
        {
            // Errors go through the same source, so at Information level they are emitted while
            // the verbose messages are filtered out.
            this.TraceEvent(TraceEventType.Error, 0, message);
        }

        /// <summary>
        /// Traces the specified error message.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="args">Message arguments.</param>
        [Conditional("TRACE")]
        public void TraceError(String message, params object[] args)
        {
            this.TraceEvent(TraceEventType.Error, 0, message, args);
        }
    }
}
