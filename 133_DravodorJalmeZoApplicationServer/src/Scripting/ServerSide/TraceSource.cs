/*
 * Scripting trace source derived from MainTraceSource at Verbose level, named
 * "Scripting.ServerSide", or that prefix plus a dot and a suffix for derived sources; Instance is
 * the shared default.
 */
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    class TraceSource : MainTraceSource
    {
        private const string _Prefix = "Scripting.ServerSide";

        private TraceSource()
            : base(_Prefix, SourceLevels.Verbose) { }

        protected TraceSource(string name)
            : base(_Prefix + '.' + name, SourceLevels.Verbose) { }

        /// <summary>
        /// Podrazumevana instanca.
        /// </summary>
        public static readonly TraceSource Instance = new TraceSource();
    }
}
