/*
 * Base for remotable server objects that clients hold through a reference count. Each object owns
 * a remoting lease that is created on first request. AddRef and RemoveRef adjust a counter that
 * starts at 1; when a decrement reaches zero the object is disposed, and Destroy disposes it at
 * once. Disposing disconnects the object and its lease from remoting, while the finalizer path
 * does nothing. LifeTime reads and changes the lease timing in seconds.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Implementation
{
    using System;
    using System.Threading;
    using Ch.Elca.Iiop.Idl;
    using FD;
    using Marshal = System.Runtime.InteropServices.Marshal;
    using RemotingServices = System.Runtime.Remoting.RemotingServices;
    using TimeSpan = System.TimeSpan;
    using GC = System.GC;
    using ILease = System.Runtime.Remoting.Lifetime.ILease;
    using LeaseState = System.Runtime.Remoting.Lifetime.LeaseState;

    [SupportedInterface(typeof(XInterface))]
    public abstract class XInterface : Pingable, FD.XInterface
    {
        #region Lifetime

        private ILease _Lease;

        /// <summary>
        /// Starts at 1 for the creating reference. For example, one AddRef followed by two
        /// RemoveRef calls reaches 0 and disposes the object.
        /// </summary>
        private int ClientReferencesCount = 1;

        #endregion

        #region -- Construction --
        protected XInterface()
        {
        }

        protected XInterface(System.Diagnostics.TraceSource traceSource)
            : base(traceSource)
        {
        }
        #endregion

        #region -- JalmeZo.ApplicationServer --

        public void AddRef()
        {
	        Interlocked.Increment(ref this.ClientReferencesCount);
        }

        /// <summary>
        /// Seconds. -1 means infinite. 
        /// </summary>
        public virtual int LifeTime
        {
            get
            {
                var lease = (ILease)this.InitializeLifetimeService();
                if (lease != null)
                {
                    // Reports the renew-on-call time, truncated to whole seconds. Returns -1 when
                    // the base returned no ILease.
                    return (int)lease.RenewOnCallTime.TotalSeconds;
                }
                return -1;
            }
            set
            {
                var lease = (ILease)this.InitializeLifetimeService();
                if (lease != null)
                {
                    // Once the lease is active, only positive values renew it, and zero or
                    // negative values are ignored. Before activation, a negative value sets a zero
                    // initial lease time, which remoting treats as a lease that never expires.
                    // Zero or positive values set the renew-on-call time.
                    if (lease.CurrentState != LeaseState.Initial)
                    {
                        if (value > 0)
                            lease.Renew(TimeSpan.FromSeconds(value));
                    }
                    else if (value < 0)
                        lease.InitialLeaseTime = TimeSpan.Zero;
                    else
                        lease.RenewOnCallTime = TimeSpan.FromSeconds(value);
                }
            }
        }


		/// <summary>
		/// Lease is created on demand (some overhead in other case)
		/// </summary>
		public override object InitializeLifetimeService()
		{
            // Caches the lease so every later call, and Dispose, works on the same instance.
            if (this._Lease == null)
                this._Lease = base.InitializeLifetimeService() as ILease;
            return this._Lease;
		}

        /// <summary>
        /// Deletes interface and its object representation from server. Discard all references holded by [this].
        /// No calls to [this] are permitted after call to method.
        /// </summary>
        public void Destroy()
        {
            this.Dispose();
        }

        /// <summary>
		/// When the last reference is released the object is disposed.
		/// </summary>
		public void RemoveRef()
		{
			if (Interlocked.Decrement(ref this.ClientReferencesCount) == 0)
				this.Dispose();
		}

		~XInterface()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			// Suppresses finalization first, so the object is not finalized even if disposing
			// throws.
			GC.SuppressFinalize(this);
			this.Dispose(true);
		}

        protected virtual void Dispose(bool disposing)
        {
            // Remoting disconnection happens only on explicit disposal, never from the finalizer.
            if (disposing)
            {
                RemotingServices.Disconnect(this);
                if (this._Lease != null)
                {
                    RemotingServices.Disconnect(this._Lease as MarshalByRefObject);
                    this._Lease = null;
                }
            }
        }
        #endregion
    }
}
