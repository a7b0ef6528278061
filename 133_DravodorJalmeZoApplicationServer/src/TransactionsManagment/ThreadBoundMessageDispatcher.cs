/*
 * Runs synchronous remoting messages on one background worker thread by handing each request and
 * reply across through the shared _Message and _MessageSink fields. The handshake is a state
 * machine guarded by this object's monitor: the worker signals WaitForRequest, one caller claims
 * it with RequestPrepare, stores the message and signals RequestReady, the worker processes it and
 * signals ResponseReady, and the caller takes the reply and signals ResponseDelivered before the
 * worker loops. Start launches the worker, which first raises StartEvent; after an idle timeout or
 * Dispose the state becomes Shutdown and callers process messages on their own threads.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.TransactionsManagment
{
    class ThreadBoundMessageDispatcher : IDisposable
    {
        ThreadBoundMessageDispatcher.State _State = State.Initial;

        volatile IMessage _Message;
        volatile IMessageSink _MessageSink;

        MonitoredThread _Thread;
        TimeSpan _Timeout;
        volatile bool _Exit;

        public ThreadBoundMessageDispatcher(TimeSpan timeout)
        {
            _Timeout = timeout;

            _Thread = new MonitoredThread(_ThreadStart, "TransactionsManagment.ThreadBoundMessageDispatcher");
            _Thread.IsBackground = true;
        }

        public void Start()
        {
            _Thread.Start();
        }

        void _WaitForState(State state)
        {
            lock (this)
                while (_State != state)
                    Monitor.Wait(this);
        }

        bool _WaitForState(State state, TimeSpan timeout)
        {
            lock (this)
                while (_State != state)
                    if (!Monitor.Wait(this, timeout))
                        return false;

            return true;
        }

        /// <summary>
        /// Returns null if any single wait runs out; the timeout restarts after each pulse that
        /// brings an unwanted state.
        /// </summary>
        State? _WaitForAnyState(TimeSpan timeout, params State[] states)
        {
            lock (this)
            {
                while (Array.IndexOf(states, _State) == -1)
                    if (!Monitor.Wait(this, timeout))
                        return null;

                return _State;
            }
        }

        State _WaitForAnyState(params State[] states)
        {
            lock (this)
            {
                while (Array.IndexOf(states, _State) == -1)
                    Monitor.Wait(this);

                return _State;
            }
        }

        /// <summary>
        /// PulseAll is needed because callers and the worker all wait on this one monitor for
        /// different states.
        /// </summary>
        void _SignalState(State state)
        {
            lock (this)
            {
                _State = state;
                Monitor.PulseAll(this);
            }
        }

        public IMessage SyncProcessMessage(IMessage message, IMessageSink messageSink)
        {
            // A call made on the worker thread itself runs directly, since waiting for the worker
            // here would deadlock.
            if (Thread.CurrentThread == _Thread.Thread)
                return messageSink.SyncProcessMessage(message);


            State state;

            // Checking and claiming WaitForRequest under one lock lets only one caller take the
            // slot; other callers keep waiting until the worker is idle again.
            lock (this)
            {
                state = _WaitForAnyState(State.WaitForRequest, State.Shutdown);
                if (state == State.WaitForRequest)
                    _SignalState(State.RequestPrepare);
            }

            if (state == State.Shutdown)
                return messageSink.SyncProcessMessage(message);


            _Message = message;
            _MessageSink = messageSink;
            _SignalState(State.RequestReady);
            _WaitForState(State.ResponseReady);

            // The worker has replaced the request in _Message with its reply.
            message = _Message;
            _Message = null;
            _SignalState(State.ResponseDelivered);

            return message;
        }

        public IMessageCtrl AsyncProcessMessage(IMessage message, IMessageSink replySink, IMessageSink nextSink)
        {
            throw new NotImplementedException("Async message processing is not implemented. Please contact support service for feature request.");
        }


        // Делегат для Dispatcher.Thread.

        void _ThreadStart()
        {
            // If the start handler throws, the error is logged and _Exit makes the loop signal
            // Shutdown at once.
            try
            {
                OnStartEvent(EventArgs.Empty);
            }
            catch (Exception exception)
            {
                MainTraceSource.Instance.TraceError(exception);
                _Exit = true;
            }

            for (; ; )
            {
                if (_Exit)
                {
                    _SignalState(State.Shutdown);
                    break;
                }

                _SignalState(State.WaitForRequest);
                var nextState = _WaitForAnyState(_Timeout, State.RequestReady, State.Shutdown);

                // On timeout a caller may have claimed RequestPrepare just before; under the lock
                // the worker shuts down only if it is still idle, otherwise it waits without limit
                // for that request. When it does shut down, nextState stays null and TimeoutEvent
                // is raised.
                if (nextState == null)
                {
                    lock (this)
                    {
                        if (_State == State.WaitForRequest)
                            _SignalState(State.Shutdown);
                        else
                            nextState = _WaitForAnyState(State.RequestReady, State.Shutdown);
                    }
                }

                if (nextState == null)
                {
                    try
                    {
                        OnTimeoutEvent(EventArgs.Empty);
                    }
                    catch (Exception exception)
                    {
                        MainTraceSource.Instance.TraceError(exception);
                    }
                    break;
                }

                if (nextState.Value == State.Shutdown)
                    break;


                Controller.ApplyLocalizationToCurrentThread();

                _Message = _MessageSink.SyncProcessMessage(_Message);
                _MessageSink = null;

                _SignalState(State.ResponseReady);
                // No new request is accepted until the caller has taken this reply out of
                // _Message.
                _WaitForState(State.ResponseDelivered);
            }
        }

        /// <summary>
        /// From another thread, Dispose waits until the worker is idle or shut down, switches an
        /// idle worker to Shutdown and joins it; on the worker thread itself, as in the timeout
        /// handler, no join is tried, since a thread joining itself would block forever.
        /// </summary>
        public void Dispose()
        {
            if (_Thread != null)
            {
                _Exit = true;
                if (Thread.CurrentThread != _Thread.Thread)
                {
                    lock (this)
                        if (_WaitForAnyState(State.WaitForRequest, State.Shutdown) == State.WaitForRequest)
                            _SignalState(State.Shutdown);

                    _Thread.Join();
                }
                _Thread = null;
            }
        }

        #region Implementation of opt-in pattern for event: TimeoutEvent

        event EventHandler _TimeoutEventHandler;

        public event EventHandler TimeoutEvent
        {
            add { _TimeoutEventHandler += value; }
            remove { _TimeoutEventHandler -= value; }
        }

        protected void OnTimeoutEvent(EventArgs e)
        {
            if (_TimeoutEventHandler != null)
                _TimeoutEventHandler(this, e);
        }

        #endregion

        #region Implementation of opt-in pattern for event: StartEvent

        event EventHandler _StartEventHandler;

        public event EventHandler StartEvent
        {
            add { _StartEventHandler += value; }
            remove { _StartEventHandler -= value; }
        }

        protected void OnStartEvent(EventArgs e)
        {
            if (_StartEventHandler != null)
                _StartEventHandler(this, e);
        }

        #endregion

        /// <summary>
        /// Normal cycle: WaitForRequest, RequestPrepare, RequestReady, ResponseReady,
        /// ResponseDelivered, then WaitForRequest again; Shutdown ends it.
        /// </summary>
        enum State
        {
            Initial,
            WaitForRequest,
            RequestPrepare,
            RequestReady,
            ResponseReady,
            ResponseDelivered,
            Shutdown,
        }
    }
}
