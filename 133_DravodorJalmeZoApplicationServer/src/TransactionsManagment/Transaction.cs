/*
 * Base class for the transaction objects: it holds the user connection and the TransactionLocker,
 * commits through the locker, and rolls back by disposing the locker and clearing it, so a later
 * Rollback or Commit throws InvalidOperationException.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.TransactionsManagment
{
    using BaseType = XInterface;

    internal abstract class Transaction : BaseType, ITransaction
    {
        protected TransactionLocker _UserConnectionLocker;
        protected IUserConnection _UserConnection;

        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // Lease settings can only be changed while the lease is still in its Initial state.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromHours(1d);
                lease.SponsorshipTimeout = TimeSpan.FromMinutes(2d);
                lease.RenewOnCallTime = TimeSpan.FromHours(1d);
            }
            return lease;
        }

        public virtual void Commit()
        {
            if (_UserConnectionLocker == null)
                throw new InvalidOperationException();

            // Commit keeps the locker; it is released later by Dispose.
            _UserConnectionLocker.CommitTransaction();
        }

        public virtual void Rollback()
        {
            if (_UserConnectionLocker == null)
                throw new InvalidOperationException();

            _UserConnectionLocker.Dispose();
            _UserConnectionLocker = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases any locker still held, for example after a Commit.
                Disposable.TryDisposeAndClear(ref _UserConnectionLocker);
                _UserConnection = null;
            }
            base.Dispose(disposing);
        }
    }
}
