/*
 * Plain data holder filled by GetWebSiteInfo with a site's name, bindings, first port, root path
 * and state.
 */
namespace Dravodor.JalmeZo.IISConfigurator
{
    public class WebSiteInfo
    {
        public string Name { get; set; }
        public BindInfo[] Bindings { get; set; }
        public int Port { get; set; }
        public string SitePath { get; set; }
        public string SiteStatus { get; set; }
    }
}
