/*
 * Disposable database connection wrapper bound to a user. It exposes the provider and the raw
 * connection, lets callers act as another user between EnterRole and LeaveRole, opens transactions
 * that end with Commit or Rollback, and locks or unlocks the connection explicitly.
 */
using System;


using SQI = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using TRC = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using OLS = Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    internal interface IUserConnection : IDisposable
    {
        SQI.IProvider Provider { get; }

        DS.OID UserOID { get; }
        void EnterRole( DS.OID userOID );
        void LeaveRole();

        SQI.IConnection Connection { get; }
        void BeginTransaction( bool bulkCopy, TRC.LockType transactionLockType );
        void RollbackTransaction();
        void CommitTransaction();

        void LockConnection();
        void UnlockConnection();
    }
}
