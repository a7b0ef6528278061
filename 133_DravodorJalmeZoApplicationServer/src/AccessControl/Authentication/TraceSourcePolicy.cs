/*
 * Gives tracing a source named "AccountPolicy" through the shared Instance, while subclasses pass
 * "AccountPolicy." plus their own name to MainTraceSource.
 */
using MainTraceSource = Dravodor.JalmeZo.ApplicationServer.MainTraceSource;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication
{
    class TraceSourcePolicy : MainTraceSource
    {
      private const string _Prefix = "AccountPolicy";

      private TraceSourcePolicy () : base (_Prefix) { }

       protected TraceSourcePolicy (string name) : base (_Prefix + "." + name) { }

       public static readonly TraceSourcePolicy Instance = new TraceSourcePolicy ();
    }
}
