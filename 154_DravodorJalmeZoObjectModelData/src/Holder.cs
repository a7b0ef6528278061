/*
 * Holds a session for an object exposed through .NET remoting, and uses a null reference as the
 * disposed marker. Both session accessors call CheckNotDisposed, so after Dispose they throw
 * ObjectDisposedException with the runtime type name. Dispose also disconnects the object from
 * remoting.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data
{
    using System;
    using System.Runtime.Remoting;

    internal class Holder : MarshalByRefObject, IDisposable, ISessionHolder
    {
        private JalmeZoSession _SessionHolder;

        protected JalmeZoSession SessionHolder
        {
            get { return _SessionHolder; }
        }

        /// <summary>
        /// Null is rejected because a null field is what marks the holder as disposed.
        /// </summary>
        internal Holder(JalmeZoSession sessionHolder)
        {
            if (sessionHolder == null)
            {
                throw new ArgumentNullException("sessionHolder");
            }

            _SessionHolder = sessionHolder;
        }

        ~Holder()
        {
            // The finalizer passes false, so the field is not cleared on that path.
            Dispose(false);
        }

        #region ISessionHolder Members

        public IJalmeZoSession Session
        {
            get
            {
                CheckNotDisposed();
                return _SessionHolder;
            }
        }

        #endregion ISessionHolder Members

        internal JalmeZoSession InternalSession
        {
            get
            {
                CheckNotDisposed();
                return _SessionHolder;
            }
        }

        /// <summary>
        /// Virtual so that derived holders can add their own disposed conditions.
        /// </summary>
        internal virtual void CheckNotDisposed()
        {
            if (_SessionHolder == null)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Code to dispose the managed resources of the class goes in here.
                _SessionHolder = null;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Disconnect stops the remoting infrastructure from routing further remote calls to
            // this instance.
            RemotingServices.Disconnect(this);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}
