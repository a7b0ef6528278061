using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using JalmeZo.Web.Modules;
using JalmeZo.Web.PluginManager;
using JalmeZo.Web.PluginManager.Bundles;
using JalmeZo.Web.Sessions;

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
        /// The script and style bundles of the modules (served by Web Optimization's BundleModule).
        /// </summary>
        public static readonly BundleCollection Bundles = BundleTable.Bundles;

        /// <summary>
        /// The sessions of the Web API's users (one per token), which the modules' API controllers share.
        /// </summary>
        public static readonly ISessionManager SessionManager = new SessionManager();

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
            // The Web API controllers of the modules that hold them (IApiControllerSupport), under api/ before the pages' route.
            if (PluginManager.PluginManager.Current.GetModules().Any(module => module is IApiControllerSupport))
            {
                GlobalConfiguration.Configure(config =>
                {
                    config.Routes.MapHttpRoute("Api", "api/{controller}/{action}");
                    config.DependencyResolver = new ApiControllerResolver(SessionManager);
                });
            }
            RouteTable.Routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }

        protected void Application_End()
        {
            SessionManager.Dispose();
        }
    }
}
