// Stand-in for System.Web.Optimization.BundleContext (ASP.NET Web Optimization), written from part 009's callers.
namespace System.Web.Optimization
{
    /// <summary>The request a bundle response is made for.</summary>
    public class BundleContext
    {
        public BundleContext(HttpContextBase context, BundleCollection collection, string bundleVirtualPath)
        {
            HttpContext = context;
            BundleCollection = collection;
            BundleVirtualPath = bundleVirtualPath;
        }

        public HttpContextBase HttpContext { get; private set; }

        public BundleCollection BundleCollection { get; private set; }

        public string BundleVirtualPath { get; private set; }
    }
}
