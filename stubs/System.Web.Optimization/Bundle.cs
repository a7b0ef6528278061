// Stand-in for System.Web.Optimization.Bundle (ASP.NET Web Optimization), written from part 009's callers.
using System.Collections.Generic;
using System.Linq;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    /// <summary>
    /// A set of files served as one response under Path: the included files, put in order by
    /// Orderer and turned into the response by each of Transforms in turn.
    /// </summary>
    public class Bundle
    {
        private readonly List<string> _Includes = new List<string>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
            Transforms = new List<IBundleTransform>();
        }

        public string Path { get; private set; }

        public IBundleOrderer Orderer { get; set; }

        public IList<IBundleTransform> Transforms { get; private set; }

        public virtual Bundle Include(params string[] virtualPaths)
        {
            _Includes.AddRange(virtualPaths);
            return this;
        }

        /// <summary>The included files as the host's virtual path provider gives them, in Orderer's order.</summary>
        public virtual IEnumerable<BundleFile> EnumerateFiles(BundleContext context)
        {
            var provider = HostingEnvironment.VirtualPathProvider;
            IEnumerable<BundleFile> files = _Includes
                .Where(p => provider == null || provider.FileExists(p))
                .Select(p => new BundleFile(p, provider == null ? null : provider.GetFile(p)))
                .ToList();
            return Orderer == null ? files : Orderer.OrderFiles(context, files);
        }

        public virtual BundleResponse GenerateBundleResponse(BundleContext context)
        {
            var response = new BundleResponse { Files = EnumerateFiles(context).ToList() };
            foreach (var transform in Transforms)
                transform.Process(context, response);
            return response;
        }
    }
}
