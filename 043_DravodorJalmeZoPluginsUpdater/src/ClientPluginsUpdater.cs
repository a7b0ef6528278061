/*
 * Runs a plugin update for one client in the background using the begin/end asynchronous pattern.
 * BeginUpdate builds a fresh ClientPluginsUpdaterHelper, refuses to start while an update lock
 * file survives or a session is already set, and queues a worker that asks the server for the
 * update state and, when one is needed, runs UpdatePerform. The worker stores its outcome in an
 * UpdateAsyncResult and signals it. EndUpdate waits on that signal, rethrows any stored exception,
 * and always releases the lock file and session so the next BeginUpdate can run. Cancellation is a
 * shared flag that PluginFileManager polls between steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ThreadManagement;

namespace Dravodor.JalmeZo.PluginsUpdater
{
    public class ClientPluginsUpdater : IClientPluginsUpdater
    {
        /// <summary>
        /// Non-null from BeginUpdate until EndUpdate's finally block; while it is set, a second
        /// BeginUpdate throws InvalidOperationException.
        /// </summary>
        private ISession _Session;
        private ClientInformation _ClientInformation;
        /// <summary>
        /// Replaced on every BeginUpdate call. PluginFileManager reads its paths through the public
        /// property, so it must exist before UpdatePerform runs.
        /// </summary>
        private ClientPluginsUpdaterHelper _ClientPluginsUpdaterHelper;
        /// <summary>
        /// Written by EndUpdate on timeout and read on the worker thread through PluginFileManager.
        /// </summary>
        private volatile bool _IsUpdateCanceled;

        /// <summary>
        /// True from BeginUpdate until EndUpdate's finally block, whatever the outcome.
        /// </summary>
        public bool IsUpdating { get; private set; }

        public ClientPluginsUpdater(ClientInformation clientInformation)
        {
            // Two hours: 2 * 60 * 60 * 1000 = 7,200,000 ms, the wait EndUpdate allows before it
            // requests cancellation.
            TimeoutMilliseconds = 2 * 60 * 60 * 1000;
            _ClientInformation = clientInformation;
            IsUpdating = false;
        }

        public ClientInformation ClientInformation { get { return _ClientInformation; } }

        public ClientPluginsUpdaterHelper ClientPluginsUpdaterHelper { get { return _ClientPluginsUpdaterHelper; } }

        /// <summary>
        /// Only usable after BeginUpdate has created the helper; before that the helper field is
        /// null.
        /// </summary>
        public string PluginsPath
        {
            get
            {
                return _ClientPluginsUpdaterHelper.PluginsPath;
            }
        }

        public IAsyncResult BeginUpdate(ISession session, DS.IProgressCallbackEx progressCallback, AsyncCallback callback, object state)
        {
            _ClientPluginsUpdaterHelper = new ClientPluginsUpdaterHelper(session, ClientInformation);
            
            // Throws before _Session or IsUpdating are changed, so a locked update leaves this
            // instance free for a later attempt.
            if (_ClientPluginsUpdaterHelper._UpdateIsLocked)
            {
                throw new ApplicationException(Resource.UpdateIsLocked);
            }

            // A cancellation left over from an earlier timed-out run is cleared, so the new run is
            // not stopped at its first check.
            if (IsUpdateCanceled)
            {
                IsUpdateCanceled = false;
            }

            if (_Session != null)
            {
                throw new InvalidOperationException();
            }

            IsUpdating = true;
            _Session = session;
            UpdateAsyncResult result = new UpdateAsyncResult
            {
                AsyncState = state,
                Callback = callback,
                ProgressCallback = progressCallback
            };

            // Enabled is forced on only while queuing and is restored in the finally block, even
            // if queuing throws.
            bool oldEnabled = MonitoredThreadPoolLocalized.Enabled;
            try
            {
                MonitoredThreadPoolLocalized.Enabled = true;
                MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate
                {
                    try
                    {
                        // Reading UpdateState calls the server on this worker thread, so
                        // BeginUpdate itself does not wait on that check.
                        switch (_ClientPluginsUpdaterHelper.UpdateState)
                        {
                            case UpdateState.UpdateNotNeed:
                                {
                                    result.Result = true;
                                    break;
                                }
                            case UpdateState.NeedUpdate:
                                {
                                    // False here means the update was cancelled and rolled back;
                                    // errors arrive as exceptions instead.
                                    result.Result = UpdatePerform(result.ProgressCallback);
                                    break;
                                }
                            // Unusable states become exceptions, which the catch below stores for
                            // EndUpdate to rethrow.
                            case UpdateState.ClientVersionNotSupported:
                                {
                                    throw new NotSupportedException(Resource.ClientVersionNotSupported);
                                }
                            case UpdateState.UpdateNotReady:
                                {
                                    throw new ApplicationException(Resource.UpdateIsNotReady);
                                }
                            case UpdateState.UpdateNotPresent:
                                {
                                    throw new ApplicationException(Resource.UpdateIsNotPresent);
                                }
                            default:
                                {
                                    throw new InvalidOperationException(Resource.InvalidUpdateState);
                                }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Exceptions are captured instead of escaping the pool thread; EndUpdate
                        // rethrows them on the caller's thread.
                        result.Exception = ex;
                        Console.WriteLine(ex.ToString());
                    }
                    finally
                    {
                        try
                        {
                            // Completion is signalled before the callback runs, so a callback that
                            // calls EndUpdate finds the handle already set and does not wait out
                            // the timeout.
                            result.IsCompleted = true;
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Failures thrown by the callback are swallowed, so they cannot escape
                            // the pool thread.
                            if (result.Callback != null)
                            {
                                result.Callback(result);
                            }
                        }
                        catch
                        {
                        }
                    }
                }, "ClientPluginUpdaterThread");
            }
            finally
            {
                MonitoredThreadPoolLocalized.Enabled = oldEnabled;
            }

            return result;
        }

        public int TimeoutMilliseconds { get; set; }

        /// <summary>
        /// Set by EndUpdate on timeout; polled by PluginFileManager during the copy, after
        /// unpacking and after the rename.
        /// </summary>
        public bool IsUpdateCanceled
        {
            get
            {
                lock (this)
                {
                    return _IsUpdateCanceled;
                }
            }

            set
            {
                lock (this)
                {
                    _IsUpdateCanceled = value;
                }
            }
        }

        /// <summary>
        /// Must be given the object returned by BeginUpdate, or it throws ArgumentException; the
        /// finally block still releases the lock file and the session in that case.
        /// </summary>
        public bool EndUpdate(IAsyncResult ar)
        {
            try
            {
                UpdateAsyncResult asyncResult = ar as UpdateAsyncResult;
                if (asyncResult == null)
                {
                    throw new ArgumentException("AsyncResult");
                }

                // On timeout the flag is raised, and the second, unbounded wait lets the worker
                // reach a cancellation check and roll back before TimeoutException is thrown. This
                // keeps the files from being left halfway through a change.
                if (false == asyncResult.AsyncWaitHandle.WaitOne(TimeoutMilliseconds))
                {
                    IsUpdateCanceled = true;
                    asyncResult.AsyncWaitHandle.WaitOne();
                    throw new TimeoutException();
                }

                if (asyncResult.Exception != null)
                {
                    throw asyncResult.Exception;
                }

                return asyncResult.Result;
            }
            catch (Exception ex)
            {
                if (ex is TimeoutException)
                {
                    IsUpdateCanceled = true;
                }

                throw;
            }
            finally
            {
                // Runs on success, failure and timeout alike, resetting the state that BeginUpdate
                // checks.
                _ClientPluginsUpdaterHelper._RemoveUpdateLockFile();
                _Session = null;
                IsUpdating = false;
            }
        }

        /// <summary>
        /// Creates the lock file, downloads the update stream and drives PluginFileManager through
        /// copy, unpack, backup and install. Each undo action is added before the step it reverses,
        /// so a step that fails partway is still undone. Returns true on success and false after a
        /// cancellation is rolled back. Any other error is rethrown after the rollback.
        /// </summary>
        private bool UpdatePerform(DS.IProgressCallbackEx progressCallback)
        {
            ClientPluginsUpdaterHelper._CreateUpdateLockFile();
            using (Stream stream = StreamAccessOptimizer.WrapStream(_Session.ApplicationUpdater.GetUpdates(_ClientInformation)))
            {
                List<Action> undoActions = new List<Action>();
                PluginFileManager pluginManager = new PluginFileManager(stream, this, progressCallback);
                try
                {
                    undoActions.Add(delegate()
                        {
                            pluginManager.RemoveTemporaryFiles();
                        }
                    );

                    pluginManager.CreateZipFileFromStream();

                    undoActions.Add(delegate()
                        {
                            pluginManager.KillArchiveProcess();
                        }
                    );

                    pluginManager.UnpackPlugins();

                    undoActions.Add(delegate()
                        {
                            pluginManager.RestoreOldPlugins();
                        }
                    );

                    pluginManager.MoveOldPlugins();
                    pluginManager.InstallPlugins();
                    return true;
                }
                catch (UpdateCanceledException)
                {
                    _UndoActions(undoActions);
                    return false;
                }
                catch (Exception)
                {
                    _UndoActions(undoActions);
                    throw;
                }
                finally
                {
                    // Also deletes the renamed backup of the old plugins. After a successful
                    // install that backup is no longer needed, and after a rollback it has already
                    // been moved back.
                    pluginManager.RemoveTemporaryFiles();
                }
            }
        }

        /// <summary>
        /// Each undo action runs even if an earlier one throws; failures are only written to the
        /// console. Reverse changes the list in place.
        /// </summary>
        private void _UndoActions(List<Action> undoActions)
        {
            // Undone last step first, so the old plugins are back before the temporary files go.
            undoActions.Reverse();
            foreach (Action undoAction in undoActions)
            {
                try
                {
                    undoAction();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }
    }
}
