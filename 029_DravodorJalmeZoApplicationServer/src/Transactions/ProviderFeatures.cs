using System;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions
{
    /// <summary>
    /// Transaction features a provider fills in at start.
    /// </summary>
    public class ProviderFeatures : ITransactionProviderFeatures, ICloneable
    {
        public bool Supported { get; set; }
        public bool TransactionSavePoints { get; set; }
        public bool ConcurrentWriteTransactionsExecution { get; set; }
        public bool StreamWorksInAutoTransaction { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
