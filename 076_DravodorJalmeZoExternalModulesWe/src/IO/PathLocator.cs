/*
 * Builds relative file and directory paths for one named instance, putting per-instance files
 * under .\Instances\<name> and keeping the XSP binary and web templates at fixed locations shared
 * by every instance. Each path is recomputed with Path.Combine on every access, so nothing is
 * created or checked on disk.
 */
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IO
{
    public class PathLocator
    {
        private const string DefaultInstanceName = "default";
        /// <summary>
        /// Never null or empty once constructed, and fixed for the object's lifetime.
        /// </summary>
        public readonly string InstanceName;

        public PathLocator(string instanceName)
        {
            // Null and "" both fall back to "default", so new
            // PathLocator(null).CurrentInstanceDirectoryPath gives ".\Instances\default".
            if(string.IsNullOrEmpty(instanceName))
            {
                this.InstanceName = DefaultInstanceName;
                return;
            }
            
            this.InstanceName = instanceName;
        }
        

        /// <summary>
        /// For instance "a" this gives ".\Instances\a\Web\Web.config".
        /// </summary>
        public string WebConfigPath => Path.Combine(this.WebAppsDirectoryPath, WebConfigFileName);
        
        public string TemplateWebConfigPath => Path.Combine(this.WebAppsTemplatesDirectoryPath, WebConfigFileName);
        
        public string XSPDirectoryPath => ".\\XSP"; //static so it doesn't care what instance we are with

        public string XSPBinaryPath => Path.Combine(this.XSPDirectoryPath, "Mono.WebServer.XSP.exe"); //static so it doesn't care what instance we are with
        
        public string WebAppsTemplatesDirectoryPath => ".\\WebTemplates"; //static so it doesn't care what instance we are with
        
        public string WebAppsDirectoryPath => Path.Combine(this.CurrentInstanceDirectoryPath, WebAppsDirectoryName);
        public const string WebConfigFileName = "Web.config";
        public const string CertFileName = "https.pfx";
        public const string WebAppsDirectoryName = "Web";

        public string InstancesDirectoryPath => ".\\Instances";

        public string CurrentInstanceDirectoryPath => Path.Combine(this.InstancesDirectoryPath, this.InstanceName);

        public string LogsDirectoryPath => Path.Combine(this.CurrentInstanceDirectoryPath, "Logs");
        public string TraceLogsFilePath => Path.Combine(this.LogsDirectoryPath, "WebXspTrace.log");
        public string ErrorLogsFilePath => Path.Combine(this.LogsDirectoryPath, "WebXspError.log");

        /// <summary>
        /// Uses the given directory instead of this instance, so ".\Instances\b" yields
        /// ".\Instances\b\Web\Web.config".
        /// </summary>
        public string GetInstanceWebConfigFileName(string instancePath) => Path.Combine(Path.Combine(instancePath, WebAppsDirectoryName), WebConfigFileName);
        /// <summary>
        /// For instance "a" this gives ".\Instances\a\https.pfx".
        /// </summary>
        public string CertFilePath => Path.Combine(this.CurrentInstanceDirectoryPath, CertFileName);
    }
}
