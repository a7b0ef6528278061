/*
 * A transaction whose TransactionLocker is created at once, on the constructing thread, from the
 * given user connection; Commit, Rollback and Dispose only defer to Transaction.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

namespace Dravodor.JalmeZo.ApplicationServer.TransactionsManagment
{
	internal class LocalTransaction : Transaction
	{
        public LocalTransaction(IUserConnection userConnection)
        {
            _UserConnection = userConnection;
            _UserConnectionLocker = new TransactionLocker(userConnection);
        }

        public override void Commit()
		{
            base.Commit();
		}

		public override void Rollback()
		{
			base.Rollback();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
