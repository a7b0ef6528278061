/*
 * Holds every IServerSideScript object created from a compiled holder's assembly and drives them
 * through one lifecycle. LoadContext creates a ScriptSideContext inside the script domain,
 * installs the caller's context in it and passes it to each script. Run runs each script in list
 * order. Shutdown shuts each script down, then disposes the ScriptSideContext.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.Remoting;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Scripting;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    class ScriptInstance : IServerSideScript, IDisposable
    {
        private ServerScriptHolder _SSH;
        private List<IServerSideScript> _Scripts = new List<IServerSideScript>();
        private ScriptSideContext _InternalContext;

        internal ScriptInstance(ServerScriptHolder ssh)
        {
            _SSH = ssh;
            var scripts = _SSH.AssemblyCompiler.CreateInstancesOfInterface(typeof(IServerSideScript));
            for (var i = 0; i < scripts.Length; i++)
            {
                _Scripts.Add((IServerSideScript)scripts[i]);
            }
        }

        #region IServerSideScript Members

        /// <summary>
        /// This interface overload does nothing; the context is loaded only through the overload
        /// that also takes the AppDomainHolder.
        /// </summary>
        public void LoadContext(IScriptExecutionContext context)
        {
        }

        public void LoadContext(IScriptExecutionContext context, AppDomainHolder appDomainHolder)
        {
            using (new ScriptingExecutionTimeTrace("ServerScriptHolder.ScriptInstance.LoadContext"))
            {
                string jalmeZoAssemblyName = Assembly.GetExecutingAssembly().FullName;
                // CreateInstanceAndUnwrap builds the object in the script domain and returns a
                // proxy, so calls on _InternalContext cross the domain boundary.
                _InternalContext = (ScriptSideContext)appDomainHolder.Domain.CreateInstanceAndUnwrap(jalmeZoAssemblyName, typeof(ScriptSideContext).FullName);
                _InternalContext.InstallServerSideContext(context);

                for (var i = 0; i < _Scripts.Count; i++)
                {
                    _Scripts[i].LoadContext(_InternalContext);
                }
            }
        }

        public void Run()
        {
            using (new ScriptingExecutionTimeTrace("ServerScriptHolder.ScriptInstance.Run"))
            {
                for (var i = 0; i < _Scripts.Count; i++)
                {
                    _Scripts[i].Run();
                }
            }
        }

        public void Shutdown()
        {
            for (var i = 0; i < _Scripts.Count; i++)
            {
                _Scripts[i].Shutdown();
            }

            // A RemotingException raised while disposing the context is ignored so Shutdown
            // completes; other exceptions propagate.
            try
            {
                _InternalContext.Dispose();
            }
            catch (RemotingException) { }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only drops references and does not call Shutdown, so the owner must call Shutdown first,
        /// as Execute does.
        /// </summary>
        public void Dispose()
        {
            _SSH = null;
            _Scripts = null;
        }
        #endregion
    }
}
