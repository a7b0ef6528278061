/*
 * Chooses which application server configuration file applies to the session's instance and reads
 * the IIOP channel port from it through ConfiguratorReader. Port is 0 until LoadConfiguration has
 * run. After that it holds the reader's result, where -1 means no usable port was found.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using System.IO;
using System.Diagnostics;

namespace Dravodor.WebClient.Configurator.JalmeZo
{
    internal class JalmeZoServerConfigurationInformation
    {
        #region Fields

        #region _Session

        private readonly ISession _Session;

        #endregion

        #region _TraceSource

        private readonly TraceSource _TraceSource;

        #endregion


        #endregion

        #region Constructors

        public JalmeZoServerConfigurationInformation(ISession session, TraceSource traceSource)
        {
            _Session = session;
            _TraceSource = traceSource;
        }

        #endregion

        #region ConfigurationFilePath

        private string ConfigurationFilePath
        {
            get
            {
               // Slashes are trimmed from both ends before a culture-sensitive, case-sensitive
               // comparison. "C:\Server\" and "C:\Server" match and select the executable's own
               // config file. "c:\server" and "C:\Server" do not match, so App.config is used.
               if (string.Compare(_Session.ServerSettings.ApplicationServerFolderPath.Trim('\\', '/'),
                                  _Session.ServerSettings.InstanceFolderPath.Trim('\\', '/')) == 0)
               {
                   return Path.Combine(_Session.ServerSettings.InstanceFolderPath, "JalmeZo Application Server.exe.config");
               }

               return Path.Combine(_Session.ServerSettings.InstanceFolderPath, "App.config");
            }
        }

        #endregion

        #region LoadConfiguration()

        /// <summary>
        /// Reading happens here and not in the constructor, so callers must call this before
        /// reading Port.
        /// </summary>
        public void LoadConfiguration()
        {
            string cnfFilePath = ConfigurationFilePath;

            ConfiguratorReader reader = new ConfiguratorReader(cnfFilePath, _TraceSource);

            Port = reader.Port;

            if (_TraceSource != null)
                _TraceSource.TraceInformation("JalmeZoServerConfigurationInformation.LoadConfiguration. " +
                                              "ConfigurationFilePath = {0}, Port = {1}", cnfFilePath, Port);
        }

        #endregion

        #region Port

        public int Port { get; private set; }

        #endregion
    }
}
