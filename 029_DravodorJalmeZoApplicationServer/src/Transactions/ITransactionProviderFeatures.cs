using System;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions
{
    /// <summary>
    /// Transaction support of a database provider.
    /// </summary>
    public interface ITransactionProviderFeatures : ICloneable
    {
        bool Supported { get; }
        bool TransactionSavePoints { get; }
        bool ConcurrentWriteTransactionsExecution { get; }
        bool StreamWorksInAutoTransaction { get; }
    }
}
