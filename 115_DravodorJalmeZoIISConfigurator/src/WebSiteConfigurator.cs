/*
 * Manages IIS sites through Microsoft.Web.Administration: creating or renaming sites, replacing
 * their bindings, copying content into a per-site folder, reading site details, and starting,
 * stopping or deleting sites. Each operation opens its own ServerManager, and those that change
 * configuration commit before disposing it. The only shared state is the fixed folder layout
 * c:\inetpub\wwwroot\FD_<site name>. CopyFiles and the folder-deriving Configure overload both use
 * GetFolderPath, so content copied for a name lands where a site created under that name points.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Web.Administration;

namespace Dravodor.JalmeZo.IISConfigurator
{
    public class WebSiteConfigurator
    {
        /// <summary>
        /// Prefix placed before the site name to form its content folder name, e.g. "Shop" becomes
        /// "FD_Shop".
        /// </summary>
        private readonly string SiteFolderPrefix = "FD_";

        public void Configure(string siteName, string newSiteName, string protocol, int port)
        {
            // Derives the content folder from the new name, e.g. "Shop" gives
            // c:\inetpub\wwwroot\FD_Shop.
            Configure(siteName, newSiteName, protocol, port, GetFolderPath(newSiteName));
        }

        public void Configure(string siteName, string newSiteName, string protocol, int port, string siteFolderPath)
        {
            using (ServerManager iisManager = new ServerManager())
            {
                // A blank siteName means create: the new site gets one binding on all addresses at
                // the given port with no host, and an application pool named after it.
                if (string.IsNullOrWhiteSpace(siteName))
                {
                    Site newSite = iisManager.Sites.Add(newSiteName, protocol, "*:" + port + ":", siteFolderPath);
                    newSite.ApplicationDefaults.ApplicationPoolName = _GetPoolName(newSiteName, iisManager);
                }
                else
                {
                    Site editSite = iisManager.Sites[siteName];
                    if (editSite != null)
                    {
                        // Renames the existing site and rewrites only its first binding's address
                        // and port, keeping that binding's protocol; the protocol argument and
                        // folder path are not applied on this path. A missing site leaves
                        // configuration unchanged, though CommitChanges still runs.
                        editSite.Name = newSiteName;
                        Binding editBinding = editSite.Bindings.FirstOrDefault();
                        if (editBinding != null)
                        {
                            editBinding.BindingInformation = "*:" + port + ":";
                        }
                    }
                }

                iisManager.CommitChanges();
            }
        }

        public void Configure(string siteName, BindInfo[] bindInfos)
        {
            using (ServerManager iisManager = new ServerManager())
            {
                Site site = iisManager.Sites[siteName];
                if (site != null)
                {
                    // ToArray takes a snapshot, so removing bindings does not alter the collection
                    // being enumerated; every old binding is dropped before the new ones are
                    // added.
                    foreach (var oldBinding in site.Bindings.ToArray())
                    {
                        site.Bindings.Remove(oldBinding);
                    }

                    foreach (var bindInfo in bindInfos)
                    {
                        // Only the exact lowercase "http" gets a plain binding; every other
                        // protocol value is added as a certificate binding using CertificateHash.
                        if ("http" == bindInfo.Protocol)
                        {
                            site.Bindings.Add(bindInfo.BindingInformation, "http");
                        }
                        else
                        {
                            // The local machine store is opened read-write, and its Name is
                            // recorded with the binding as the store holding the certificate;
                            // finally closes the store even when Add throws.
                            X509Store store = new X509Store(StoreLocation.LocalMachine);
                            try
                            {
                                store.Open(
                                    OpenFlags.ReadWrite |
                                    OpenFlags.OpenExistingOnly);

                                site.Bindings.Add(
                                    bindInfo.BindingInformation,
                                    bindInfo.CertificateHash,
                                    store.Name);
                            }
                            finally
                            {
                                store.Close();
                            }
                        }
                    }

                    // This is set whichever protocols the supplied bindings use.
                    site.ApplicationDefaults.EnabledProtocols = "http,https";
                }

                iisManager.CommitChanges();
            }
        }

        private string _GetPoolName(string newSiteName, ServerManager iisManager)
        {
            string name = "Pool_" + newSiteName;
            // An existing pool is reused as it is, with its runtime untouched. A new pool is added
            // to the same uncommitted configuration and saved by the caller's CommitChanges.
            if (iisManager.ApplicationPools[name] == null)
            {
                var pool = iisManager.ApplicationPools.Add(name);
                pool.ManagedRuntimeVersion = "v4.0";
            }

            return name;
        }

        public static string IISRootFolder
        {
            get
            {
                return Path.Combine(Path.Combine("c:\\", "inetpub"), "wwwroot");
            }
        }

        public string[] WebsitesNames
        {
            get
            {
                using (ServerManager iisManager = new ServerManager())
                {
                    // Names are copied into an array before the ServerManager is disposed.
                    return iisManager.Sites.Select(item => item.Name).ToArray();
                }
            }
        }

        public string GetFolderPath(string siteName)
        {
            string folderName = _GetFolderName(siteName);
            return Path.Combine(IISRootFolder, folderName);
        }

        private string _GetFolderName(string siteName)
        {
            return SiteFolderPrefix + siteName;
        }

        public void CopyFiles(string siteName, string sourcePath)
        {
            string destinationPath = GetFolderPath(siteName);

            if (!Directory.Exists(destinationPath))
            {
                Directory.CreateDirectory(destinationPath);
            }

            _CopyDirectoryAndFiles(sourcePath, destinationPath);
        }

        private void _CopyDirectoryAndFiles(string sourcePath, string destinationPath)
        {
            // Builds the whole subdirectory tree first so every file copy has an existing target
            // folder. Each path is mapped by swapping the source prefix for the destination, e.g.
            // D:\pkg\bin\a.dll becomes <destination>\bin\a.dll, and existing files are
            // overwritten.
            foreach (var dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(dirPath.Replace(sourcePath, destinationPath));
            }

            foreach (var filePath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
            {
                File.Copy(filePath, filePath.Replace(sourcePath, destinationPath), true);
            }
        }

        public WebSiteInfo GetWebSiteInfo(string siteName)
        {
            // A blank name or an unknown site yields a WebSiteInfo with every property at its
            // default: null strings and bindings, and port 0.
            WebSiteInfo info = new WebSiteInfo();
            if (string.IsNullOrWhiteSpace(siteName))
            {
                return info;
            }

            using (ServerManager iisManager = new ServerManager())
            {
                Site site = iisManager.Sites[siteName];
                if (site != null)
                {
                    info.Name = site.Name;
                    info.Bindings = _GetBindInfo(site);
                    info.Port = _GetSitePort(site);
                    info.SitePath = _GetSitePath(site);
                    info.SiteStatus = _GetStatus(site);
                }
            }

            return info;
        }

        private BindInfo[] _GetBindInfo(Site site)
        {
            List<BindInfo> bindings = new List<BindInfo>();
            foreach (Binding binding in site.Bindings)
            {
                // Bindings whose EndPoint is null are left out of the result.
                if (binding.EndPoint != null)
                {
                    bindings.Add(
                        new BindInfo
                        {
                            EndPoint = binding.EndPoint,
                            Protocol = binding.Protocol,
                            Host = binding.Host,
                            CertificateHash = binding.CertificateHash,
                        });
                }
            }

            return bindings.ToArray();
        }

        private string _GetStatus(Site site)
        {
            if (site == null)
            {
                return string.Empty;
            }

            return site.State.ToString();
        }

        public bool IsStarted(string siteName)
        {
            if (string.IsNullOrWhiteSpace(siteName))
            {
                return false;
            }

            using (ServerManager iisManager = new ServerManager())
            {
                Site site = iisManager.Sites[siteName];
                // False for a blank name, an unknown site, or any state other than Started.
                return site != null && site.State == ObjectState.Started;
            }
        }

        private string _GetSitePath(Site site)
        {
            if (site == null)
            {
                return string.Empty;
            }

            // Returns the physical path of the root virtual directory of the root application, or
            // an empty string if either is missing.
            Application rootApp = site.Applications["/"];
            if (rootApp == null)
            {
                return string.Empty;
            }

            VirtualDirectory rootVDir = rootApp.VirtualDirectories["/"];
            if (rootVDir == null)
            {
                return string.Empty;
            }

            return rootVDir.PhysicalPath;
        }

        private int _GetSitePort(Site site)
        {
            // Takes the port of the first binding that has an EndPoint; it is 0 when no binding
            // has one.
            int port = 0;
            foreach (Binding binding in site.Bindings)
            {
                if (binding.EndPoint != null)
                {
                    port = binding.EndPoint.Port;
                    break;
                }
            }

            return port;
        }

        public void DeleteSite(string siteName)
        {
            if (string.IsNullOrWhiteSpace(siteName))
            {
                return;
            }

            using (ServerManager iisManager = new ServerManager())
            {
                Site deletedSite = iisManager.Sites[siteName];
                if (deletedSite != null)
                {
                    iisManager.Sites.Remove(deletedSite);
                }

                // Commits even when no site matched, which leaves configuration unchanged.
                iisManager.CommitChanges();
            }
        }

        public void StartSite(string siteName)
        {
            if (string.IsNullOrWhiteSpace(siteName))
            {
                return;
            }

            // W3SVC is started first, and the call waits until it is running before the site
            // itself is started; a missing site is ignored.
            IISService.Start();
            using (ServerManager iisManager = new ServerManager())
            {
                Site site = iisManager.Sites[siteName];
                if (site != null)
                {
                    site.Start();
                }
            }
        }

        public void StopSite(string siteName)
        {
            if (string.IsNullOrWhiteSpace(siteName))
            {
                return;
            }

            // Unlike StartSite, this leaves the W3SVC service running.
            using (ServerManager iisManager = new ServerManager())
            {
                Site site = iisManager.Sites[siteName];
                if (site != null)
                {
                    site.Stop();
                }
            }
        }

        public bool IsSiteExist(string name)
        {
            using (ServerManager iisManager = new ServerManager())
            {
                // Names are matched case-insensitively.
                return iisManager.Sites.Any(
                    item => string.Compare(item.Name, name, true) == 0);
            }
        }
    }
}
