/*
 * Wraps a transaction from another transaction manager so that, while it is open, the current
 * thread and the event system know a transaction is in progress. The constructor registers the
 * inner transaction with a ClientSponsor, sets the global EventManager.SessionsInTransaction flag
 * and records itself as this thread's transaction. Commit, Rollback and Dispose each forward to
 * the inner transaction and then, in a finally block, clear the thread slot and the flag. Commit
 * also calls the event manager's OnNewEvent once the inner commit has finished.
 * TransactionManagerImpl reads the thread slot to refuse a nested BeginTransaction.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Events;
using System.Runtime.Remoting.Lifetime;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.Transactions
{
    internal class Transaction : DisposableMarshalByRefObject, ITransaction
    {
        /// <summary>
        /// ThreadStatic gives each thread its own slot, so a transaction begun on one thread is not
        /// seen as open on another; every thread starts with null.
        /// </summary>
        [ThreadStatic]
        private static ITransaction _TransactionOnThread;

        public static ITransaction TransactionOnThread
        {
            get { return _TransactionOnThread; }
            private set { _TransactionOnThread = value; }
        }

        /// <summary>
        /// Keeps the remote inner transaction's lease alive while this wrapper holds it; the
        /// registration is removed in Dispose.
        /// </summary>
        private readonly ClientSponsor _ClientSponsor = new ClientSponsor();

        readonly ApplicationServer.Events.IEventManager _EventManager;
        ITransaction _Transaction;

        public Transaction(ApplicationServer.Events.IEventManager eventManager, ITransaction transaction)
        {
            this._Transaction = transaction;

            this._EventManager = eventManager ?? throw new ArgumentNullException(nameof(eventManager));

            // The cast requires the inner transaction to be a MarshalByRefObject.
            this._ClientSponsor.Register((MarshalByRefObject)this._Transaction);

            ApplicationServer.Events.EventManager.SessionsInTransaction = true;

            TransactionOnThread = this;
        }

        #region ITransaction Members
        public void Commit()
        {
            try
            {
                if (this._Transaction != null)
                {
                    this._Transaction.Commit();
                }
            }
            finally
            {
                // Runs even when the inner commit throws, so the thread is not left marked as in a
                // transaction and BeginTransaction can start a new one.
                TransactionOnThread = null;

                ApplicationServer.Events.EventManager.SessionsInTransaction = false;

                this._EventManager.OnNewEvent();
            }
        }

        public void Rollback()
        {
            try
            {
                if (this._Transaction != null)
                {
                    this._Transaction.Rollback();
                }
            }
            finally
            {
                TransactionOnThread = null;

                ApplicationServer.Events.EventManager.SessionsInTransaction = false;
            }
        }
        #endregion

        #region DisposableMarshalByRefObject Members
        protected override void Dispose(bool disposing)
        {
            // Cleanup runs once: afterwards _Transaction is null, so a second Dispose skips this
            // block and only calls the base.
            if (disposing && this._Transaction != null)
            {
                try
                {
                    this._ClientSponsor.Unregister((MarshalByRefObject)this._Transaction);
                    this._Transaction.Dispose();
                }
                finally
                {
                    TransactionOnThread = null;
                    
                    ApplicationServer.Events.EventManager.SessionsInTransaction = false;
                    
                    this._Transaction = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region MarshalByRefObject Members
        /// <summary>
        /// A null lease gives this remoted object an unlimited lifetime, so it stays reachable
        /// while clients hold it.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }
        #endregion
    }
}
