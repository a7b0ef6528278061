/*
 * Trace source shared across the module through Instance; the helper methods log at Verbose or
 * Error level with event id 0.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Dravodor.JalmeZo.ExternalModules.MobileID.TraceSources
{
    internal class Main : TraceSource
    {
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Security",
            "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly Main
          Instance = new Main();

        /// <summary>
        /// At the default Information level, Verbose events are filtered out unless the source
        /// switch is reconfigured.
        /// </summary>
        public Main()
            : base("MobileID", SourceLevels.Information)
        { }

        /// <summary>
        /// The name is appended to the base name, so "Schema" yields the source "MobileIDSchema".
        /// </summary>
        protected Main(string name)
            : base("MobileID" + name, SourceLevels.Information)
        { }

        /// <summary>
        /// Conditional("TRACE") removes calls to these helpers from callers compiled without the
        /// TRACE symbol.
        /// </summary>
        [Conditional("TRACE")]
        public void TraceVerbose(String message)
        {
            TraceEvent(TraceEventType.Verbose, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceVerbose(String message, params object[] args)
        {
            TraceEvent(TraceEventType.Verbose, 0, message, args);
        }  

        [Conditional("TRACE")]
        public void TraceError(String message)
        {
            TraceEvent(TraceEventType.Error, 0, message);
        }	// TraceError

        [Conditional("TRACE")]
        public void TraceError(String message, params object[] args)
        {
            TraceEvent(TraceEventType.Error, 0, message, args);
        }	// TraceError
    }
}
