/*
 * A verbose-level trace source for scripting: Instance is named by the prefix alone, and a derived
 * source named "X" becomes "Scripting.X".
 */
namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
    using System;
    using System.Diagnostics;

    internal class TraceSource : MainTraceSource
    {
        #region Constructors

        private TraceSource() : base(_Prefix, SourceLevels.Verbose)
        {
        }

        protected TraceSource(string name) : base(String.Concat(_Prefix, ".", name), SourceLevels.Verbose)
        {
        }

        #endregion

        #region Data

        private const string _Prefix = "Scripting";

        public static readonly TraceSource Instance = new TraceSource();

        #endregion
    }
}
