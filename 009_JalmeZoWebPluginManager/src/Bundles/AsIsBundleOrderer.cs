using System.Collections.Generic;
using System.IO;
using System.Web.Optimization;

namespace JalmeZo.Web.PluginManager.Bundles
{
    /// <summary>
    /// Style Bundle  Orderer class
    /// </summary>
    public class AsIsBundleOrderer : IBundleOrderer
    {
        /// <summary>
        /// Orders the files.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="files">The files.</param>
        /// <returns>Returns the ordered files</returns>
        public virtual IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files)
        {
            // Returns the files in the order they were added, so a script or style always follows
            // the files it depends on.
            return files;
        }

        /// <summary>
        /// Orders the files.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="files">The files.</param>
        /// <returns>Returns the ordered file infos</returns>
        public virtual IEnumerable<FileInfo> OrderFiles(BundleContext context, IEnumerable<FileInfo> files)
        {
            // Same as above for FileInfo lists: the order is kept as given.
            return files;
        }
    }
}
