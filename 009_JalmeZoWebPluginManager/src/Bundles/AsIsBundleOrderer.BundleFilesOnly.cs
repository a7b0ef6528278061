/*
 * Returns bundle files unchanged, so each bundle keeps its inclusion order instead of being
 * sorted.
 */
using System.Collections.Generic;
using System.Web.Optimization;

namespace JalmeZo.Web.PluginManager.Bundles
{
	public class AsIsBundleOrderer : IBundleOrderer
	{
		public IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files)
		{
			return files;
		}
	}
}
