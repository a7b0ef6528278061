// Stand-in for System.Web.Optimization.BundleResponse (ASP.NET Web Optimization), written from part 009's callers.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    /// <summary>What a bundle sends: its files, their combined content and its content type.</summary>
    public class BundleResponse
    {
        public IEnumerable<BundleFile> Files { get; set; }

        public string Content { get; set; }

        public string ContentType { get; set; }
    }
}
