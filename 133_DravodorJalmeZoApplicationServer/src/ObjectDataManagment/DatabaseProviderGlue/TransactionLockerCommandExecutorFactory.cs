/*
 * Hands out a new TransactionLockerCommandExecutor for each user connection given, and that
 * executor's constructor rejects null.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    /////////////////////////////////////////////////////////////////////////////
    internal class TransactionLockerCommandExecutorFactory 
        : ITransactionLockerCommandExecutorFactory
    {
        public ITransactionLockerCommandExecutor CreateExecutor(IUserConnection userConnection)
        {
            return new TransactionLockerCommandExecutor(userConnection);            
        }
    }
}
