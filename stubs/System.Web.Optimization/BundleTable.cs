// Stand-in for System.Web.Optimization.BundleTable (ASP.NET Web Optimization), written from the site's callers.
namespace System.Web.Optimization
{
    /// <summary>The site's bundles, which BundleModule serves under their virtual paths.</summary>
    public static class BundleTable
    {
        private static readonly BundleCollection _Bundles = new BundleCollection();

        public static BundleCollection Bundles
        {
            get { return _Bundles; }
        }
    }
}
