/*
 * Acts as the context that scripts see inside the script domain. Each call forwards to the context
 * installed by InstallServerSideContext. GetContextValue turns an ObjRefStr back into a live
 * remoting proxy after ChannelValidator checks its URI. Destroy and Dispose clear the reference
 * and disconnect the object.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Scripting;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    public class ScriptSideContext : MarshalByRefObject, IScriptExecutionContext, IEnumerable, IDisposable
    {
        #region IInternalScriptExecutionContext Members
        /// <summary>
        /// Must be called before any get, set or enumeration, because those dereference
        /// ServerSideContext.
        /// </summary>
        public void InstallServerSideContext(IScriptExecutionContext serverSideContext)
        {
            ServerSideContext = serverSideContext;
        }

        public void Destroy()
        {
            ServerSideContext = null;
            RemotingServices.Disconnect(this);
        }
        #endregion

        #region Properties
        private IScriptExecutionContext ServerSideContext { get; set; }
        #endregion

        #region IScriptExecutionContext Members
        /// <summary>
        /// Uses the same five-minute lease settings as ScriptContextWrapper.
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

        public object GetContextValue(string key)
        {
            var ctxValue = ServerSideContext.GetContextValue(key);
            var objrefstr = ctxValue as ObjRefStr;
            if (objrefstr != null)
            {
                // The URI is passed to ChannelValidator before connecting. Connect then returns a
                // proxy typed as MarshalByRefObject, which callers cast to the interface they
                // expect.
                ChannelValidator.Validate(objrefstr.URI, new StringDictionary());
                ctxValue = RemotingServices.Connect(typeof(MarshalByRefObject), objrefstr.URI);
            }
            return ctxValue;
        }

        public void SetContextValue(string key, object value)
        {
            ServerSideContext.SetContextValue(key, value);
        }
        #endregion

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return ServerSideContext.GetEnumerator();
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            Destroy();
        }
        #endregion
    }
}
