/*
 * A transaction that holds its TransactionLocker on a dedicated ThreadBoundMessageDispatcher
 * thread and registers itself with Controller as the interceptor under a generated id, so
 * intercepted remoting messages run on that thread. Initialize must be called once after
 * construction: it starts the dispatcher, blocks until the locker has been created there, rethrows
 * any failure and only then registers. Commit, Rollback and Dispose check that the current call
 * context's interceptor is this instance, then remove the interceptor and dispose the locker and
 * dispatcher. If the dispatcher stays idle past the 30 second timeout, it disposes the transaction
 * itself.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.Remoting.Interception;

namespace Dravodor.JalmeZo.ApplicationServer.TransactionsManagment
{
    using BaseType = Transaction;

    internal class RemoteTransaction : BaseType, ITransaction, IInterceptor
    {
        ThreadBoundMessageDispatcher _ThreadBoundMessageDispatcher;

        readonly string _Id;
        TimeSpan _Timeout;
        bool _Started;

        volatile Exception _StartException;

        public RemoteTransaction(IUserConnection userConnection)
        {
            _Timeout = TimeSpan.FromSeconds(30d);
            _Id = "TX-" + Guid.NewGuid();
            _UserConnection = userConnection;
            TraceSource.Instance.TraceVerbose("Remote TX {0} started.", _Id);
        }

        public void Initialize()
        {
            if (_ThreadBoundMessageDispatcher != null)
                throw new InvalidOperationException("Already initialized.");

            _ThreadBoundMessageDispatcher = new ThreadBoundMessageDispatcher(_Timeout);
            _ThreadBoundMessageDispatcher.StartEvent += new EventHandler(_ThreadBoundMessageDispatcher_StartEvent);
            _ThreadBoundMessageDispatcher.TimeoutEvent += new EventHandler(_ThreadBoundMessageDispatcher_TimeoutEvent);
            _ThreadBoundMessageDispatcher.Start();

            // The start handler sets _Started in its finally block, so this wait ends whether the
            // locker was created or not.
            lock (this)
                while (!_Started)
                    Monitor.Wait(this);

            if (_StartException != null)
                throw _StartException;

            Controller.AddInterceptor(_Id, this);
        }

        void _ThreadBoundMessageDispatcher_StartEvent(object sender, EventArgs e)
        {
            try
            {
                // StartEvent is raised on the dispatcher thread, so the locker is created on the
                // thread that runs the intercepted messages.
                _UserConnectionLocker = new TransactionLocker(_UserConnection);
            }
            catch (Exception exception)
            {
                _StartException = exception;
                // Rethrowing lets the dispatcher log the error and shut its loop down, while
                // Initialize rethrows the stored exception.
                throw;
            }
            finally
            {
                lock (this)
                {
                    _Started = true;
                    Monitor.Pulse(this);
                }
            }
        }

        bool _EnsureMyCallContextCheckEnabled = true;

        /// <summary>
        /// Runs on the dispatcher thread, where no transaction call context exists, so the context
        /// check is switched off before disposing.
        /// </summary>
        void _ThreadBoundMessageDispatcher_TimeoutEvent(object sender, EventArgs e)
        {
            _EnsureMyCallContextCheckEnabled = false;
            Dispose();
        }

        public override void Commit()
        {
            _EnsureMyCallContext();
            base.Commit();
            _ShutdownInterception(true);
        }

        /// <summary>
        /// The locker is released by _ShutdownInterception disposing it rather than through
        /// base.Rollback.
        /// </summary>
        public override void Rollback()
        {
            _EnsureMyCallContext();

            if (_UserConnectionLocker == null)
                throw new InvalidOperationException();

            _ShutdownInterception(true);
        }

        /// <summary>
        /// With disposing false, as from a finalizer, only the Controller registration is removed.
        /// </summary>
        void _ShutdownInterception(bool disposing)
        {
            if (_Id != null)
            {
                Controller.RemoveInterceptor(_Id);
                _EnsureMyCallContextCheckEnabled = false;

                if (disposing)
                {
                    Disposable.TryDisposeAndClear(ref _UserConnectionLocker);
                    Disposable.TryDisposeAndClear(ref _ThreadBoundMessageDispatcher);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            TraceSource.Instance.TraceVerbose("Remote TX {0} finished.", _Id);
            // A Dispose call from outside the transaction's context throws here unless Commit,
            // Rollback or the timeout has already disabled the check.
            if (disposing)
                _EnsureMyCallContext();

            _ShutdownInterception(disposing);
            base.Dispose(disposing);
        }

        static bool _InTransaction { get { return Controller.GetInterceptor() != null; } }

        void _EnsureMyCallContext()
        {
            if (!_EnsureMyCallContextCheckEnabled)
                return;

            var interceptor = Controller.GetInterceptor();
            if (interceptor == null || !ReferenceEquals(interceptor, this))
                throw new InvalidOperationException(Resource.TransactionNotBeginInContext);
        }

        #region Implementation of IInterceptor

        public IMessage SyncProcessMessage(IMessage message, IMessageSink nextSink)
        {
            return _ThreadBoundMessageDispatcher.SyncProcessMessage(message, nextSink);
        }

        public IMessageCtrl AsyncProcessMessage(IMessage message, IMessageSink replySink, IMessageSink nextSink)
        {
            return _ThreadBoundMessageDispatcher.AsyncProcessMessage(message, replySink, nextSink);
        }

        #endregion
    }
}
