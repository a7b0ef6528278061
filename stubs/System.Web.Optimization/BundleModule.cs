// Stand-in for System.Web.Optimization.BundleModule (ASP.NET Web Optimization): answers a request whose path is a bundle's
// virtual path (~/bundles/...) with the bundle's response, as the package's module does.
namespace System.Web.Optimization
{
    /// <summary>Serves the bundles of BundleTable.Bundles (registered in the site's Web.config).</summary>
    public class BundleModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostResolveRequestCache += (sender, e) => _Serve(((HttpApplication)sender).Context);
        }

        public void Dispose()
        {
        }

        private static void _Serve(HttpContext context)
        {
            string path = context.Request.AppRelativeCurrentExecutionFilePath;
            Bundle bundle = BundleTable.Bundles.GetBundleFor(path);
            if (bundle == null)
                return;
            BundleResponse response = bundle.GenerateBundleResponse(new BundleContext(new HttpContextWrapper(context), BundleTable.Bundles, bundle.Path));
            context.Response.ContentType = response.ContentType ?? (bundle is StyleBundle ? "text/css" : "text/javascript");
            context.Response.Write(response.Content ?? string.Empty);
            context.ApplicationInstance.CompleteRequest();
        }
    }
}
