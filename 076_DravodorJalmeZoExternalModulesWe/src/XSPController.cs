/*
 * Sets up and runs the XSP web server for the module. The constructor builds a path locator
 * without a root folder, then the web configuration, the site management, the site configuration
 * for the web apps directory, and the XSP manager that takes all of them. Initialize reloads the
 * port configuration, copies all site templates, applies the environment settings and starts XSP.
 * Dispose stops it.
 */
using System;
using XSPConfiguration = Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp;
using M = Dravodor.JalmeZo.ApplicationServer.Managment;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp
{
	internal class XSPController:IDisposable
	{

		private readonly M.IUserSession _Session;
		private readonly XSPConfiguration.WebConfiguration _WebConfiguration;
		private readonly WebSites.WebSitesManagement _WebSitesManagement;
		private readonly IO.PathLocator _PathLocator;
		private readonly XSPConfiguration.XspManagement _XspManagement;
		private readonly WebSites.WebSitesConfiguration _WebSitesConfiguration;

		public XSPController(M.IUserSession session)
		{
			this._Session = session;
			this._PathLocator = new IO.PathLocator(session.AccessRoot.ServerName, string.Empty);
			this._WebConfiguration = new XSPConfiguration.WebConfiguration(session);
			this._WebSitesManagement = new WebSites.WebSitesManagement(this._WebConfiguration, this._PathLocator);
			this._WebSitesConfiguration = new WebSites.WebSitesConfiguration(session, this._PathLocator.WebAppsDirectoryPath);
			this._XspManagement = new XSPConfiguration.XspManagement(this._PathLocator, this._WebConfiguration, this._WebSitesManagement, this._WebSitesConfiguration);
		}
		public XSPConfiguration.XspManagement XspManagement
		{
			get
			{
				return this._XspManagement;
			}
		}
		public WebSites.WebSitesManagement WebSitesManagement
		{
			get
			{
				return this._WebSitesManagement;
			}
		}
		/// <summary>
		/// Logică pentru a iniția controlerul: sincronizarea site-urilor din şabloane,
		/// setarea mediului XSP şi pornirea serverului XSP.
		/// </summary>
		public void Initialize()
		{
			this._SynchronizeSitesFromTemplates();

			//XSP security environment settings
			this._XspManagement.SetEnvironmentSettings();
			// Only a failed start is traced and swallowed. Errors while syncing templates or
			// setting the environment reach the caller.
			try
			{
				this._XspManagement.Start();
			}
			catch (Exception e)
			{
				TraceSources.Main.Instance.TraceError(e.ToString());
			}
		}
		private void _SynchronizeSitesFromTemplates()
		{
			// On every initialization the port configuration is read from disk, or created from
			// its template when the file is absent, before the templates are copied.
			this._WebConfiguration.Reload(this._PathLocator);
			this._WebSitesManagement.CopyAllTemplates();
		}

		public void Dispose()
		{
			this._XspManagement.Stop();
		}
	}
}
