/*
 * Works out the base web site URL used in notification links. It reads the configured web server
 * value and the add-link-even-when-shut-down flag from the library object. With the flag set, it
 * returns the configured value or null. Otherwise it requires the WebXsp module, prefers the
 * configured value, and builds a URL from the server's host, protocol and port.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.WebXsp.IIS;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.WebSite
{
    internal class WebSiteURL : IWebSiteURL
    {
        #region Private members...

        private ISession _Session;

        #endregion

        #region Constructor...

        public WebSiteURL(ISession session)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
        }

        #endregion

        #region Methods...

        public string GetWebSiteURL()
        {
            try
            {
                var wholeProps = _Session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID, new TPropertyTag[] { Library.Attributes.WebServer.Tag, Library.Attributes.AddWebLinkEvenWebServerIsShutdown.Tag });
                // Null means the library properties could not be read; a null base URL makes the
                // email go out without a link.
                if(wholeProps == null)
                {
                    return null;
                }

                bool addLink = false;
                string webServerValue = null;

                // Both entries are tag-checked, so a value that does not come back leaves
                // webServerValue null and addLink false.
                if(wholeProps[0].PropertyTag.IsEquals(Library.Attributes.WebServer.Tag))
                {
                    webServerValue = wholeProps[0].Value.GetstrVal();
                }

                if(wholeProps[1].PropertyTag.IsEquals(Library.Attributes.AddWebLinkEvenWebServerIsShutdown.Tag))
                {
                    addLink = wholeProps[1].Value.GetbVal();
                }

                // With the flag set the WebXsp module is not consulted, so the configured value is
                // returned whether or not that module is present.
                if(addLink == true)
                {
                    if(!string.IsNullOrEmpty(webServerValue))
                    {
                        return webServerValue;
                    }      

                    return null;
                }

                IWebSiteManagement websiteManager = (IWebSiteManagement)_Session.ExternalModulesManager.GetExternalModuleInterface("WebXsp", typeof(IWebSiteManagement).FullName);
                // Without the WebXsp interface no URL is produced, even if a web server value is
                // configured.
                if(websiteManager == null)
                {
                    return null;
                }

                if(!string.IsNullOrEmpty(webServerValue))
                {
                    return webServerValue;
                }

                string url = string.Empty;

                string hostName = websiteManager.ServerConfiguration.HostName;
                if(websiteManager.ServerConfiguration.UseHTTPS == true)
                {
                    if(websiteManager.ServerConfiguration.Port == 443)
                        url = string.Format("https://{0}/", websiteManager.ServerConfiguration.HostName);
                    else
                        url = string.Format("https://{0}:{1}/", websiteManager.ServerConfiguration.HostName, websiteManager.ServerConfiguration.Port);
                }
                else
                {
                    if(websiteManager.ServerConfiguration.Port == 80)
                        url = string.Format("http://{0}/", websiteManager.ServerConfiguration.HostName);
                    else
                        url = string.Format("http://{0}:{1}/", websiteManager.ServerConfiguration.HostName, websiteManager.ServerConfiguration.Port);
                }

                return url;
            }
            catch(Exception)
            {
                // Any exception yields an empty string rather than null; either one makes the
                // caller leave the link out.
                return string.Empty;
            }
        }

        #endregion
    }
}
