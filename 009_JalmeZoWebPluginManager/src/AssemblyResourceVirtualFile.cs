using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using JalmeZo.Web.Helpers;

namespace JalmeZo.Web.PluginManager
{
    /// <summary>
    /// VirtualFile class represents a plugin resource as if it were local
    /// to the main web file system.  
    /// </summary>
    internal class AssemblyResourceVirtualFile : VirtualFile
    {
        private readonly string _Path;

        /// <summary>
        /// Initializes a new instance of the AssemblyResourceVirtualFile class
        /// </summary>
        /// <param name="virtualPath">The full name of the embedded virtual resource file.</param>
        public AssemblyResourceVirtualFile(string virtualPath) : base(virtualPath)
        {
            // Makes "/app/Content/..." into "~/Content/...", so the "^~/" patterns match whatever
            // the application root is.
            _Path = VirtualPathUtility.ToAppRelative(virtualPath);
            _ParsePath();
        }

        /// <summary>
        /// Gets the full name of the assembly which contains the virtual resource file.
        /// </summary>
        /// <value>The full assembly name.</value>
        public string AssemblyName { get; private set; }

        /// <summary>
        /// Gets the full name of the plugin resource.
        /// </summary>
        /// <value>The full name of the resource.</value>
        public string ResourceName { get; private set; }
        
        /// <summary>
        /// Gets the STATIC files like images, css, js. 
        /// In this case no compilation is reqquired.
        /// </summary>
        /// <value>The full name of the resource.</value>
        public bool IsStaticResource { get; private set; }

        #region Private Functions
           

        /// <summary>
        /// Parses the virtual path.
        /// </summary>
        void _ParsePath()
        {
            // Example: "~/Content/Temp/MyModule.Content.site.css" maps to "MyModule.dll" in the
            // plugin folder and to the resource "MyModule.Content.site.css".
            if (_ParsePathByPattertn("^~/Content/Temp/((.*)[.]Content..*)"))
                return;

            if (_ParsePathByPattertn("^~/Scripts/Temp/((.*)[.]Scripts..*)"))
                return;

            // These paths get no assembly or resource name, so they can only be served from
            // BinnaryFilesCache.
            if (_Path.StartsWith("~/Content/CIC/", StringComparison.CurrentCultureIgnoreCase))
            {
                IsStaticResource = true;
                return;
            }


            // Other paths are read as "~/<folder>/<assembly file>/<resource>". For example,
            // "~/x/MyModule.dll/Views.Index.cshtml" splits into four parts. Parts past the fourth
            // are ignored. With fewer than four parts, both names stay null and IsExist returns
            // false.
            var pathArray = _Path.Split('/');
            if (pathArray.Length < 4)
                return;

            var folderName = pathArray[2];
            AssemblyName = Path.Combine(PreApplicationInit.StartedPluginsFolderPath, folderName);

            ResourceName = pathArray[3];
        }


        /// <summary>
        /// Parses the virtual path by pattertn.
        /// </summary>
        /// <param name="contentPattern">Content pattern.</param>
        /// <returns>Returns if the pattern is detected</returns>
        bool _ParsePathByPattertn(string contentPattern)
        {
            var matches = Regex.Matches(_Path, contentPattern);
            // A path that does not match changes no property, so the next check can run.
            if (matches.Count != 1) 
                return false;

            // Group 2 is the assembly file name without ".dll". Group 1, the whole remainder, is
            // the manifest resource name.
            var folderName = matches[0].Groups[2].Value + ".dll";
            AssemblyName = Path.Combine(PreApplicationInit.StartedPluginsFolderPath, folderName);
            ResourceName = matches[0].Groups[1].Value;
            IsStaticResource = true;
            return true;
        }
        #endregion


