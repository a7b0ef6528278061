/*
 * Supplies a trace source named by the fixed prefix through the shared Instance, while subclasses
 * pass a name that is joined after the prefix with a dot.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    internal class TraceSource : MainTraceSource
    {
        #region Constants (1)

        const string _Prefix = "ObjectDataManagment";

        #endregion Constants

        #region Constructors (2)

        private TraceSource()
            : base(_Prefix)
        {
        }

        protected TraceSource(string name)
            : base(_Prefix + "." + name)
        {
        }

        #endregion Constructors

        #region Fields (1)

        public static readonly TraceSource Instance = new TraceSource();

        #endregion Fields
    }
}
