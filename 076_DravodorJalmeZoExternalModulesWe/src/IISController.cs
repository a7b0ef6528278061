/*
 * Prepares IIS hosting for the module's web sites. The constructor wires a path locator rooted at
 * the server's IIS folder, a site configuration for the web site directory, and the site
 * management object that uses both. Initialize then copies templates, updates the IIS
 * configuration and configures the site once.
 */
using System;
using IISConfigurator = Dravodor.JalmeZo.IISConfigurator;
using M = Dravodor.JalmeZo.ApplicationServer.Managment;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp
{

	internal class IISController
	{

		private readonly global::FD.IUserSession _Session;
		private readonly IO.PathLocator _PathLocator;
		private readonly WebSites.WebSitesConfiguration _WebSitesConfiguration;
		private readonly IIS.WebSiteManagement _WebsiteManagement;
		

		public IISController(global::FD.IUserSession session)
		{
			this._Session = session;
			this._PathLocator = new IO.PathLocator(session.AccessRoot.ServerName, IISConfigurator.WebSiteConfigurator.IISRootFolder);
			this._WebSitesConfiguration = new WebSites.WebSitesConfiguration((ApplicationServer.ISession)session, this._PathLocator.WebSiteDirectoryPath);
			this._WebsiteManagement = new IIS.WebSiteManagement(this._PathLocator, this._WebSitesConfiguration);
		}
		public IIS.WebSiteManagement WebSitesManagement
		{
			get
			{
				return this._WebsiteManagement;
			}
		}
		
		/// <summary>
		/// Logică pentru a iniția controlerul în cazul unei situații favorabile. Aici se initiază actualizarea fişierelor IIS,
		/// configurarea IIS şi configurarea site-ului web.
		/// </summary>
		public void Initialize()
		{
			try
			{

				// Without IIS or the .NET Framework, nothing is touched and the call returns
				// quietly.
				if (!IISConfigurator.IISInstaller.IsIisInstalled || !this.WebSitesManagement.IsDotnetFrameworkInstalled)
					return;

				this._SynchronizeSitesFromTemplates();

				//updating IIS configuration
				this._WebSitesConfiguration.ConfigureIIS();

				// Configure runs only while the site reports itself unconfigured, so later
				// sessions do not repeat it.
				if (!this._WebsiteManagement.IsConfigured)
				{
					this._WebsiteManagement.Configure();
				}
			}
			catch (Exception e)
			{
				// Any failure is only traced, so a broken IIS setup never stops the server session
				// that calls this.
				TraceSources.Main.Instance.TraceError(e.ToString());
			}
		}
		private void _SynchronizeSitesFromTemplates()
		{
			this._WebsiteManagement.CopyTemplates();
		}
	}
}
