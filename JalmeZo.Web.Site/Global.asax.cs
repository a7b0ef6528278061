using System.Web;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using JalmeZo.Web.Modules;
using JalmeZo.Web.PluginManager;
using JalmeZo.Web.PluginManager.Bundles;

// Loads the web modules from ~/plugins and adds them to the build references while the application starts.
[assembly: PreApplicationStartMethod(typeof(PreApplicationInit), "InitializePlugins")]

namespace JalmeZo.Web.Site
{
    /// <summary>
    /// The web client's application: registers the modules' views, form infos and content, then the routes.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        /// <summary>
        /// The script and style bundles of the modules.
        /// </summary>
        public static readonly BundleCollection Bundles = new BundleCollection();

        protected void Application_Start()
        {
            PluginBootstrapper.Initialize();
            FormManagerInitializer.InitializeFormInfos();
            foreach (var module in PluginManager.PluginManager.Current.GetModules())
            {
                var baseModule = module as BaseModule;
                if (baseModule != null)
                    baseModule.InitializeModule();
            }

            new WebSiteFolderManager().CleanTempFolders();
            AdditionalContentManager.Initialize(Bundles);
            AdditionalContentManager.FillAditionalContent();

            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
