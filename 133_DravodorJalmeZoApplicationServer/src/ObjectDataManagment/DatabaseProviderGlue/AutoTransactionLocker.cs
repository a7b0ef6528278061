/*
 * Holds a connection lock for the lifetime of the object without starting a transaction. If nested
 * transaction type changes are not allowed, the constructor locks the user connection and disposal
 * unlocks it. If they are allowed, the object only keeps the connection reference it inherits from
 * Locker.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    /////////////////////////////////////////////////////////////////////////////
    internal class AutoTransactionLocker : Locker
    {
        //--/////////////////////////////////////////////////////////////////////
        public AutoTransactionLocker(IUserConnection userConnection)
            : this(userConnection, false)
        {
        }

        //--/////////////////////////////////////////////////////////////////////
        // конструтктор без явного создания транзакции
        public AutoTransactionLocker(IUserConnection userConnection, bool nestedTransactionTypeChangeAllowed)
            : base(userConnection)
        {
            // Stored so that Dispose unlocks only when the constructor locked; the two checks must
            // stay in step or the lock count drifts.
            _NestedTransactionTypeChangeAllowed = nestedTransactionTypeChangeAllowed;

            // если изменение типа вложенной транзакции НЕ разрешается, то лочим
            if (!_NestedTransactionTypeChangeAllowed)
            {
                _UserConnection.LockConnection();
            }
        }

        //--/////////////////////////////////////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!_NestedTransactionTypeChangeAllowed)
                {
                    _UserConnection.UnlockConnection();
                }
            }
            // Runs after the unlock because the base clears _UserConnection; swapping the order
            // would unlock through a null reference.
            base.Dispose(disposing);

        }

        private bool _NestedTransactionTypeChangeAllowed;
    }
}
