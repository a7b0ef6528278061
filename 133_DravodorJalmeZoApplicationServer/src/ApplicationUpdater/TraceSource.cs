/*
 * Provides the single verbose trace source named "ApplicationUpdater" used by the update code. The
 * protected constructor makes child sources named "ApplicationUpdater.<name>".
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater
{
    class TraceSource : MainTraceSource
    {
        private const string _Prefix = "ApplicationUpdater";

        private TraceSource()
            : base( _Prefix, SourceLevels.Verbose )
        {            
        }

        protected TraceSource( string name )
            : base( _Prefix + "." + name, SourceLevels.Verbose )
        {
        }

        public static readonly TraceSource Instance = new TraceSource();
    }
}