        /// <summary>
        /// Opens the virtual request file.  The Open method is called to
        /// access the underlying file. 
        /// </summary>
        /// <returns>A read-only stream to the underlying file.</returns>
        public override Stream Open()
        {
            // A cache hit skips loading the assembly. Only static resources are ever added to the
            // cache.
            if (IsStaticResource && BinnaryFilesCache.FileInCache(_Path))
            {
                // cache all resources files and CSS/JS files for 1000 days
                this._SetCacheDate();
                return BinnaryFilesCache.OpenFile(_Path);
            }

            if (!File.Exists(AssemblyName))
                return null;

            var assembly = Assembly.LoadFile(AssemblyName);
            if (assembly == null)
                return null;

            // Resource names are matched ignoring case, because the request path may differ in
            // case from the manifest name.
            var resourceFullName = this._GetEmbeddedResourceNameIgnoreCase(assembly, ResourceName);
            if (String.IsNullOrWhiteSpace(resourceFullName))
                return null;

            var resourceStream = assembly.GetManifestResourceStream(resourceFullName);
            
            if (IsStaticResource && resourceStream != null)
            {
                // The bytes are copied into the cache and the stream is rewound, so the caller
                // still reads from the start. The int cast limits this to resources under 2 GB.
                var reader = new BinaryReader(resourceStream);
                BinnaryFilesCache.AddToCache(_Path, reader.ReadBytes((int) resourceStream.Length));
                resourceStream.Position = 0;
                this._SetCacheDate();
            }

            return resourceStream;

        }

        private void _SetCacheDate()
        {
            // Needs a live request, because HttpContext.Current is null outside one. The headers
            // are set only for static resources that were found.
            var cache = HttpContext.Current.Response.Cache;

            const int CacheDays = 1000;

            // Expires and max-age both give 1000 days.
            cache.SetExpires(DateTime.Now.ToUniversalTime().AddDays(CacheDays));
            cache.SetMaxAge(new TimeSpan(CacheDays, 0, 0, 0));
            cache.SetRevalidation(HttpCacheRevalidation.AllCaches);
        }

        /// <summary>
        /// Gets the embedded resource name ignore case.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="resourceNames">The resource names.</param>
        /// <returns>Returns the embedded resource name</returns>
        string _GetEmbeddedResourceNameIgnoreCase(Assembly assembly, string resourceNames)
        {
            var resourceArray = assembly.GetManifestResourceNames();

            foreach (var name in resourceArray)
            {
                // The first manifest name equal ignoring case wins. If none matches, the empty
                // string is returned, and Open treats that as not found.
                if (name.ToLower().Equals(resourceNames.ToLower()))
                    return name;
            }

            return string.Empty;
        }

        #region Static Functions

        /// <summary>
        /// Returns if the Virtual File Exists
        /// </summary>
        public bool IsExist
        {
            get
            {
                // Follows the same lookup order as Open.
                if (IsStaticResource && BinnaryFilesCache.FileInCache(_Path))
                {
                    return true;
                }

                if (!File.Exists(AssemblyName))
                    return false;

                var assembly = Assembly.LoadFile(AssemblyName);
                if (assembly == null)
                    return false;

                var resourceNames = assembly.GetManifestResourceNames();

                return resourceNames.Any(x => String.Compare(x, ResourceName, StringComparison.CurrentCultureIgnoreCase) == 0);
            }
        }

        /// <summary>
        /// Checks whether file is exist.
        /// </summary>
        /// <param name="virtualPath">Thsi is processed like 'relative path'
        /// If not, then would be processed like application absolute path.
        /// </param>
        /// <returns>Returns if resource is exist
        /// </returns>
        public static bool FileExists(string virtualPath)
        {
            // This checks the cache with the path as given. The instance check uses the
            // app-relative form.
            if (BinnaryFilesCache.FileInCache(virtualPath))
            {
                return true;
            }
            var virtualFile = new AssemblyResourceVirtualFile(virtualPath);
            return virtualFile.IsExist;
        }


        #endregion


    }
}
