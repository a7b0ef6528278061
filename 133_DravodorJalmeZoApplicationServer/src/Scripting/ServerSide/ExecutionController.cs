/*
 * Runs server-side scripts by OID. Execute compiles each script once into a ServerScriptHolder
 * cached per OID, creates a ScriptInstance, fills in missing default context values, then loads,
 * runs and shuts the instance down against the domain in AppDomainHolder. Execute holds the reader
 * side of a ReaderWriterLock, and ClearCache holds the writer side around StopExecution, so that
 * call waits for running Execute calls; StopExecution called directly takes no such lock. A
 * per-thread map of running instances lets a nested Execute with the same context rerun the
 * current instance. QueueExecute passes the same work to a deferred invoker.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Scripting;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    class ExecutionController : IExecutionController, IDisposable
    {
        private ISessionFactory _SessionFactory;
        /// <summary>
        /// Holds one map per thread; Execute creates it lazily and sets it back to null when its
        /// last entry leaves, because an initializer on a ThreadStatic field would run only for the
        /// first thread.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<IScriptExecutionContext,ScriptInstance> _ExecutingScripts;
        private ISession _Session;

        /// <summary>
        /// Readers are Execute calls, which may overlap; the writer is ClearCache.
        /// </summary>
        private ReaderWriterLock _AppDomainHolderLock = new ReaderWriterLock();
        private AppDomainHolder _AppDomainHolder = new AppDomainHolder(typeof(ExecutionController).FullName);

        /// <summary>
        /// Caches holders by script OID; it also serves as the monitor guarding both this set and
        /// _Attachments.
        /// </summary>
        private OIDSet<ServerScriptHolder> _Scripts = new OIDSet<ServerScriptHolder>();
        /// <summary>
        /// Collects the attachment OIDs of every holder used since the last stop; AreScriptsOrFiles
        /// reads it.
        /// </summary>
        private OIDSet _Attachments = new OIDSet();

        // Postavljanje dela za izvršavanje jezgra skriptova u zaseban .NET thread.
        private Dravodor.JalmeZo.ThreadManagement.DefferedInvoker _DefferedInvoker = new Dravodor.JalmeZo.ThreadManagement.DefferedInvoker(typeof(ExecutionController).FullName);

        public ExecutionController(ISession session, ISessionFactory sessionFactory)
        {
            _Session = session;
            _SessionFactory = sessionFactory;
        }

        #region Properties

        internal AppDomainHolder AppDomainHolder { get { return _AppDomainHolder; } }
        internal ISession Session { get { return _Session; } }

        internal string DebugFolder
        {
            get
            {
                // Recomputed on every read as a folder next to the executing assembly;
                // StopExecution deletes it.
                return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ScriptsDebugFolder");
            }
        }
        #endregion

        #region Metode koje prazne cache
        internal void ClearCache()
        {
            // A timeout of -1 waits indefinitely until all readers have left.
            _AppDomainHolderLock.AcquireWriterLock(-1);
            TraceSource.Instance.TraceInformation(Resource.DropCache);
            try
            {
                StopExecution();
            }
            finally
            {
                _AppDomainHolderLock.ReleaseWriterLock();
            }
        }
        #endregion

        #region IExecutionController Members

        public void StopExecution()
        {
            lock (_Scripts)
            {
                _Scripts.Clear();
                _Attachments.Clear();
            }

            // Creating UnregisterRemotingChannels inside the script domain runs its constructor
            // there, so the channels are unregistered in that domain before it is terminated.
            this.AppDomainHolder.Domain.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName,
                                                                typeof(UnregisterRemotingChannels).FullName);
            _AppDomainHolder.TerminateDomain();
            try
            {
                // Failures while deleting the debug folder are ignored, so the stop still
                // completes and is traced.
                if (Directory.Exists(DebugFolder))
                    Directory.Delete(DebugFolder, true);
            }
            catch { }
            TraceSource.Instance.TraceInformation("Scripts execution aborted.");
        }

        public void Execute(OID scriptOID, IScriptExecutionContext context)
        {
            using (new ScriptingExecutionTimeTrace("ExecutionController.Execute"))
            {
                _AppDomainHolderLock.AcquireReaderLock(-1);
                try
                {
                    ServerScriptHolder ssh = null;
                    if (_ExecutingScripts == null)
                        _ExecutingScripts = new Dictionary<IScriptExecutionContext, ScriptInstance>();

                    ScriptInstance scriptInstance;
                    // An entry exists only while an outer Execute on this thread is inside its try
                    // with the same context. The existing instance is run again, with no
                    // LoadContext or Shutdown, and scriptOID is ignored.
                    if (_ExecutingScripts.TryGetValue(context, out scriptInstance))
                    {
                        scriptInstance.Run();
                        return;
                    }
                    // Lookup, insertion and CreateScriptInstance, which compiles, all happen under
                    // one lock, so concurrent requests for the same OID share one holder and
                    // compile once.
                    lock (_Scripts)
                    {
                        if (!_Scripts.TryGetValue(scriptOID, out ssh))
                        {
                            ssh = new ServerScriptHolder(this.AppDomainHolder.Domain, _Session, new OID[] { scriptOID }, this.DebugFolder);
                            _Scripts[scriptOID] = ssh;
                        }
                        scriptInstance = ssh.CreateScriptInstance();
                        _Attachments.Add(ssh.AttachmentsOIDs);
                    }

                    // Defaults are written only where the caller left a key empty, so
                    // caller-supplied values win.
                    var scriptContext = new ScriptContextWrapper(context);
                    if (scriptContext.GetContextValue(ContextObjectsKeys.ScriptOID) == null && ssh.ScriptOIDs.Length > 0)
                        scriptContext.SetContextValue(ContextObjectsKeys.ScriptOID, ssh.ScriptOIDs[0]);

                    if (scriptContext.GetContextValue(ContextObjectsKeys.ISessionFactory) == null)
                        scriptContext.SetContextValue(ContextObjectsKeys.ISessionFactory, this._SessionFactory);

                    if (scriptContext.GetContextValue(ContextObjectsKeys.TraceSource) == null)
                        scriptContext.SetContextValue(ContextObjectsKeys.TraceSource, TraceSourceWrapper.Instance);

                    // The instance is registered before LoadContext so that a nested call during
                    // loading or running finds it. The using block disposes it after Shutdown.
                    using (scriptInstance)
                    {
                        _ExecutingScripts[context] = scriptInstance;
                        try
                        {
                            scriptInstance.LoadContext(scriptContext, this.AppDomainHolder);
                            scriptInstance.Run();
                            // Shutdown is skipped if LoadContext or Run throws, but the finally
                            // block still removes the map entry.
                            scriptInstance.Shutdown();
                        }
                        finally
                        {
                            _ExecutingScripts.Remove(context);
                            if (_ExecutingScripts.Count == 0)
                                _ExecutingScripts = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is traced and then rethrown, and the reader lock is released in
                    // the finally block.
                    TraceSource.Instance.TraceError(Resource.ExecutionError, ex);
                    throw;
                }
                finally
                {
                    _AppDomainHolderLock.ReleaseReaderLock();
                }
            }
        }
        public void QueueExecute(OID scriptOID, IScriptExecutionContext context)
        {
            using (new ScriptingExecutionTimeTrace("ExecutionController.QueueExecute"))
            {
                // The field is read into a local once, so the null check and the AddWork call use
                // the same reference. While the field is null the call does nothing.
                var di = this.DefferedInvoker;
                if (di != null)
                    di.AddWork(() => { try { this.Execute(scriptOID, context); } catch { } });
            }
        }

        private Dravodor.JalmeZo.ThreadManagement.DefferedInvoker DefferedInvoker { get { return _DefferedInvoker; } }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the deferred invoker is disposed; cached holders and the script domain are left as
        /// they are.
        /// </summary>
        public void Dispose()
        {
            TemplateLibrary.Disposable.TryDisposeAndClear(ref _DefferedInvoker);
        }
        #endregion

        /// <summary>
        /// Returns true as soon as any OID is a cached script or a recorded attachment; an empty
        /// array yields false.
        /// </summary>
        internal bool AreScriptsOrFiles(OID[] objectOIDs)
        {
            lock (_Scripts)
            {
                for (var i = 0; i < objectOIDs.Length; ++i)
                {
                    OID oid = objectOIDs[i];
                    if (_Scripts.ContainsKey(oid) || _Attachments.ContainsKey(oid))
                        return true;
                }
                return false;
            }
        }
    }
}
