/*
 * Produces a connection string for an embedded MySQL instance on the first TCP port from 3306
 * upward that is neither listed in another instance's configuration nor currently bound on this
 * machine. Ports are gathered from my.ini files under the Instances folder of the given server
 * path and of two install paths read from the registry. Each candidate port is then test-bound
 * with a TcpListener. For port 3306 the fixed template is returned unchanged; any other port is
 * appended as a Port parameter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template
{
    public class MySQLConnectionStringCreator
    {
        private const string MYSQL_CONNECTION_STRING_TEMPLATE = "Server=127.0.0.1; Database=JalmeZo; User Id=root; Password=; Embedded=true";

        public MySQLConnectionStringCreator()
        {
        }

        public String GetConnectionString(String serverPath)
        {
            // Used as a set: only the keys matter, and every value stays null.
            Dictionary<Int32, Object> usedPorts = new Dictionary<Int32, Object>();

            this._GetUsedPorts(usedPorts, serverPath);

            // Registry.GetValue returns null when the key is missing, and the cast yields null for
            // a non-string value; in both cases the scan is skipped.
            String installPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\DRAVODOR\\JalmeZo Application Server", "InstallPath", null) as String;
            
            if (!String.IsNullOrWhiteSpace(installPath) && Directory.Exists(installPath))
            {
                this._GetUsedPorts(usedPorts, installPath);
            }
            
            String raltevanPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\DRAVODOR\\RalteVan\\Path", "RalteVan Application Server", null) as String;

            if (!String.IsNullOrWhiteSpace(raltevanPath))
            {
                this._GetUsedPorts(usedPorts, raltevanPath);
            }

            Int32 port = 3306;
            Int32 result = 0;

            // Example: if my.ini files list 3306 and 3307 and nothing else is listening, both are
            // skipped and the loop stops at 3308.
            for (result = port; result < 10000; result++)
            {
                if (!usedPorts.ContainsKey(result) && !this._IsPortUsedBySystem(result))
                {
                    break;
                }
            }
            
            if (result == 0)
            {
                throw new ApplicationException("Unable to detect port for MySQL");
            }

            String connectionString = MYSQL_CONNECTION_STRING_TEMPLATE;
            
            if (result != 3306)
            {
                // Example: a result of 3308 gives the template followed by "; Port=3308".
                connectionString = String.Format("{0}; Port={1}", connectionString, result);
            }

            return connectionString;
        }

        private Boolean _IsPortUsedBySystem(Int32 port)
        {
            try
            {
                // Binding on all interfaces detects a port that is in use on any of them; the
                // listener is stopped at once, so the port is free again.
                TcpListener listener = new TcpListener(IPAddress.Any, port);

                listener.Start();
                listener.Stop();

                return false;
            }
            catch
            {
            }

            // Any exception from construction or Start counts as "used", not only socket errors.
            return true;
        }

        #region Auxiliary methods

        private void _GetUsedPorts(Dictionary<Int32, Object> usedPorts, String serverPath)
        {
            String instancesDirectory = Path.Combine(serverPath, "Instances");

            if (!Directory.Exists(instancesDirectory))
            {
                return;
            }

            DirectoryInfo d = new DirectoryInfo(instancesDirectory);
            
            foreach (DirectoryInfo info in d.GetDirectories())
            {
                // Each subdirectory of Instances is treated as one instance with its own my.ini;
                // directories without that file are skipped.
                String myini = Path.Combine(Path.Combine(instancesDirectory, info.Name), "my.ini");
                
                if(File.Exists(myini))
                {
                    using (Stream stream = File.Open(myini, FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(stream))
                        {
                            String data = streamReader.ReadToEnd();
                            String pattern = "port=(\\d+)";
                            MatchCollection matches = Regex.Matches(data, pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                            
                            if (matches.Count == 0)
                            {
                                continue;
                            }
                            
                            try
                            {
                                // Only the first match in a file counts; a number too large for
                                // Int32 makes the conversion throw, and that file then adds
                                // nothing.
                                usedPorts[Convert.ToInt32(matches[0].Groups[1].Value)] = null;
                            }
                            catch
                            { 
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
