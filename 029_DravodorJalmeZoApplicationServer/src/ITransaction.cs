using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// A database transaction begun by <see cref="IConnection.BeginTransaction"/>. Beside commit and
    /// rollback it can raise its lock, from Read to Write, while it stays open.
    /// </summary>
    public interface ITransaction : ApplicationServer.ITransaction
    {
        void Upgrade(LockType transactionLockType);
    }
}
