/*
 * Trace source for this layer: Instance is named DatabaseProviderGlue, and derived sources get
 * DatabaseProviderGlue.<name>, so the name Pool gives DatabaseProviderGlue.Pool.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    /////////////////////////////////////////////////////////////////////////////
    internal class TraceSource : JalmeZo.ApplicationServer.ObjectDataManagment.TraceSource
    {
        public static readonly TraceSource Instance =
            new TraceSource();

        private TraceSource()
            : base(_Prefix)
        {
        }

        protected TraceSource(string name)
            : base(_Prefix + "." + name)
        {
        }

        private const string _Prefix = "DatabaseProviderGlue";
    }
}
