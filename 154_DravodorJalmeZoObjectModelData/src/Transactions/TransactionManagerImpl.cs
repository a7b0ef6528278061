/*
 * Hands out Transaction wrappers around transactions from an inner ITransactionManager and passes
 * along the event manager they notify on commit. BeginTransaction refuses to nest: if the current
 * thread already holds a wrapper, it returns null without asking the inner manager. InTransaction
 * reports the same per-thread slot.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Events;

namespace Dravodor.JalmeZo.ObjectModel.Data.Transactions
{
    internal class TransactionManagerImpl : MarshalByRefObject, ITransactionManager
    {
        readonly ITransactionManager _TransactionManager;
        readonly ApplicationServer.Events.IEventManager _EventManager;

        public TransactionManagerImpl(ITransactionManager transactionManager, ApplicationServer.Events.IEventManager eventManager)
        {
            this._TransactionManager = transactionManager ?? throw new ArgumentNullException(nameof(transactionManager));

            this._EventManager = eventManager ?? throw new ArgumentNullException(nameof(eventManager));
        }

        #region ITransactionManager Members
        public ITransaction BeginTransaction()
        {
            // Returns null instead of throwing, so callers must check for null before using the
            // result.
            if (Transaction.TransactionOnThread != null)
            {
                return null;
            }

            ITransaction transaction = this._TransactionManager.BeginTransaction();

            if (transaction == null)
            {
                return null;
            }

            return new Transaction(this._EventManager, transaction);
        }

        public ITransaction BeginTransactionIfNotExist()
        {
            // This path does not check the thread slot first; a null from the inner manager is
            // returned without a wrapper.
            ITransaction transaction = this._TransactionManager.BeginTransactionIfNotExist();

            if (transaction == null)
            {
                return transaction;
            }

            return new Transaction(this._EventManager, transaction);
        }

        public bool InTransaction
        {
            get
            {
                // True only on the thread that created a Transaction that has not yet been
                // committed, rolled back or disposed.
                return (Transaction.TransactionOnThread != null);
            }
        }
        #endregion

        #region MarshalByRefObject Members
        /// <summary>
        /// A null lease keeps this remoted manager alive for as long as the process runs.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }
        #endregion
    }
}
