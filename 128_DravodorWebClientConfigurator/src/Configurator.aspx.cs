/*
 * Copies the application server's remoting port into the web client's configuration file, together
 * with this machine's host name. Configure reads the port through
 * JalmeZoServerConfigurationInformation and stops without touching the web configuration when the
 * result is -1. Otherwise it loads the current settings with WebClientConfigurator, assigns the
 * port and host name, and saves. Because loading comes before the assignments, the configurator's
 * change tracking compares against the file's values and skips the write when nothing differs.
 */
using System;
using System.Net;
using System.Diagnostics;
using Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.WebClient.Configurator.JalmeZo;
using Dravodor.WebClient.Configurator.WebClient;

namespace Dravodor.WebClient.Configurator
{
    public class WebSiteConfiguration : IWebSiteConfiguration
    {
        private TraceSource _TraceSource;

        /// <summary>
        /// Creates a default source only when none is held. Configure overwrites the field first,
        /// so passing a null traceSource falls back to a new default here.
        /// </summary>
        private TraceSource TraceSource
        {
            get
            {
                if (_TraceSource != null) return _TraceSource;
                _TraceSource = new TraceSource("WebSiteConfiguration");
                return _TraceSource;
            }
        }

        public void Configure(ISession session, TraceSource traceSource)
        {
            _TraceSource = traceSource;

            TraceSource.TraceInformation("Configure. Start");

            int jalmeZoServerPort = _GetJalmeZoServerPort(session);
            if (jalmeZoServerPort == -1)
            {
                TraceSource.TraceInformation("Configure. JalmeZoServerPort = -1. End");
                return;
            }
            
            WebClientConfigurator configurator = new WebClientConfigurator(session, TraceSource);
            // Must run before the property assignments below, because loading resets the change
            // tracking and would discard them.
            configurator.LoadSettings();
            
            int curJalmeZoServerPort = configurator.JalmeZoServerPort;
            TraceSource.TraceInformation("Configure. Current JalmeZo Port in settings = {0}, " +
                "current JalmeZo server port = {1}.", curJalmeZoServerPort, jalmeZoServerPort);

            configurator.JalmeZoServerPort = jalmeZoServerPort;
            configurator.JalmeZoServerMachineName = _GetHostName();
            configurator.SaveSettings();

            TraceSource.TraceInformation("Configure. End");
        }

        private int _GetJalmeZoServerPort(ISession session)
        {
            JalmeZoServerConfigurationInformation jalmeZoInformation
                = new JalmeZoServerConfigurationInformation(session, TraceSource);
            jalmeZoInformation.LoadConfiguration();

            return jalmeZoInformation.Port;
        }

        /// <summary>
        /// Tries the DNS host name of this machine, then Environment.MachineName if that throws,
        /// then "localhost" if both fail.
        /// </summary>
        private string _GetHostName()
        {
            try
            {
                return Dns.GetHostEntry(Dns.GetHostName()).HostName;
            }
            catch
            {
                try
                {
                    return Environment.MachineName;
                }
                catch
                {
                }
            }

            return "localhost";
        }
    }
}
