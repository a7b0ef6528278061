/*
 * Trace source for external-module code. Instance logs under "ExternalModules" at verbose level,
 * and subclasses log under "ExternalModules." plus their name.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules {
    internal class TraceSource : MainTraceSource {
        private const string _Prefix = "ExternalModules";

        private TraceSource() : base(_Prefix, SourceLevels.Verbose) { }
        protected TraceSource(string name)
            : base(_Prefix + "." + name, SourceLevels.Verbose) { }

        public static readonly TraceSource Instance = new TraceSource();
    }
}
