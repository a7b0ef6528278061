/*
 * Provides a second shared trace source, named by the prefix plus .TransactionRWLocks and set to
 * Information level, so its output can be configured apart from Main.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.TraceSources
{
    internal class TransactionRWLocks : TraceSource
    {
        public static TransactionRWLocks Instance = new TransactionRWLocks();

        public TransactionRWLocks()
            : base(".TransactionRWLocks", SourceLevels.Information)
        {
        }
    }
}
