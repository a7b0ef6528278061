using System;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using FDI = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// One user's connection to the object store of a database provider
    /// (<see cref="ConnectionPerfStub.ConnectionWithPerformanceLogging"/> wraps any of them).
    /// </summary>
    public interface IConnection : IDataAccess, IDisposable
    {
        event EventHandler Disposed;

        IProvider Provider { get; }
        DS.OID UserOID { get; set; }
        bool InTransaction { get; }
        FDI.IFullDataIndex FullDataIndex { get; }
        ITransaction BeginTransaction(bool bulkOperation, LockType transactionLockType);
    }
}
