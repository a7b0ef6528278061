using System;
using System.Runtime.Remoting;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
  /// <summary>
  /// This is the base class of all data holder classes. It provides the facility for each instance to access the
  /// current session holder, which gives the instance an interface connection to the database server.
  /// </summary>
  internal class Holder : MarshalByRefObject, IDisposable, ISessionHolder
  {
    #region Construction and destruction

    /// <summary>
    /// When this instance is finalized, call the disposing dispose routine and do no more.
    /// </summary>
    ~Holder()
    {
      // Passing false keeps the GC thread from touching managed members that may already be
      // collected.
      Dispose(false);
    }

    private JalmeZoSession _SessionHolder;
    /// <summary>
    /// <para>The session holder from which we can request causes and reasons.</para>
    /// </summary>
    protected JalmeZoSession SessionHolder
    {
      get
      {
        // This getter skips CheckNotDisposed, so after Dispose() it returns null instead of
        // throwing. Derived classes must check for that themselves.
        return _SessionHolder;
      }
    }

    internal Holder(JalmeZoSession sessionHolder)
    {
      // Check the parameters.
      if (sessionHolder == null)
      {
        // Rejecting null here keeps null reserved to mean that the object has been disposed.
        throw new ArgumentNullException("sessionHolder");
      }

      // Connect to the state holder.
      _SessionHolder = sessionHolder;
    }

    #endregion

    #region Public members of ISessionHolder

    /// <summary>
    /// <para>Gets the session holder that has conjured up this data holder.</para>
    /// </summary>
    public IJalmeZoSession Session
    {
      get
      {
        // After Dispose() this throws ObjectDisposedException naming the runtime type, such as a
        // derived class, not Holder.
        CheckNotDisposed();

        // Done.
        return _SessionHolder;
      }
    }

    #endregion

    #region More session holder members

    /// <summary>
    /// Gets the internal JalmeZoSession instance of this instance for internal use.
    /// </summary>
    internal JalmeZoSession InternalSession
    {
      get
      {
        CheckNotDisposed();

        // Done.
        return _SessionHolder;
      }
    }

    #endregion // More session holder members

    #region Helper functions

    /// <summary>
    /// <para>Throws a System.ObjectDisposedException if this instance has already been disposed.</para>
    /// <para>Call this in the top of every public member.</para>
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">
    /// If this instance has already been disposed.
    /// </exception>
    internal void CheckNotDisposed()
    {
      // A null session is the only disposed marker, so this check passes until Dispose() runs, and
      // then it always throws.
      if (_SessionHolder == null)
      {
        // The session has been evicted.
        throw new ObjectDisposedException(this.GetType().Name);
      }
    }

    #endregion

    #region Dispose implementation

    /// <summary>
    /// This routine is called in the GC execution thread in the following cases:
    /// 1- Clients have disconnected all the way and the server side GC collects this instance.
    /// 2- Clients have disconnected from the lease sponsor but not from connection to the object
    ///    itself and the server GC collects this instance.
    /// 3- Clients do what should be done: call Dispose().
    ///
    /// Therefore, do not call any non-static method or use any non-static member except the parameter
    /// disposing (except we can make sure that the client had disconnected from the object itself).
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // Only an explicit Dispose() clears the session. The finalizer passes false and leaves every
      // field untouched, so Session keeps working if an object is only finalized.
      if (disposing)
      {
        // Release the state holder.
        _SessionHolder = null;
      }
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Clients call this when they are done with this instance.
    /// Has the same effect as the finalizer.
    /// </summary>
    public void Dispose()
    {
      // Do the disposing in the same way as Finalize would do.
      Dispose(true);

      // Tell remoting that the lifetime of this instance has ended, if this instance is actually a
      // remoting object.
      RemotingServices.Disconnect(this);

      // Prevent Finalize from ever being called for this instance.
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
