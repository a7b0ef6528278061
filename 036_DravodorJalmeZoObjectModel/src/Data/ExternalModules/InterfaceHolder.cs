using System;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.Data.ExternalModules
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Holder for retrieving and holding the interface of an External Module.
	///	It destroyes the External Module reference automatically when the 
	/// External Module Manager signals that the ExternalModules should be updated
	/// by raising a Refresh event.
	/// </summary>
	/// <typeparam name="T">Type of the requested External module interface</typeparam>
	public class InterfaceHolder<T> :
		IDisposable
	{
		#region data members
		/// <summary>
		/// Name of the ExternalModule which interface should be hold
		/// </summary>
		protected readonly string _ExternalModuleName;

		/// <summary>
		/// Name of the interface which should be hold
		/// </summary>
		protected readonly string _InterfaceName;

		/// <summary>
		/// Hold the interface
		/// </summary>
		protected T _Interface;

		/// <summary>
		/// The Session from which the External Module is retrieved from.
		/// </summary>
		protected IJalmeZoSession _JalmeZoSession;

		/// <summary>
		/// External Module UIID identifies the IJalmeZoSession the OM.ExternalModule was retrieved from
		/// </summary>
		protected System.Guid _ExternalModuleProviderUIID;

		/// <summary>
		/// Cleared at the start of each Interface read, so it describes only the most recent failed
		/// retrieval.
		/// </summary>
		private Exception _InterfaceRetrievingException;

		private bool _Disposed;
		#endregion

		#region ctor
		/// <summary>
		/// Initialize ExternalModuleInterfaceHolder for getting an interface from an External Module.
		/// </summary>
		/// <param name="externalModuleName">Name of the External Module</param>
		public InterfaceHolder(string externalModuleName) :
					this(null, externalModuleName, typeof(T).FullName)
		{ }

		/// <summary>
		/// Initialize ExternalModuleInterfaceHolder for getting an interface from an External Module.
		/// </summary>
		/// <param name="externalModuleName">Name of the External Module</param>
		/// <param name="interfaceName">Name of the External Module Interface</param>
		public InterfaceHolder(string externalModuleName, string interfaceName) :
			this(null, externalModuleName, interfaceName)
		{ }

		/// <summary>
		/// Initialize ExternalModuleInterfaceHolder for getting an interface from an External Module.
		/// </summary>
		/// <param name="jalmeZoSession">Related to JalmeZo Session for getting external module</param>
		/// <param name="externalModuleName">Name of the external Module</param>
		/// <param name="interfaceName">Name of External Module Interface</param>
		public InterfaceHolder(IJalmeZoSession jalmeZoSession, string externalModuleName, string interfaceName)
		{
			// The session may be null here and set later through Session; Interface throws until
			// it is set.
			_JalmeZoSession = jalmeZoSession;
			_ExternalModuleName = externalModuleName;
			_InterfaceName = interfaceName;
		}
		#endregion

		#region public properties
		/// <summary>
		/// The Session from which the External Module is retrieved from.
		/// </summary>
		public IJalmeZoSession Session
		{
			// Compares the USID of the old and new sessions: a new session with a different USID,
			// or clearing the session, drops the held interface, while a session with the same
			// USID keeps it.
			set
			{
				// Is new session in different security context?
				if (_JalmeZoSession != null &&
					value != null &&
					!OID.Equals(_JalmeZoSession.Session.USID, value.Session.USID))
					_DestroyInterface(); // Destroy current interface automatically
				else if (_JalmeZoSession != null &&
					value == null)
					_DestroyInterface(); // Destroy current interface automatically

				_JalmeZoSession = value;
			}
		}
		#endregion

		#region infrastructure
		/// <summary>
		/// Verifies if object is not already disposed.
		/// </summary>
		protected void CheckDisposed()
		{
			// Every public member except Disposed goes through this check, so they throw after
			// Dispose.
			if (this.Disposed)
				throw new ObjectDisposedException(GetType().Name);
		}
		#endregion

		#region public members
		/// <summary>
		/// When TryGetInterface returned null this exception holds why.
		/// </summary>
		public Exception InterfaceRetrievingException
		{
			get
			{
				CheckDisposed();
				return _InterfaceRetrievingException;
			}
		}

		/// <summary>
		/// Return whether the interface holder is disposed.
		/// </summary>
		public virtual bool Disposed
		{
			get
			{
				return _Disposed;
			}
		}

		/// <summary>
		/// Interface for the External Module.
		/// </summary>
		public virtual T Interface
		{
			get
			{
				CheckDisposed();
				// Reset before validation, so a missing session also reports a null exception
				// here.
				_InterfaceRetrievingException = null;

				// Check if the External Module interface is set.
				_ValidateSessionSet();

				// Check if the interface is already retrieved
				if (_ExternalModuleProviderUIID != Guid.Empty)
				{
					// Check if the External Module interface should be destroyed.
					// An ExternalModule refresh signal is send by the ExternalModuleManger
					if (_ExternalModuleProviderUIID == _JalmeZoSession.UniqueInstanceIdentifier)
						return _Interface;

					// ExternalModulesRefresh signal is received, 
					//destroy any hold External Module interface.
					_DestroyInterface();
				}

				// Retrieving interface
				try
				{
					// The identifier is stored only after a successful retrieval, so a failed
					// attempt is retried on the next read.
					_GetInterface();
					_ExternalModuleProviderUIID = _JalmeZoSession.UniqueInstanceIdentifier;
				}
				catch (Exception ex)
				{
					_InterfaceRetrievingException = ex;
					// The exception is recorded before it is rethrown so TryGetInterface can tell
					// retrieval failures from other errors.
					throw;
				}
				return _Interface;
			}
		}

		/// <summary>
		/// Tries by getting the interface of an ExternalModule, if this is not possible
		/// it will return null and if it somehow exists(!) an exception is assosiated with the
		/// ExternalModule in the property InterfaceRetrievingException.
		/// </summary>
		/// <returns></returns>
		public T TryGetInterface()
		{
			CheckDisposed();
			try
			{
				return this.Interface;
			}
			catch
			{
				// A null recorded exception means the failure came before retrieval, for example
				// disposal or a missing session, so it is rethrown instead of being hidden as
				// default(T).
				if (_InterfaceRetrievingException == null)
					throw;
				else
					return default(T);
			}
		}

		/// <summary>
		/// Returns a bool if the interface is retries.
		/// </summary>
		public bool InterfaceRetrieved
		{
			get
			{
				CheckDisposed();
				// Checks only the cached field; it does not trigger retrieval or check for a
				// refresh.
				return _Interface != null;
			}
		}
		#endregion

		#region protected members
		/// <summary>
		/// Retrieving the External Module interface.
		/// </summary>
		protected virtual void _GetInterface()
		{
			// Virtual so subclasses can change how the interface is obtained; the cast throws if
			// the module returns another type.
			_Interface = (T)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface(_ExternalModuleName, _InterfaceName);
		}
		#endregion

		#region private members
		/// <summary>
		/// Destroy the retrieved interface.
		/// </summary>
		private void _DestroyInterface()
		{
			try
			{
				// Any exception while disposing the old interface is swallowed, so the identifier
				// below is always reset.
				Disposable.TryDisposeAndClearUnknown<T>(ref _Interface);
			}
			catch
			{
				;
			}
			// Clearing the identifier forces the next Interface read to retrieve the interface
			// again.
			_ExternalModuleProviderUIID = Guid.Empty;
		}

		/// <summary>
		/// Verify if the JalmeZoSession is set.
		/// </summary>
		private void _ValidateSessionSet()
		{
			if (_JalmeZoSession == null)
				throw new InvalidOperationException("session not set");
		}
		#endregion
		#region IDisposable Members
		/// <summary>
		/// Destroys any referenced interface.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Dispose any holded references.
		/// </summary>
		/// <param name="disposing">If true the object will really be diposed.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposed is set first; destroying the interface and dropping the session follow
				// in the same call.
				_Disposed = true;
				_DestroyInterface();
				_JalmeZoSession = null;
			}
		}
		#endregion
	}

	/// <summary>
	/// Class which controls the AddRef/Release of another object.
	/// If the ref count reaches 0 this object is disposed.
	/// </summary>
	public class ObjRefControl<T> : IDisposable where T : IDisposable
	{
		/// <summary>
		/// Counts client references taken with AddRef; Release and Dispose both change it.
		/// </summary>
		private int _RefCount = 0;

		private T _Ref;

		/// <summary>
		/// Initialize the ObjRefControl object.
		/// </summary>
		/// <param name="objRef">The object ref to hold.</param>
		public ObjRefControl(T objRef)
		{
			_Ref = objRef;
		}

		/// <summary>
		/// Add a client ref.
		/// </summary>
		/// <returns>New ref count.</returns>
		public virtual int AddRef()
		{
			int newRefCount;
			lock (this)
			{
				newRefCount = ++_RefCount;
			}
			// Captured inside the lock, so the returned value is the one this call produced.
			return newRefCount;
		}

		/// <summary>
		/// Release a client ref.
		/// </summary>;
		/// <returns>New ref count.</returns>
		public virtual int Release()
		{
			int oldRefCount;
			lock (this)
			{
				oldRefCount = _RefCount--;
			}

			if (oldRefCount == 1)
				Dispose();

			return oldRefCount - 1;
		}

		/// <summary>
		/// The held ref.
		/// </summary>
		public T Obj
		{
			get { return _Ref; }
		}

		#region IDisposable Members
		/// <summary>
		/// The ObjRefControl call it self dispose.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Dispose the ObjRefControl and the held object.
		/// </summary>
		/// <param name="disposing">If true the object will really be diposed.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposes the held object before the count is reset, so Obj is cleared once this
				// runs.
				Disposable.TryDisposeAndClear<T>(ref _Ref);
				lock (this)
				{
					_RefCount = 0;
				}
			}
		}
		#endregion
	}
}
