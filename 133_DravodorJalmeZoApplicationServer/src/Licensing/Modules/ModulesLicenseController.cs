/*
 * Periodically checks the licenses of running external modules and stops any module whose license
 * check fails. A one-shot timer first fires 600 seconds after construction. Each callback disables
 * the timer, walks the started modules and asks each one for IModuleLicensing to call
 * ValidateLicense. It then re-arms the timer for 130 minutes in a finally block, so passes never
 * overlap. Dispose disables the timer and clears it under _LockRoot, after which re-arming does
 * nothing.
 */
using System;
using System.Threading;


namespace Dravodor.JalmeZo.ApplicationServer.Licensing.Modules {
    using FD = Dravodor.JalmeZo.ApplicationServer;
    internal class ModulesLicenseController : Dravodor.TemplateLibrary.Disposable {
        private Timer _Timer;
        private const int _TIMER_INTERVAL_MINUTES = 130;
        private const int _TIMER_INTERVAL_INITIAL_SECONDS = 600;
        private TimeSpan _TimerMicroSpan;
        private object _LockRoot = new object();
        private FD.ISession _Session;

        public ModulesLicenseController(FD.ISession session) {
            if(session == null)
                throw new ArgumentNullException("session");
            _Session = session;
            _TimerMicroSpan = new TimeSpan(0, _TIMER_INTERVAL_MINUTES, 0);
            // A period of -1 ticks is the infinite timeout, so the timer fires once and each pass
            // re-arms it.
            _Timer = new Timer(_TimerCallback, null, TimeSpan.FromSeconds(_TIMER_INTERVAL_INITIAL_SECONDS), TimeSpan.FromTicks(-1));
        }

        private void _StartTimer() {
            lock(_LockRoot) {
                if(_Timer != null)
                    _Timer.Change(_TimerMicroSpan, TimeSpan.FromTicks(-1));
            }
        }

        private void _StopTimer() {
            lock(_LockRoot) {
                if(_Timer != null)
                    _Timer.Change(-1, -1);
            }
        }

        private void _TimerCallback(object state) {
            try {
                // The timer is disabled before any work, so a slow pass cannot let another
                // callback begin. The finally block re-arms it even on the early returns.
                _StopTimer();
                try {
                    if(_Session == null)
                        return;
                    var extMngr = _Session.ExternalModulesManager;
                    var modIDs = extMngr.ExternalModuleOIDs;
                    if(modIDs == null || modIDs.Length == 0)
                        return;
                    var infos = extMngr.GetExternalModules(modIDs);
                    // infos is read by the same index as modIDs.
                    for(int i = 0; i < modIDs.Length; i++) {
                        var info = infos[i];
                        if(info == null)
                            continue;
                        if(info.Status != FD.ExternalModules.ExternalModuleInformation.StatusEnum.Started)
                            continue;
                        // NotSupportedException and InvalidOperationException are ignored without
                        // tracing, and other exceptions are traced. In every case the loop goes on
                        // to the next module.
                        try {
                            _ProcessModule(extMngr, info.UniqueName, info.DisplayName, info.ObjectID);
                        }
                        catch(NotSupportedException) {
                        }
                        catch(InvalidOperationException) {
                        }
                        catch(Exception ex) {
                            FD.MainTraceSource.Instance.TraceError(String.Format("ModulesLicenseController _ProcessModule '{0}' exception: {1}", info.UniqueName, ex));
                        }
                    }
                }
                finally {
                    _StartTimer();
                }
            }
            catch(Exception ex) {
                FD.MainTraceSource.Instance.TraceError("ModulesLicenseController main exception: " + ex.ToString());
            }
        }

        /// <summary>
        /// Disposes the licensing interface right after the check. The module is stopped and traced
        /// only when ValidateLicense returns false, and displayName fills the message format.
        /// </summary>
        private void _ProcessModule(FD.ExternalModules.IManager extMngr, string uniqueName, string displayName, DS.OID moduleID) {
            bool res;
            using(var mod = (IModuleLicensing)extMngr.GetExternalModuleInterface(uniqueName, typeof(IModuleLicensing).FullName))
                res = mod.ValidateLicense();
            if(res == false) {
                extMngr.StopExternalModule(moduleID);
                FD.MainTraceSource.Instance.TraceError(Resource.ModuleStoppedLicenseViolation, displayName);
            }
        }

        #region Disposable

        protected override void Dispose(bool disposing) {
            if(disposing) {
                // Monitor locks are reentrant, so _StopTimer can take _LockRoot again here. Once
                // _Timer is null, a callback that is already running finds _StartTimer does
                // nothing.
                lock(_LockRoot) {
                    _StopTimer();
                    _Timer = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
