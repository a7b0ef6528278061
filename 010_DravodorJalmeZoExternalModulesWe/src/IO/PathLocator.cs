/*
 * Computes the module's file and directory paths from an instance name and an IIS root path. Most
 * paths hang off a relative .\Instances\<instance> folder, so they resolve against the process's
 * current directory. The IIS paths instead join the root with the instance name prefixed by FD_.
 */
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IO
{
	public class PathLocator
	{
		public readonly string InstanceName;
		public readonly string IISRootPath;

        private const string DefaultInstanceName = "default";

        public PathLocator(string instanceName, string iisRootPath)
		{
		    // A null or empty name falls back to "default", giving .\Instances\default and the
		    // site name FD_default.
		    if (string.IsNullOrEmpty(instanceName))
		    {
		        InstanceName = DefaultInstanceName;
		    }
		    else
		    {
		        InstanceName = instanceName;
		    }
		    IISRootPath = iisRootPath;
		}

		public const string WebConfigFileName = "Web.config";
		public const string CertFileName = "https.pfx";
		public const string WebAppsDirectoryName = "Web";

		public string WebConfigPath
		{
			get { return Path.Combine(WebAppsDirectoryPath, WebConfigFileName); }
		}

		public string TemplateWebConfigPath
		{
			get { return Path.Combine(WebAppsTemplatesDirectoryPath, WebConfigFileName); }
		}

		public string XSPDirectoryPath
		{
			get { return ".\\XSP"; }
		}

		public string XSPBinaryPath
		{
			get { return Path.Combine(XSPDirectoryPath, "Mono.WebServer.XSP.exe"); }
		}

		public string WebAppsTemplatesDirectoryPath
		{
			get { return ".\\WebTemplates"; }
		}

		public string WebAppsDirectoryPath
		{
			get { return Path.Combine(CurrentInstanceDirectoryPath, WebAppsDirectoryName); }
		}

		public string InstancesDirectoryPath
		{
			get { return ".\\Instances"; }
		}

		public string CurrentInstanceDirectoryPath
		{
			get { return Path.Combine(InstancesDirectoryPath, InstanceName); }
		}

		public string LogsDirectoryPath
		{
			get { return Path.Combine(CurrentInstanceDirectoryPath, "Logs"); }
		}

		public string TraceLogsFilePath
		{
			get { return Path.Combine(LogsDirectoryPath, "WebXspTrace.log"); }
		}

		public string ErrorLogsFilePath
		{
			get { return Path.Combine(LogsDirectoryPath, "WebXspError.log"); }
		}

		/// <summary>
		/// Builds the same Web\Web.config suffix as WebConfigPath, but under any given instance
		/// folder: for example, X gives X\Web\Web.config.
		/// </summary>
		public string GetInstanceWebConfigFileName(string instancePath)
		{
			return Path.Combine(Path.Combine(instancePath, WebAppsDirectoryName), WebConfigFileName);
		}

		public string CertFilePath
		{
			get { return Path.Combine(CurrentInstanceDirectoryPath, CertFileName); }
		}

		/// <summary>
		/// Example: root C:\sites and instance a give C:\sites\FD_a; a null root makes Path.Combine
		/// throw.
		/// </summary>
		public string WebSiteDirectoryPath
		{
			get { return Path.Combine(IISRootPath, IISInstanceName); }
		}

		public string IISWebConfigPath
		{
			get { return Path.Combine(WebSiteDirectoryPath, WebConfigFileName); }
		}

		public string IISInstanceName
		{
			get { return "FD_" + InstanceName; }
		}
	}
}
