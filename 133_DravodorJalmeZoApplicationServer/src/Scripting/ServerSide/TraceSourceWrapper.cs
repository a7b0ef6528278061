/*
 * Remotable ITraceSource that Execute places in the script context. Its shared Instance forwards
 * TraceInformation and TraceError to TraceSource.Instance, so script messages join the server's
 * Scripting.ServerSide trace.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Scripting;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    public class TraceSourceWrapper : MarshalByRefObject, ITraceSource
    {
        /// <summary>
        /// Podrazumevana instanca.
        /// </summary>
        public static readonly TraceSourceWrapper Instance = new TraceSourceWrapper();

        #region ITraceSource Members

        public void TraceInformation(string msg)
        {
            TraceSource.Instance.TraceInformation(msg);
        }

        public void TraceError(string msg)
        {
            TraceSource.Instance.TraceError(msg);
        }

        #endregion
    }
}
