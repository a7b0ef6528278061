/*
 * Wraps a native module handle for cryptographic calls and releases it once on disposal. Defining
 * TRACE keeps the Trace.WriteLine calls compiled in. A failure recorded by
 * _SetInitializationException is only raised when _CheckInitialization runs, as a
 * CryptographyException with InvalidArgument status.
 */
#define TRACE

using System;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.Cryptography.Inter;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.Logger;
using System.Diagnostics;


namespace RenviLix
{
	public partial class Wrapper : IDisposable
	{
		private bool disposed;
		private IntPtr hPluginModule;
		private bool _InitializationFailed;
		private string _InitializationErrorMessage;
		private FCTracer _Tracer;

		protected void _UnLoadModule ()
		{
			// A zero handle means nothing is loaded. Resetting it after freeing keeps a later call
			// from freeing the same handle twice.
			if (hPluginModule != default) {
				NativeMethods.FreeLibrary (hPluginModule);
				hPluginModule = default;
			}
		}

		protected void _SetInitializationException (string message)
		{
			this._InitializationFailed = true;
			this._InitializationErrorMessage = message;
		}

		protected void _CheckInitialization ()
		{
			CryptographyException exception = null;
			if (this._InitializationFailed) {
				exception = new CryptographyException (_InitializationErrorMessage);
				exception.Status = ExceptionStatus.InvalidArgument;
				throw exception;
			}
		}

		public Wrapper ()
		{
			_Tracer = new FCTracer ("LOGDIR", "CryptoOBTELIXWrapper", true);
			Trace.WriteLine ("Wrapper()", "CryptoOBTELIXWrapper");
			disposed = false;
			_InitializationFailed = false;
			_InitializationErrorMessage = string.Empty;
			hPluginModule = default;
		}

		void _Dispose ()
		{
			// The disposed flag turns repeated calls into no-ops.
			if (!disposed) {
				_UnLoadModule ();
				disposed = true;
			}
		}

		void _Finalize ()
		{
			_Dispose ();
		}

		protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches end in _Dispose, so the module is released the same way whatever the
			// argument.
			if (disposing) {
				_Finalize ();
			} else {
				_Dispose ();
			}
		}

		public void Dispose ()
		{
			Dispose (true);
			System.GC.SuppressFinalize (this);
		}
	}
}
