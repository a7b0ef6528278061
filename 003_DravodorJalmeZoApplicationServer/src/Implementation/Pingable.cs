/*
 * Base for server objects that are reached by reference through remoting. It keeps an optional
 * trace source that derived classes can read. Ping does nothing unless overridden.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Implementation
{
    using System;
    using Ch.Elca.Iiop.Idl;
    using FD;
    using Thread = System.Threading.Thread;

	/// <summary>
	/// Pingable JalmeZo server. Inherits MarshalByRefObject.
	/// Makes possible host process to support element remoting.
	/// </summary>
	[SupportedInterface(typeof(IPingable))]
	public abstract class Pingable : MarshalByRefObject, IPingable
	{
		protected Pingable()
		{
		}

		protected Pingable(System.Diagnostics.TraceSource traceSource)
		{
			this._DiagnosticsTraceSource = traceSource;
		}

		readonly System.Diagnostics.TraceSource _DiagnosticsTraceSource;
		protected System.Diagnostics.TraceSource DiagnosticsTraceSource { get { return _DiagnosticsTraceSource; } }
		
		#region Ping

		public virtual void Ping()
		{
		}

		/// <summary>
		/// Forwards to the virtual Ping, so an override changes both entry points.
		/// </summary>
		public void OnewayPing()
		{
            this.Ping();
		}
		#endregion
	}
}
