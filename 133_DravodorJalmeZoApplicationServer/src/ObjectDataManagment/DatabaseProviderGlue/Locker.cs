/*
 * Base class for disposable scopes over an IUserConnection. The constructor rejects null and keeps
 * the reference; Connection reaches the database connection through it. Disposal drops the
 * reference, so any later Connection read throws ObjectDisposedException. CommitTransaction does
 * nothing here, and derived lockers override it. A derived Dispose must use _UserConnection before
 * it calls base.Dispose.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue
{
    /////////////////////////////////////////////////////////////////////////////
    internal abstract class Locker : TemplateLibrary.Disposable
    {
        //--/////////////////////////////////////////////////////////////////////
        public Locker(IUserConnection userConnection)
        {
            if (userConnection == null)
                throw new System.ArgumentNullException(
                    "userConnection");
            this._UserConnection = userConnection;
        }

        //--/////////////////////////////////////////////////////////////////////
        public IConnection Connection
        {
            get
            {
                // Если соединения уже нет, значит провайдер еще жив, а экземпляр,
                // как обычно и бывает, - уже мертв...
                if (this._UserConnection == null)
                    throw new System.ObjectDisposedException(
                        this.GetType().Name);
                // Asked anew on each read, so the result follows whatever connection the user
                // connection holds at that moment.
                return this._UserConnection.Connection;
            }
        }
        //--/////////////////////////////////////////////////////////////////////
        public virtual void CommitTransaction()
        {
        }
        //--/////////////////////////////////////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            // Only the reference is cleared here; unlocking and rollback are left to the derived
            // lockers.
            this._UserConnection = null;
        }
        //--/////////////////////////////////////////////////////////////////////
        protected IUserConnection _UserConnection;
    }
}
