// Stand-in for System.Web.Optimization.IBundleOrderer (ASP.NET Web Optimization), written from part 009's callers.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    /// <summary>Puts the files of a bundle in the order they are combined in.</summary>
    public interface IBundleOrderer
    {
        IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files);
    }
}
