/*
 * Wraps a caller's IScriptExecutionContext as a MarshalByRefObject, which ScriptSideContext holds
 * inside the script domain. Reads pass through, except that a transparent proxy value is replaced
 * by an ObjRefStr with its URI, which ScriptSideContext reconnects. Enumeration makes the wrapper
 * its own enumerator over the wrapped one, and Dispose disconnects it from remoting.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Scripting;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    class ScriptContextWrapper : MarshalByRefObject, IScriptExecutionContext, IEnumerable, IEnumerator, IDisposable
    {
        private IScriptExecutionContext _WrappedContext;
        private IEnumerator _WrappedEnumerator;

        internal ScriptContextWrapper(IScriptExecutionContext wrappedContext)
        {
            _WrappedContext = wrappedContext;
        }

        #region IScriptExecutionContext Members
        /// <summary>
        /// Lease times can only be changed while the lease is still Initial. Each remote call
        /// extends the lease to at least five minutes.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromMinutes(5);
                lease.SponsorshipTimeout = TimeSpan.FromMinutes(5);
                lease.RenewOnCallTime = TimeSpan.FromMinutes(5);
            }
            return lease;
        }

        /// <summary>
        /// Returns the raw wrapped value without converting proxies.
        /// </summary>
        internal object InternalGetContextValue(string key)
        {
            return _WrappedContext.GetContextValue(key);
        }

        public object GetContextValue(string key)
        {
            using (new ScriptingExecutionTimeTrace("ScriptContextWrapper.GetContextValue"))
            {
                var ctxValue = this.InternalGetContextValue(key);
                // Only transparent proxies are converted. Local objects and serializable values
                // are returned as they are, and null passes through.
                if (RemotingServices.IsTransparentProxy(ctxValue))
                {
                    ctxValue = new ObjRefStr(RemotingServices.GetObjectUri((MarshalByRefObject)ctxValue));
                }
                return ctxValue;
            }
        }

        public void SetContextValue(string key, object value)
        {
            using (new ScriptingExecutionTimeTrace("ScriptContextWrapper.SetContextValue"))
            {
                _WrappedContext.SetContextValue(key, value);
            }
        }
        #endregion

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            using (new ScriptingExecutionTimeTrace("ScriptContextWrapper.GetEnumerator"))
            {
                // Each call replaces the shared inner enumerator and returns this wrapper, so
                // Current, MoveNext and Reset require GetEnumerator first and always follow the
                // most recent call.
                _WrappedEnumerator = _WrappedContext.GetEnumerator();
                return this;
            }
        }
        #endregion

        #region IEnumerator Members
        public object Current
        {
            get
            {
                using (new ScriptingExecutionTimeTrace("ScriptContextWrapper.IEnumerator.Current"))
                {
                    return _WrappedEnumerator.Current;
                }
            }
        }

        public bool MoveNext()
        {
            using (new ScriptingExecutionTimeTrace("ScriptContextWrapper.IEnumerator.MoveNext"))
            {
                return _WrappedEnumerator.MoveNext();
            }
        }

        public void Reset()
        {
            using (new ScriptingExecutionTimeTrace("ScriptContextWrapper.IEnumerator.Reset"))
            {
                _WrappedEnumerator.Reset();
            }
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            // After disconnecting, proxies to this wrapper can no longer reach it.
            RemotingServices.Disconnect(this);
        }
        #endregion
    }
}
