/*
 * Controls the XSP web server of one instance: it starts the server through cmd.exe, stops it, and
 * reports its state, port, HTTPS settings and certificate data. Start always calls Stop first and
 * runs the web-site configurators. It then builds a command line from WebConfiguration and
 * PathLocator. ChangePort and ApplySettings save the settings and rewrite the ".webapp" files
 * through WebSitesManagement, but do not restart a running server. _CMDProcess and _ServerState
 * are the shared state between Start, Stop and ServerState. Certificate storage and checks are
 * delegated to CertificateManager.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using Microsoft.Win32;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ExternalModules.WebXsp.IO;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
    class XspManagement : MarshalByRefObject, IXspManagement
    {
        /// <summary>
        /// The cmd.exe wrapper that runs XSP with its output redirected. It is null until Start
        /// launches it and again after Stop.
        /// </summary>
        private Process _CMDProcess;
        private readonly PathLocator _PathLocator;
        private readonly WebConfiguration _WebConfiguration;
        private readonly Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites.WebSitesManagement _WebSitesManagement;
        private readonly WebSitesConfiguration _WebSitesConfiguration;
        private readonly CertificateManager _CertificateManager;
        /// <summary>
        /// Created on first read of PasswordChanger and reused afterwards.
        /// </summary>
        private PasswordHelper _PasswordHelper;

        private XspServerState _ServerState;

        public XspManagement(PathLocator pathLocator, WebConfiguration webConfiguration, WebSitesManagement webSitesManagement, WebSitesConfiguration webSitesConfiguration)
        {
            _PathLocator = pathLocator;
            _WebConfiguration = webConfiguration;
            _WebSitesManagement = webSitesManagement;
            _WebSitesConfiguration = webSitesConfiguration;
            _CertificateManager = new CertificateManager(_PathLocator, _WebConfiguration);
        }

        public XspConfiguration ServerConfiguration
        {
            get
            {
                // HostName is resolved through DNS on every read, so reading this property can
                // block or throw when name resolution fails.
                var info = new XspConfiguration
                {
                    Port = _WebConfiguration.Port,
                    UseHTTPS = _WebConfiguration.UseHTTPS,
                    HostName = Dns.GetHostEntry(Dns.GetHostName()).HostName,
                    HTTPSCertificateState = _CertificateManager.CertificateState
                };
                return info;
            }
        }

        public bool CanUsePort(int port)
        {
            // A new XspPortsManagement is built on each call, so the used ports are read from disk
            // every time.
            var portsManagement = new XspPortsManagement(_PathLocator);
            return portsManagement.CanUsePort(port);
        }

        public void ChangePort(int port)
        {
            // The check runs before anything is saved, so a rejected port leaves the configuration
            // and the ".webapp" files unchanged.
            if (!CanUsePort(port))
            {
                throw new Exception(string.Format(Resources.PortAlreadyUse, port));
            }

            // The configuration is saved before the ".webapp" files are rewritten. If Save throws,
            // the files keep the old port.
            _WebConfiguration.Port = port;
            _WebConfiguration.Save(_PathLocator.WebConfigPath);
            _WebSitesManagement.ChangePortInWebAppsFiles(port);
        }


        public void ApplySettings(int port, bool useHTTPS)
        {
            // UseHTTPS is set in memory before the port check. If ChangePort throws, the new flag
            // stays in memory unsaved until the next successful Save.
            _WebConfiguration.UseHTTPS = useHTTPS;
            ChangePort(port);
        }

        public void UploadCertificate(byte[] newCertificate)
        {
            _CertificateManager.XspCertificateFile = newCertificate;
        }

        public void DeleteCertificate()
        {
            _CertificateManager.DeleteCertificate();
        }

        public void Start()
        {
            // Stopping first keeps an earlier XSP process from still holding the port when a new
            // one is launched.
            Stop();
            ServerState = XspServerState.Starting;
            _WebSitesConfiguration.Configure();

            // When License.xml exists in the instance directory, XSP runs with that directory as
            // its working directory. Otherwise it uses the current process directory.
            string currentDir = Directory.GetCurrentDirectory();
            if (File.Exists(Path.Combine(_PathLocator.CurrentInstanceDirectoryPath, "License.xml")))
            {
                currentDir = Path.GetFullPath(_PathLocator.CurrentInstanceDirectoryPath);
            }

            StringBuilder cmdString = new StringBuilder();
            // The argument opens with an extra quote that the final '"' appended below closes.
            // cmd.exe strips that outer pair and keeps the inner quoted paths intact, e.g. /C
            // ""C:\x\xsp.exe" --port 5050 ... 1>>"t.log" 2>>"e.log"".
            cmdString.AppendFormat("/C \"\"{0}\"", Path.GetFullPath(_PathLocator.XSPBinaryPath));
            cmdString.AppendFormat(" --port {0}", _WebConfiguration.Port);
            // HTTPS is added only when the certificate state is OK. Any other state aborts the
            // start with an exception instead of running plain HTTP.
            if (_WebConfiguration.UseHTTPS)
            {
                var state = _CertificateManager.CertificateState;
                if (state == HTTPSCertificateState.OK)
                {
                    cmdString.AppendFormat(" --https");
                    cmdString.AppendFormat(" --p12file \"{0}\"", Path.GetFullPath(_PathLocator.CertFilePath));
                    var pkpwd = _WebConfiguration.HTTPSCertPassword;
                    if (!string.IsNullOrEmpty(pkpwd))
                    {
                        // Each double quote in the password is doubled so it stays inside the
                        // quoted argument.
                        cmdString.AppendFormat(" --pkpwd \"{0}\"", pkpwd.Replace("\"", "\"\""));
                    }
                }
                else
                {
                    var message = (state == HTTPSCertificateState.NotExist) ? Resources.CertificateFileNotExist : Resources.CertificateLoadError;
                    TraceSources.Main.Instance.TraceError(message);
                    // The state is reset so it does not stay at Starting after the throw.
                    ServerState = XspServerState.Stopped;
                    throw new ApplicationException(message);
                }
            }
            cmdString.AppendFormat(" --appconfigdir \"{0}\"", Path.GetFullPath(_PathLocator.WebAppsDirectoryPath));
            // Standard output and error are appended with ">>", not overwritten, to the trace and
            // error log files.
            cmdString.AppendFormat(" 1>>\"{0}\" 2>>\"{1}\"\"",
                Path.GetFullPath(_PathLocator.TraceLogsFilePath),
                Path.GetFullPath(_PathLocator.ErrorLogsFilePath));
                        
            try
            {
                // Any error creating the logs directory is ignored here.
                Directory.CreateDirectory(Path.GetFullPath(_PathLocator.LogsDirectoryPath));
            }
            catch { }

            _CMDProcess = new Process();
            _CMDProcess.StartInfo.FileName = "cmd.exe";
            _CMDProcess.StartInfo.Arguments = cmdString.ToString();
            _CMDProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            _CMDProcess.StartInfo.WorkingDirectory = currentDir;
            _CMDProcess.Start();

            TraceSources.Main.Instance.TraceInformation(Resources.XSPStart);

            // Started is recorded right after launch without checking that XSP opened the port.
            // ServerState still reports Stopped once the cmd process is gone.
            ServerState = XspServerState.Started;
        }
        
        /// <summary>
        /// Reads ParentProcessId of the given process id through the WMI Win32_Process class. Get
        /// throws when no process has that id.
        /// </summary>
        private int GetParentProcess(int Id)
        {
            int parentPid = 0;
            using (ManagementObject mgmtProcess = new ManagementObject("win32_process.handle='" + Id.ToString() + "'"))
            {
                mgmtProcess.Get();
                parentPid = Convert.ToInt32(mgmtProcess["ParentProcessId"]);
            }
            return parentPid;
        }
        
        public void Stop()
        {
            // The server is stopped in two steps: first by port, then through the tracked cmd.exe
            // wrapper. Either step marks it as stopped.
            ServerState = XspServerState.Stopping;
            bool wasStopped = false;

            try
            {
                // The process list is read once. An id from the port map that no longer exists
                // simply matches nothing.
                var processes = Process.GetProcesses();
                // Takes processes named "mono.webserver.xsp" that hold the configured port,
                // including ones not started by this object.
                foreach (var processPort in ProcessFinder.ProcessPorts.ProcessPortMap.FindAll(i => (
                        i.PortNumber == _WebConfiguration.Port
                        && i.ProcessName.ToLower() == "mono.webserver.xsp")))
                {
                    foreach (var process in processes.Where(item => item.Id == processPort.ProcessId).ToArray())
                    {
                        // A graceful close is tried first, and the process is killed if it has not
                        // exited within 10 seconds.
                        process.CloseMainWindow();
                        if (!process.WaitForExit(10000))
                        {
                            process.Kill();
                        }
                        wasStopped = true;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError( ex.ToString());
            }

            if (_CMDProcess != null)
            {
                try
                {
                    // Errors from HasExited or CloseMainWindow are ignored so the wait-and-kill
                    // step below still runs.
                    if (!_CMDProcess.HasExited)
	                {
	                        _CMDProcess.CloseMainWindow();
	                }
                } 
                catch { }

                try
                {
                    // wasStopped is set even when the wrapper had already exited on its own.
                    if (!_CMDProcess.HasExited && !_CMDProcess.WaitForExit(10000))
	                {
	                    _CMDProcess.Kill();
	                }

                    wasStopped = true;
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError(ex.ToString());
                }

                // Cleared even if killing failed, so the next Start creates a new wrapper.
                _CMDProcess = null;
            }
                       
            if (wasStopped)
            {
                TraceSources.Main.Instance.TraceInformation(Resources.XSPServerStopped);
            }

            // Stopped is recorded whatever errors occurred above.
            ServerState = XspServerState.Stopped;
        }

        /// <summary>
        /// Необходимо, чтобы объект жил бесконечно
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public XspServerState ServerState
        {
            get
            {
                // Only the Started state is checked against the live process. Starting, Stopping
                // and Stopped are returned as stored.
                if (_ServerState.Equals(XspServerState.Started))
                {
                    return (_CMDProcess != null && _IsRunning(_CMDProcess)) ? _ServerState : XspServerState.Stopped;
                }

                return _ServerState;
            }
            private set { _ServerState = value; }
        }

        /// <summary>
        /// Определяет запущен ли процесс
        /// </summary>
        /// <param name="process">Процесс</param>
        /// <returns>true - процесс на сервере с ID найден</returns>
        /// <exception cref="ArgumentNullException">process - не может быть ссылкой на null</exception>
        private bool _IsRunning(Process process)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            try
            {
                // Only the id is checked, and GetProcessById throws ArgumentException when no
                // process has that id.
                Process.GetProcessById(process.Id);
            }
            catch (ArgumentException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads MSBuildToolsPath of MSBuild ToolsVersions 4.0 under HKLM in the 64-bit and then
        /// the 32-bit registry view. It makes sure a "Temporary ASP.NET Files" folder exists in
        /// each path found. A view without the key is skipped.
        /// </summary>
        public void SetEnvironmentSettings()
        {
            RegistryKey rKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            rKey = rKey.OpenSubKey(@"SOFTWARE\Microsoft\MSBuild\ToolsVersions\4.0");
            if (rKey != null)
            {
                string frameworkPath = rKey.GetValue("MSBuildToolsPath").ToString();
                _CreateTempararyASPNETFiles(frameworkPath);
            }

            var rKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            var subKey32 = rKey32.OpenSubKey(@"SOFTWARE\Microsoft\MSBuild\ToolsVersions\4.0");
            if (subKey32 != null)
            {
                string frameworkPath = subKey32.GetValue("MSBuildToolsPath").ToString();
                _CreateTempararyASPNETFiles(frameworkPath);
            }
        }

        private void _CreateTempararyASPNETFiles(string frameworkPath)
        {
            // An empty path is ignored and an existing folder is left as it is. A creation error
            // is traced, not thrown.
            if (string.IsNullOrEmpty(frameworkPath))
            {
                return;
            }

            const string folderName = "Temporary ASP.NET Files";
            string newDirectoryPath = Path.Combine(frameworkPath, folderName);
            if (Directory.Exists(newDirectoryPath))
            {
                return;
            }

            try
            {
                Directory.CreateDirectory(newDirectoryPath);
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError(ex.ToString());
            }
        }

        public IPasswordChanger PasswordChanger
        {
            get
            {
                // Bound to the HTTPSCertPassword attribute of the settings object in the
                // configuration's session.
                if (_PasswordHelper == null)
                {
                    _PasswordHelper = new PasswordHelper(
                        _WebConfiguration.Session,
                        Schema.Settings.Objects.SettingsOID,
                        Schema.Settings.Attributes.HTTPSCertPassword.Tag);
                }
                return _PasswordHelper;
            }
        }

        public XspCertificateInfo XspCertificateInfo
        {
            get
            {
                // Returns the certificate bytes from CertificateManager together with the password
                // from the configuration.
                var result = new XspCertificateInfo()
                {
                    XspCertificateFile = _CertificateManager.XspCertificateFile,
                    XspCertificatePassword = _WebConfiguration.HTTPSCertPassword
                };
                return result;
            }
        }
    }
}
