/*
 * Runs an ITransactionLockerCommand inside a TransactionLocker on one user connection. If the
 * command already has its result, no transaction is opened. Otherwise a transaction with the
 * command's lock type is begun, and the command runs with the locker's connection and the user's
 * OID. It is committed only when the command asks for it; otherwise disposing the locker rolls it
 * back.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    /////////////////////////////////////////////////////////////////////////////
    internal class TransactionLockerCommandExecutor
        : ITransactionLockerCommandExecutor
    {
        //---/////////////////////////////////////////////////////////////////////
        public TransactionLockerCommandExecutor(IUserConnection userConnection)
        {
            // Null is rejected here, so Execute can use the field without a check.
            if (userConnection == null) throw new ArgumentNullException();

            _UserConnection = userConnection;
        }

        //---/////////////////////////////////////////////////////////////////////
        /* реализация ITransactionLockerCommandExecutor */
        public void Execute(ITransactionLockerCommand command)
        {
            var transactionLockType = command.TransactionLockType;
            if (command.ResultReadyBeforeExecute)
            {
                return;
            }

            using (var locker = new TransactionLocker(_UserConnection, transactionLockType))
            {
                var connection = locker.Connection;
                command.Execute(connection, _UserConnection.UserOID);
                if (command.CommitRequired)
                {
                    locker.CommitTransaction();
                }
            }
        }

        //---/////////////////////////////////////////////////////////////////////
        private IUserConnection _UserConnection;
    }
}
