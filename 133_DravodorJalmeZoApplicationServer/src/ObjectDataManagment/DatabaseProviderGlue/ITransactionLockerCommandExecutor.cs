/*
 * Executors that run ITransactionLockerCommand instances, and the factory that creates each
 * executor for a given IUserConnection.
 */
using SQI = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using TRC = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    internal interface ITransactionLockerCommandExecutor
    {
        void Execute( ITransactionLockerCommand command );
    }

    internal interface ITransactionLockerCommandExecutorFactory
    {
        ITransactionLockerCommandExecutor CreateExecutor( IUserConnection userConnection );
    }
}
