// Stand-in for System.Web.Optimization.BundleFile (ASP.NET Web Optimization), written from part 009's callers.
using System.Web.Hosting;

namespace System.Web.Optimization
{
    /// <summary>One file of a bundle: the path it was included by and its virtual file.</summary>
    public class BundleFile
    {
        public BundleFile(string includedVirtualPath, VirtualFile file)
        {
            IncludedVirtualPath = includedVirtualPath;
            VirtualFile = file;
        }

        public string IncludedVirtualPath { get; private set; }

        public VirtualFile VirtualFile { get; private set; }
    }
}
