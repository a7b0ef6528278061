using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using IISConfigurator = Dravodor.JalmeZo.IISConfigurator;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IIS
{
	/// <summary>
	/// The server instance's IIS web site: named after PathLocator.IISInstanceName, its files in
	/// PathLocator.WebSiteDirectoryPath, copied there from the web templates.
	/// </summary>
	internal class WebSiteManagement : MarshalByRefObject, IWebSiteManagement
	{
		private const int DefaultPort = 80;
		// Release value of .NET Framework 4.6.2, the least the web sites need.
		private const int DotnetFramework462Release = 394802;

		private readonly IO.PathLocator _PathLocator;
		private readonly WebSites.WebSitesConfiguration _WebSitesConfiguration;
		private readonly IISConfigurator.WebSiteConfigurator _Configurator = new IISConfigurator.WebSiteConfigurator();

		public WebSiteManagement(IO.PathLocator pathLocator, WebSites.WebSitesConfiguration webSitesConfiguration)
		{
			_PathLocator = pathLocator;
			_WebSitesConfiguration = webSitesConfiguration;
		}

		private string _SiteName
		{
			get { return _PathLocator.IISInstanceName; }
		}

		public bool IsIisInstalled
		{
			get { return IISConfigurator.IISInstaller.IsIisInstalled; }
		}

		public bool IsDotnetFrameworkInstalled
		{
			get
			{
				object release = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", null);
				return release is int && (int)release >= DotnetFramework462Release;
			}
		}

		/// <summary>
		/// True once IIS has the site.
		/// </summary>
		public bool IsConfigured
		{
			get { return _Configurator.IsSiteExist(_SiteName); }
		}

		/// <summary>
		/// Creates the site over the site folder, listening for HTTP on the default port.
		/// </summary>
		public void Configure()
		{
			_Configurator.Configure(string.Empty, _SiteName, "http", DefaultPort, _PathLocator.WebSiteDirectoryPath);
		}

		/// <summary>
		/// Copies the web templates over the site folder (WebSiteConfigurator puts the "FD_" prefix
		/// before the instance name, which gives WebSiteDirectoryPath).
		/// </summary>
		public void CopyTemplates()
		{
			string templates = Path.GetFullPath(_PathLocator.WebAppsTemplatesDirectoryPath);
			if (!Directory.Exists(templates))
			{
				TraceSources.Main.Instance.TraceInformation("WebSiteManagement.CopyTemplates. No templates in '{0}'", templates);
				return;
			}
			_Configurator.CopyFiles(_PathLocator.InstanceName, templates);
		}

		public void Start()
		{
			// The site's configurators run before IIS serves it again.
			_WebSitesConfiguration.ConfigureIIS();
			_Configurator.StartSite(_SiteName);
		}

		public void Stop()
		{
			_Configurator.StopSite(_SiteName);
		}

		/// <summary>
		/// A port is free when no other IIS site is bound to it.
		/// </summary>
		public bool CanUsePort(int port)
		{
			foreach (string name in _Configurator.WebsitesNames)
			{
				if (string.Compare(name, _SiteName, true) == 0)
					continue;
				IISConfigurator.WebSiteInfo info = _Configurator.GetWebSiteInfo(name);
				if (info.Bindings != null && info.Bindings.Any(b => b.EndPoint != null && b.EndPoint.Port == port))
					return false;
			}
			return true;
		}

		public void ChangePort(int port)
		{
			if (!CanUsePort(port))
				throw new ApplicationException(string.Format(Xsp.Resources.PortAlreadyUse, port));
			_Configurator.Configure(_SiteName, _SiteName, "http", port);
		}

		public void ChangeBinding(BindInfo[] bindInfos)
		{
			foreach (var bindInfo in bindInfos)
			{
				if (!CanUsePort(bindInfo.Port))
					throw new ApplicationException(string.Format(Xsp.Resources.PortAlreadyUse, bindInfo.Port));
			}
			_Configurator.Configure(_SiteName, bindInfos.Select(_ToIIS).ToArray());
		}

		public IISServerState ServerState
		{
			get { return _Configurator.IsStarted(_SiteName) ? IISServerState.Started : IISServerState.Stopped; }
		}

		public IISConfiguration ServerConfiguration
		{
			get
			{
				IISConfigurator.WebSiteInfo info = _Configurator.GetWebSiteInfo(_SiteName);
				return new IISConfiguration
				{
					HostName = Dns.GetHostEntry(Dns.GetHostName()).HostName,
					DefaultPort = DefaultPort,
					Bindings = info.Bindings == null ? null : info.Bindings.Select(_FromIIS).ToArray()
				};
			}
		}

		/// <summary>
		/// The certificates with a private key in the machine's personal store, which IIS can bind.
		/// </summary>
		public SSLCertificateInfo[] SSlCertificates
		{
			get
			{
				var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
				store.Open(OpenFlags.ReadOnly);
				try
				{
					var result = new List<SSLCertificateInfo>();
					foreach (X509Certificate2 certificate in store.Certificates)
					{
						if (certificate.HasPrivateKey)
							result.Add(SSLCertificateInfo.FromX509Certificate2(certificate));
					}
					return result.ToArray();
				}
				finally
				{
					store.Close();
				}
			}
		}

		public ISecureCertificateUploader CertificateUploader
		{
			get { return new SecureCertificateUploader(); }
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		private static IISConfigurator.BindInfo _ToIIS(BindInfo bindInfo)
		{
			IPAddress address = string.IsNullOrWhiteSpace(bindInfo.IPAdress) ? IPAddress.Any : IPAddress.Parse(bindInfo.IPAdress);
			return new IISConfigurator.BindInfo
			{
				EndPoint = new IPEndPoint(address, bindInfo.Port),
				Protocol = bindInfo.UseHTTPS ? "https" : "http",
				Host = bindInfo.Host,
				CertificateHash = bindInfo.UseHTTPS ? _HexToBytes(bindInfo.CertificateHash) : null
			};
		}

		private static BindInfo _FromIIS(IISConfigurator.BindInfo bindInfo)
		{
			return new BindInfo
			{
				Port = bindInfo.EndPoint.Port,
				IPAdress = IPAddress.Any.Equals(bindInfo.EndPoint.Address) ? string.Empty : bindInfo.EndPoint.Address.ToString(),
				Host = bindInfo.Host,
				UseHTTPS = bindInfo.Protocol == "https",
				CertificateHash = bindInfo.CertificateHash == null ? null : BitConverter.ToString(bindInfo.CertificateHash).Replace("-", string.Empty)
			};
		}

		private static byte[] _HexToBytes(string hex)
		{
			if (string.IsNullOrEmpty(hex))
				return null;
			var bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
				bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
			return bytes;
		}
	}
}
