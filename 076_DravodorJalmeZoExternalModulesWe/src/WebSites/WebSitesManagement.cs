/*
 * Manages the ".webapp" site description files and the site folders in the web-apps directory.
 * Sites and ChangePortInWebAppsFiles read every ".webapp" file through WebSiteInformation, and the
 * latter writes a new port back into each file. CopyAllTemplates deploys each template folder into
 * the web-apps directory and copies the XSP binaries into its bin folder. It then writes a
 * ".webapp" file that holds the configured port and the site's full path. The class derives from
 * MarshalByRefObject and returns a null lifetime lease.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Dravodor.JalmeZo.ExternalModules.WebXsp.IO;
using Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp;
using Dravodor.TemplateLibrary.IO;


namespace Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites
{
    class WebSitesManagement : MarshalByRefObject, IWebSitesManagement
    {
        private readonly PathLocator _PathLocator;
        private readonly WebConfiguration _WebConfiguration;
        /// <summary>
        /// Used both as the search pattern "*.webapp" and to build a template's description file
        /// name from its folder name.
        /// </summary>
        private const string WebAppFileExtension = ".webapp";
        
        public WebSitesManagement(WebConfiguration webConfiguration, PathLocator pathLocator)
        {
            _WebConfiguration = webConfiguration;
            _PathLocator = pathLocator;
        }

        public WebSiteInformation[] Sites
        {
            get
            {
                // Returns null, not an empty array, when the directory is missing. An empty array
                // means the directory exists but no file loaded.
                if (!Directory.Exists(_PathLocator.WebAppsDirectoryPath))
                {
                    return null;
                }

                var paths = Directory.GetFiles(_PathLocator.WebAppsDirectoryPath, "*" + WebAppFileExtension);

                var infs = new List<WebSiteInformation>();
                foreach (var p in paths)
                {
                    // A file that fails to load is traced and left out, so the result can hold
                    // fewer entries than there are files.
                    try
                    {
                        var item = new WebSiteInformation();
                        item.Load(p);
                        infs.Add(item);
                    }
                    catch (Exception ex)
                    {
                        TraceSources.Main.Instance.TraceError(ex.ToString());
                    }
                }
                return infs.ToArray();
            }
        }

        /// <summary>
        /// Меняет порт в файлах .webapp
        /// </summary>
        internal void ChangePortInWebAppsFiles(int port)
        {
            // A missing directory means there is nothing to update, and no error is raised.
            if (!Directory.Exists(_PathLocator.WebAppsDirectoryPath))
            {
                return;
            }

            var paths = Directory.GetFiles(_PathLocator.WebAppsDirectoryPath, "*" + WebAppFileExtension);

            foreach (var p in paths)
            {
                // Each file is loaded, changed and saved back to the same path on its own. A
                // failure on one file is traced and the rest are still updated.
                try
                {
                    var item = new WebSiteInformation();
                    item.Load(p);
                    item.Port = port;
                    item.Save(p);
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError(ex.ToString());
                }
            }
        }


        public void ChangeSiteSettings(WebSiteInformation webSiteInformation)
        {
            throw new NotSupportedException();
        }

        public void RemoveAllSites()
        {
            throw new NotSupportedException();
        }


        public void CopyAllTemplates()
        {
            // Each subfolder name of the templates directory is taken as a template name, e.g. a
            // folder "Portal" expects "Portal.webapp" beside it. Directory.GetDirectories throws
            // if the templates directory does not exist.
            var paths = Directory.GetDirectories(_PathLocator.WebAppsTemplatesDirectoryPath);

            foreach (var p in paths)
            {
                var webSiteTemplateName = Path.GetFileName(p);
                _CopyTemplateSite(webSiteTemplateName);
            }
        }
        

        /// <summary>
        /// Copies one template folder into the web-apps directory, adds the XSP binaries, and
        /// writes its ".webapp" file and, when present, its config file.
        /// </summary>
        private void _CopyTemplateSite(string templateName)
        {
            var webSiteTemplateFilePath = Path.Combine(_PathLocator.WebAppsTemplatesDirectoryPath, templateName + WebAppFileExtension);
            var webSiteTemplateFolderPath = Path.Combine(_PathLocator.WebAppsTemplatesDirectoryPath, templateName);
            var webSiteFilePath = Path.Combine(_PathLocator.WebAppsDirectoryPath, templateName + WebAppFileExtension);
            var webSiteFolderPath = Path.Combine(_PathLocator.WebAppsDirectoryPath, templateName);

            // A template folder with no matching ".webapp" file is skipped entirely, so nothing is
            // copied for it.
            if (!File.Exists(webSiteTemplateFilePath))
            {
                return;
            }

            // WebSiteUpdateManagement, built from both directories and the template name, supplies
            // the update method and the config file paths used below.
            var updateManagement = new WebSiteUpdateManagement(
                _PathLocator.WebAppsTemplatesDirectoryPath,
                _PathLocator.WebAppsDirectoryPath,
                templateName);
            var updateMethod = updateManagement.UpdateMethod;
            // When the site folder already exists, DoNothing leaves the site and its ".webapp"
            // untouched. Update deletes the folder first so the copy starts from an empty folder.
            // Any other method copies over the existing folder.
            if (Directory.Exists(webSiteFolderPath))
            {
                if (updateMethod == UpdateMethodType.DoNothing)
                {
                    return;
                }

                if (updateMethod == UpdateMethodType.Update)
                {
                    Directory.Delete(webSiteFolderPath, true);
                }
            }

            // Created here because no site may have been deployed yet.
            if (!Directory.Exists(_PathLocator.WebAppsDirectoryPath))
            {
                Directory.CreateDirectory(_PathLocator.WebAppsDirectoryPath);
            }

            DirectoryHelper.CopyDirectory(
                webSiteTemplateFolderPath,
                Path.Combine(_PathLocator.WebAppsDirectoryPath, templateName));

            // The XSP binaries go into the site's bin folder after the template content has been
            // copied.
            _CopyXSPInSiteFolder(webSiteFolderPath);

            // The template's description supplies the base values. The port comes from the shared
            // configuration and Path is made absolute from the deployed folder before
            // SaveUsingTemplate writes the result into the web-apps directory.
            var webSiteInformation = new WebSiteInformation();
            webSiteInformation.Load(webSiteTemplateFilePath);
            webSiteInformation.Port = _WebConfiguration.Port;
            webSiteInformation.Path = Path.GetFullPath(webSiteFolderPath);
            webSiteInformation.SaveUsingTemplate(webSiteTemplateFilePath, webSiteFilePath);

            // The config file is optional, and when the template has one it replaces the deployed
            // copy each time the template is applied.
            if (File.Exists(updateManagement.TemplateConfigPath))
            {
                File.Copy(updateManagement.TemplateConfigPath, (updateManagement.ConfigFilePath), true);
            }
        }

        private void _CopyXSPInSiteFolder(string webSiteFolderPath)
        {
            DirectoryHelper.CopyDirectory(
                _PathLocator.XSPDirectoryPath,
                Path.Combine(webSiteFolderPath, "bin"));
        }

        /// <summary>
        /// Необходимо, чтобы объект жил бесконечно
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
