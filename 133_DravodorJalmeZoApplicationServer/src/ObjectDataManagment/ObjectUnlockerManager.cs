using System;
using System.Threading;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    /// <summary>
    /// Manager that checks periodically that no objects are locked longer than the timeout.
    /// </summary>
    internal class ObjectUnlockerManager : IDisposable
    {
        /// <summary>
        /// the object instance that is used to create the internal administrative session
        /// </summary>
        private ISessionFactory _SessionFactory;

        /// <summary>
        /// Timer that calls <see cref="_TimerCallback"/> every minute
        /// to check whether there are locks on objects that have "expired".
        /// </summary>
        private Timer _Timer;

        /// <summary>
        /// Creates a new instance of this class, sets <see cref="_SessionFactory"/>
        /// and starts <see cref="_Timer"/>.
        /// </summary>
        /// <param name="sessionFactory">the object instance to set <see cref="_SessionFactory"/> to</param>
        public ObjectUnlockerManager(ISessionFactory sessionFactory)
        {
            _SessionFactory = sessionFactory;

            // The period is infinite, so this is a one-shot timer. The callback re-arms it, which
            // means a new run is only scheduled after the previous one has finished.
            _Timer = new Timer(_TimerCallback, null, TimeSpan.FromSeconds(60), TimeSpan.FromTicks(-1));
        }

        /// <summary>
        /// Stops the timer <see cref="_Timer"/>.
        /// </summary>
        private void _StopTimer()
        {
            lock (this)
            {
                if (_Timer != null)
                {
                    _Timer.Change(-1, -1);
                }
            }
        }

        /// <summary>
        /// Starts the timer <see cref="_Timer"/>.
        /// </summary>
        private void _StartTimer()
        {
            lock (this)
            {
                if (_Timer != null)
                {
                    _Timer.Change(TimeSpan.FromMinutes(1), TimeSpan.FromTicks(-1));
                }
            }
        }

        /// <summary>
        /// This method is called by the <see cref="_Timer"/>
        /// and calls <see cref="IObjectDataManager.UnlockObjectsByTimeout"/>
        /// within an internal administrative session created by <see cref="_SessionFactory"/>.
        /// </summary>
        /// <param name="state"></param>
        private void _TimerCallback(object state)
        {
            // Suspending the timer first keeps a slow unlock run from overlapping with the next
            // tick.
            _StopTimer();
            try
            {
                using (ISession session = _SessionFactory.CreateInternalAdministrativeSession())
                {
                    session.ObjectDataManager.UnlockObjectsByTimeout();
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged rather than rethrown, because an unhandled exception on a
                // timer thread would end the process.
                MainTraceSource.Instance.TraceWarning(e.ToString());
            }
            finally
            {
                // The timer is re-armed even after a failure, so checks continue every minute.
                // Once Dispose has cleared _Timer, the null check in _StartTimer stops
                // rescheduling.
                _StartTimer();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            lock (this)
            {
                // This runs under the same lock as _StartTimer and _StopTimer, so a callback
                // cannot re-arm the timer while it is being disposed.
                Disposable.TryDisposeAndClear(ref _Timer);
            }
        }

        #endregion
    }
}
