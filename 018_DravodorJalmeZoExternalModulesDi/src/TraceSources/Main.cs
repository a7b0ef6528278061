/*
 * Provides the module's shared trace source, named DigitalSignature at information level, and also
 * serves it to queue code through the ITrace interface. The Verbose and Error members forward to
 * TraceVerbose and TraceError, which are compiled only when the TRACE symbol is defined.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.TraceSources
{
	/// <summary>
	/// 内部调试输出。
	/// </summary>
	class Main : TraceSource, Dravodor.TemplateLibrary.Queue.ITrace
	{
        public Main():
            base("DigitalSignature", SourceLevels.Information)
        {
        }

        /// <summary>
        /// Derived sources are named DigitalSignature followed by the given suffix; for example,
        /// the suffix Queue gives DigitalSignatureQueue.
        /// </summary>
        protected Main(string name) :
            base("DigitalSignature" + name, SourceLevels.Information)
        {
        }

        public static readonly Main Instance = new Main();

        /// <summary>
        /// With the source at the Information level, verbose events are filtered out unless the
        /// trace configuration lowers the switch.
        /// </summary>
        [Conditional("TRACE")]
        public void TraceVerbose(string message)
        {
            TraceEvent(TraceEventType.Verbose, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceVerbose(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Verbose, 0, message, args);
        }

        [Conditional("TRACE")]
        public void TraceError(string message)
        {
            TraceEvent(TraceEventType.Error, 0, message);
        }

        [Conditional("TRACE")]
        public void TraceError(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Error, 0, message, args);
        }

        #region ITrace Members

        /// <summary>
        /// Because the Trace methods are conditional, these forwarding members compile to empty
        /// bodies when this assembly is built without TRACE.
        /// </summary>
        public void Verbose(string message)
        {
            this.TraceVerbose(message);
        }

        public void Verbose(string message, params object[] args)
        {
            this.TraceVerbose(message, args);
        }
        public void Error(string message)
        {
            this.TraceError(message);
        }

        public void Error(string message, params object[] args)
        {
            this.TraceError(message, args);
        }

        #endregion

    }//class

}//namespace
