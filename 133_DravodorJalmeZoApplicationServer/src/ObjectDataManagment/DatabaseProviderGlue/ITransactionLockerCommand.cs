/*
 * Command run inside a database transaction. It declares its lock type, whether a commit is
 * required and whether its result is ready before execution. Execute receives the connection and a
 * user OID.
 */
using SQI = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using TRC = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using OLS = Dravodor.JalmeZo.ApplicationServer;
using DM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    internal interface ITransactionLockerCommand
    {
        TRC.LockType TransactionLockType { get; }
        bool CommitRequired { get; }
        bool ResultReadyBeforeExecute { get; }
        void Execute( SQI.IConnection connection, DS.OID userID );
    }
}
