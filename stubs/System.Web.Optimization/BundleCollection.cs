// Stand-in for System.Web.Optimization.BundleCollection (ASP.NET Web Optimization), written from part 009's callers.
using System.Collections.Generic;
using System.Linq;

namespace System.Web.Optimization
{
    /// <summary>The bundles of a site, found by their virtual path (ignoring case).</summary>
    public class BundleCollection : List<Bundle>
    {
        public Bundle GetBundleFor(string bundleVirtualPath)
        {
            return this.FirstOrDefault(b => string.Equals(b.Path, bundleVirtualPath, StringComparison.OrdinalIgnoreCase));
        }
    }
}
