/*
 * Scopes a transaction on a user connection. Each constructor begins or joins a transaction, with
 * Read lock and no bulk copy by default, and then locks the connection. CommitTransaction commits
 * and marks the scope as done. Disposal rolls back if no commit was tried and always unlocks, so a
 * using block that throws or exits early leaves its work rolled back.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    /////////////////////////////////////////////////////////////////////////////
    internal class TransactionLocker : Locker
    {
        //--/////////////////////////////////////////////////////////////////////
        public TransactionLocker(IUserConnection userConnection)
            : base(userConnection)
        {
            // создание транзакции и лок соединения
            _UserConnection.BeginTransaction(false, LockType.Read);
            var connection = Connection;
            _WasCommitted = connection.InTransaction;
            _WasCommitted = false;
            // Locking after BeginTransaction means the begin call sees the count without this
            // scope. UserConnection starts a new transaction only at count zero, so a locker
            // nested inside another upgrades the open transaction instead of starting one.
            _UserConnection.LockConnection();
        }

        //--/////////////////////////////////////////////////////////////////////
        // переменный коннекшн, переменный тип транзакции
        public TransactionLocker(IUserConnection userConnection, LockType transactionLockType)
            : base(userConnection)
        {
            // создание транзакции и лок соединения
            _UserConnection.BeginTransaction(false, transactionLockType);
            var connection = Connection;
            _WasCommitted = connection.InTransaction;
            _WasCommitted = false;
            _UserConnection.LockConnection();
        }

        public override void CommitTransaction()
        {
            try
            {
                _UserConnection.CommitTransaction();
            }
            finally
            {
                // Set in finally, so a commit that throws is not followed by a rollback at
                // disposal.
                _WasCommitted = true;
            }
        }

        //--/////////////////////////////////////////////////////////////////////
        // bulk copy mode, переменный коннекшн, переменный тип транзакции
        public TransactionLocker(IUserConnection userConnection, LockType transactionLockType, bool bulkCopy)
            : base(userConnection)
        {
            // создание транзакции и лок соединения
            _UserConnection.BeginTransaction(bulkCopy, transactionLockType);
            var connection = Connection;
            _WasCommitted = connection.InTransaction;
            _WasCommitted = false;
            _UserConnection.LockConnection();
        }

        //--/////////////////////////////////////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // транзакция должна быть откачена в случае не завершения работы
                try
                {
                    if (!_WasCommitted)
                    {
                        _UserConnection.RollbackTransaction();
                    }
                }
                finally
                {
                    // Kept in finally, so the lock count drops even if the rollback throws.
                    _UserConnection.UnlockConnection();                    
                }

            }
            base.Dispose(disposing);
        }

        //--/////////////////////////////////////////////////////////////////////
        private bool _WasCommitted;
    }
}
