/*
 * Gives the AsyncTriggers area one shared trace source, and lets subclasses trace under names that
 * start with AsyncTriggers and a dot.
 */
using System;
using System.Linq;

namespace Dravodor.JalmeZo.ApplicationServer.AsyncTriggers
{
    class TraceSource : MainTraceSource
    {
        private const String _Prefix = "AsyncTriggers";
        private TraceSource() : base(_Prefix) { }
        protected TraceSource(string name) : base(String.Concat(_Prefix, ".", name)) { }
        public static readonly TraceSource Instance = new TraceSource();
    }
}
