/*
 * Passes "UserSessionManagment", or that prefix plus "." and a subclass name, to the
 * access-control trace source, and shares one Instance.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{
    internal class TraceSource : AccessControl.TraceSource
   {
      private const string _Prefix = "UserSessionManagment";

      private TraceSource () : base (_Prefix) { }

      protected TraceSource (string name) : base (_Prefix + "." + name) { }

      public static readonly TraceSource Instance = new TraceSource ();
   }
}
