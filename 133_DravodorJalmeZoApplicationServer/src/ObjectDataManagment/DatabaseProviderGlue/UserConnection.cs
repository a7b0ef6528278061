/*
 * Gives a user a database connection that is shared per thread. The connection, the current
 * transaction and a lock count are thread-static, so every UserConnection on one thread shares
 * them; the user OID and role stack belong to each instance. LockConnection raises the count, and
 * UnlockConnection lowers it and disposes the connection when it returns to zero. A transaction is
 * created only when none exists and the count is zero; otherwise the open one is upgraded. Commit
 * and rollback act only when the count is exactly one, and static events report begin, commit and
 * rollback.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    /////////////////////////////////////////////////////////////////////////////
    internal class UserConnection : TemplateLibrary.Disposable , IUserConnection
    {
        //--/////////////////////////////////////////////////////////////////////
        public UserConnection(IProvider provider, OID userOID)
        {
            this.Provider = provider;
            this._UserOID = userOID;
        }

        //--/////////////////////////////////////////////////////////////////////
        [ThreadStatic]
        // COM хост и апплет запускаются в разных AppDomain-ах, так что static не
        // подходит. Хвост и апплет тоже запускаются в разных AppDomain-ах.
        private static IConnection _Connection;
        /// <summary>
        /// Thread-static like _Connection: one open transaction per thread, whichever instance
        /// began it.
        /// </summary>
        [ThreadStatic]
        private static DatabaseProvider.ITransaction _Transaction;
        /// <summary>
        /// Outstanding locks on this thread's connection: commit and rollback act only at 1, and
        /// unlocking to 0 disposes the connection.
        /// </summary>
        [ThreadStatic]
        private static int _ConnectionCount;

        /// <summary>
        /// Static, so it returns the calling thread's transaction, whichever instance began it.
        /// </summary>
        public static ITransaction Transaction
        {
            get
            {
                return _Transaction;
            }
        }

        public static bool InTransaction
        {
            get
            {
                return _Transaction != null;
            }
        }


        public delegate void TransactionEventHandler();

        public static event TransactionEventHandler TransactionBegan
        {
            add
            {
                // A handler added while the calling thread has an open transaction is invoked at
                // once. The event fields are ordinary statics, so handlers are shared across
                // threads while the transaction is per thread.
                _TransactionBegan += value;
                if (InTransaction)
                    value();
            }
            remove
            {
                _TransactionBegan -= value;
            }
        }

        public static event TransactionEventHandler TransactionComitted;

        public static event TransactionEventHandler TransactionRolledBack;

        private static void _SendTransactionBeganEvent()
        {
            if (_TransactionBegan != null)
                _TransactionBegan();
        }

        private static void _SendTransactionComittedEvent()
        {
            if (TransactionComitted != null)
                TransactionComitted();
        }

        private static void _SendTransactionRolledBackEvent()
        {
            if (TransactionRolledBack != null)
                TransactionRolledBack();
        }

        private static event TransactionEventHandler _TransactionBegan;

        //--/////////////////////////////////////////////////////////////////////
        public void BeginTransaction(bool bulkCopy, LockType transactionLockType)
        {
            // On a fresh thread, a TransactionLocker sees count 0 and creates the transaction; a
            // second locker nested inside sees count 1 and upgrades it to its own lock type.
            if (_Transaction == null && _ConnectionCount == 0)
            {
                _Transaction = this.Connection.BeginTransaction(bulkCopy, transactionLockType);
                _SendTransactionBeganEvent();
            }
            else
            {
                _Transaction.Upgrade(transactionLockType);
            }
        }

        //--/////////////////////////////////////////////////////////////////////
        public void RollbackTransaction()
        {
            // Throws when the thread has no transaction. At a count above one nothing happens, so
            // only the outermost scope rolls back.
            if (_Transaction == null)
                throw new System.InvalidOperationException();

            // будем откатывать на первом из вложенных
            if (_Transaction != null && _ConnectionCount == 1)
            {
                try
                {
                    // Rollback errors are swallowed, so the transaction is still disposed and the
                    // connection unlocked.
                    _Transaction.Rollback();
                }
                catch (Exception)
                {
                }
                finally
                {
                    try
                    {
                        _Transaction.Dispose();
                    }
                    finally
                    {
                        this.UnlockConnection();
                        _Transaction = null;
                    }
                }
                // Raised only after cleanup. The UnlockConnection above brings the count from 1 to
                // 0 and disposes the connection, so the locker's own unlock that follows finds no
                // connection and does nothing.
                _SendTransactionRolledBackEvent();
            }
        }

        //--/////////////////////////////////////////////////////////////////////
        public void CommitTransaction()
        {
            if (_Transaction == null)
                throw new System.InvalidOperationException();
            // будем комитить на первом из вложенных
            if (_Transaction != null && _ConnectionCount == 1)
            {
                try
                {
                    // Unlike rollback, a commit error propagates, but the finally blocks still
                    // dispose and clear the transaction and unlock; the commit event is then not
                    // raised.
                    _Transaction.Commit();
                }
                finally
                {
                    try
                    {
                        _Transaction.Dispose();
                    }
                    finally
                    {
                        this.UnlockConnection();
                        _Transaction = null;
                    }
                }
                _SendTransactionComittedEvent();
            }
        }

        //--/////////////////////////////////////////////////////////////////////
        public IConnection Connection
        {
            get
            {
                // Created lazily, once per thread, with the OID of the instance that first asks;
                // later instances on that thread reuse it.
                if (_Connection == null)
                    _Connection = this.Provider.CreateConnection(
                        this.UserOID);
                return _Connection;
            }
        }
        //--/////////////////////////////////////////////////////////////////////
        private object _LockRoot = new object();

        Stack<OID> _RoleStack = new Stack<OID>();

        public void EnterRole(OID userOID)
        {
            lock (this._LockRoot)
            {
                // The previous OID is saved so that LeaveRole can restore it. Calls must pair in
                // last-in, first-out order, and LeaveRole without a matching EnterRole throws from
                // Stack.Pop.
                _RoleStack.Push(this._UserOID);
                this._UserOID = userOID;

                // Only a connection that already exists is updated; one created later takes
                // UserOID in the Connection getter.
                if (_Connection != null)
                    _Connection.UserOID = this.UserOID;
            }
        }

        public void LeaveRole()
        {
            lock (this._LockRoot)
            {
                _UserOID = this._RoleStack.Pop();

                if (_Connection != null)
                    _Connection.UserOID = this.UserOID;
            }
        }
        //--/////////////////////////////////////////////////////////////////////
        public void LockConnection()
        {
            // No lock is taken; the count is thread-static, so only the calling thread touches it.
            _ConnectionCount++;
        }
        //--/////////////////////////////////////////////////////////////////////
        public void UnlockConnection()
        {
            // With no connection on this thread, the count is left as it is.
            if (_Connection != null)
            {
                _ConnectionCount--;
                if (_ConnectionCount == 0)
                {
                    try
                    {
                        _Connection.Dispose();
                    }
                    finally
                    {
                        _Connection = null;
                    }
                }
            }
        }
        //--/////////////////////////////////////////////////////////////////////
        public IProvider Provider { get; private set; }

        //--/////////////////////////////////////////////////////////////////////
        public OID UserOID
        {
            get
            {
                // Read under _LockRoot, the lock that EnterRole and LeaveRole hold while they
                // change it.
                lock (this._LockRoot)
                {
                    return this._UserOID;
                }
            }
        }

        //--/////////////////////////////////////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            // уничтожаем только соединение, принадлежащее текущему потоку
            // если соединение существует и оно реально нами управляется
            if (disposing && _Connection != null && _ConnectionCount == 0)
            {
                // ну а транзакция, видимо, может и не только нами управляться, но
                // если нам ее дали, то и в распоряжение мы ее вольны брать...
                if (_Transaction != null)
                {
                    // Rolls back any transaction still open on the thread; unlike
                    // RollbackTransaction, a rollback error here propagates after the transaction
                    // is disposed and cleared.
                    try
                    {
                        _Transaction.Rollback();
                    }
                    finally
                    {
                        try
                        {
                            _Transaction.Dispose();
                        }
                        finally
                        {
                            _Transaction = null;
                        }
                    }
                }

                _SendTransactionRolledBackEvent();

                try
                {
                    _Connection.Dispose();
                }
                finally
                {
                    _Connection = null;
                }

            }
            base.Dispose(disposing);
        }

        //--/////////////////////////////////////////////////////////////////////
        private OID _UserOID; // так же защищается _LockRoot
    }
}
