/*
 * Lists hosted web sites, changes one site's settings, removes all sites, and copies templates.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites
{
	public interface IWebSitesManagement
	{
		WebSiteInformation[] Sites { get; }
		void ChangeSiteSettings(WebSiteInformation webSiteInformation);
		void RemoveAllSites();
		void CopyAllTemplates();
	}
}
