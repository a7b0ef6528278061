/*
 * Decides which TCP port an instance's XSP server may use. CanUsePort accepts the port already
 * saved in this instance's web config. Otherwise it rejects ports saved by any instance folder and
 * ports that _IsPortUsedBySystem reports. GetPortForCurrentInstance returns the saved port, or
 * scans upward from 5050 for the first free one. Ports are read with
 * WebConfiguration.LoadPortFromConfiguration, and -1 stands for an instance that has no web config
 * file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

using Dravodor.JalmeZo.ExternalModules.WebXsp.IO;
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
    class XspPortsManagement
    {
        /// <summary>
        /// Ports in this list always count as used, before any bind test is made.
        /// </summary>
        private readonly static int[] _ChromeRestrictedPorts = new int[] { 1, 7, 9, 11, 13, 15, 17, 19, 20, 21, 22, 23, 25, 37, 42, 43, 53, 77, 79, 87, 95, 101, 102, 103, 104, 109, 110, 111, 113, 115, 117, 119, 123, 135, 139, 143, 179, 389, 465, 512, 513, 514, 515, 526, 530, 531, 532, 540, 556, 563, 587, 601, 636, 993, 995, 2049, 3659, 4045, 6000, 6665, 6666, 6667, 6668, 6669, 65535 };

        public const int XSPDefaultPort = 5050;

        private PathLocator _PathLocator;

        public XspPortsManagement(PathLocator pathLocator)
        {
            _PathLocator = pathLocator;
        }

        public bool CanUsePort(int port)
        {
            TraceSources.Main.Instance.TraceInformation(string.Format("CanUsePort - start, port={0}", port));
            // The instance's own saved port is accepted at once, since its own running server may
            // hold it and fail the bind test below.
            if (_GetPort(_PathLocator.WebConfigPath) == port)
            {
                string message = string.Format("CanUsePort - currentPort == port {0}, return true", port);
                TraceSources.Main.Instance.TraceInformation(message);
                return true;
            }

            // checking for our bussines ports
            var usedPorts = _GetUsedPorts();
            // A port saved by any instance folder is taken, whether or not that instance is
            // running.
            if (usedPorts.ContainsKey(port))
            {
                string message = string.Format("CanUsePort - ports.ContainsKey({0}), return false", port);
                TraceSources.Main.Instance.TraceInformation(message);
                return false;
            }

            // checking for global system ports
            if (_IsPortUsedBySystem(port))
            {
                string message = string.Format("CanUsePort - _IsPortUsedBySystem({0}), return false", port);
                TraceSources.Main.Instance.TraceInformation(message);
                return false;
            }
            TraceSources.Main.Instance.TraceInformation(string.Format("CanUsePort - port={0} return true", port));
            return true;
        }

        public int GetPortForCurrentInstance()
        {
            TraceSources.Main.Instance.TraceInformation("GetPortForCurrentInstance - start");

            // checking for undefined ports (-1)
            int port = _GetPort(_PathLocator.WebConfigPath);
            // A saved port is returned without checking whether it is still free.
            if (port != -1)
            {
                TraceSources.Main.Instance.TraceInformation(string.Format("GetPortForCurrentInstance - (port != -1) return port={0}", port));
                return port;
            }

            // checking for our bussines ports
            var usedPorts = _GetUsedPorts();
            // Scans 5050 through 6049. E.g. with 5050 saved by another instance and 5051 bound by
            // some process, the result is 5052.
            for (port = XSPDefaultPort; port < 6050; port++)
            {
                if (usedPorts.ContainsKey(port))
                {
                    TraceSources.Main.Instance.TraceInformation(string.Format("GetPortForCurrentInstance - (found in used ports) port={0}, continue", port));
                    continue;
                }

                // checking for global system ports
                if (_IsPortUsedBySystem(port))
                {
                    continue;
                }

                TraceSources.Main.Instance.TraceInformation(string.Format("GetPortForCurrentInstance - (for) return port={0}", port));
                return port;
            }
            // If all 1000 candidates are taken, 5050 is returned even though it was found busy.
            TraceSources.Main.Instance.TraceInformation(string.Format("GetPortForCurrentInstance - return XSPDefaultPort=={0}", XSPDefaultPort));
            return XSPDefaultPort;
        }

        /// <summary>
        /// A port counts as used when it is in the restricted list or when binding a TCP socket to
        /// it on all IPv4 addresses fails. The socket is disposed right after the test, which
        /// releases the port. Any SocketException counts as used.
        /// </summary>
        private static bool _IsPortUsedBySystem(int port)
        {
            if (_ChromeRestrictedPorts.Any(item => item == port))
            {
                return true;
            }

            // Trying to bind a socket to the port: if binding fails, the port is occupied
            IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Any, port);
            using (Socket socket = new Socket(ipEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    socket.Bind(ipEndPoint);
                }
                catch (SocketException)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Builds a set of the ports saved in the web config of each folder in the instances
        /// directory. Folders without the file are skipped, and equal ports collapse into one key.
        /// The set is empty when the directory is missing or has no subfolders.
        /// </summary>
        private Dictionary<int, object> _GetUsedPorts()
        {
            var ports = new Dictionary<int, object>();

            if (!Directory.Exists(_PathLocator.InstancesDirectoryPath))
            {
                return ports;
            }

            var directories = Directory.GetDirectories(_PathLocator.InstancesDirectoryPath);
            if (directories == null || directories.Length == 0)
            {
                return ports;
            }

            foreach (var instanceFolder in directories)
            {
                var configPath = _PathLocator.GetInstanceWebConfigFileName(instanceFolder);
                if (File.Exists(configPath))
                {
                    ports[WebConfiguration.LoadPortFromConfiguration(configPath)] = null;
                }
            }
            return ports;
        }


        private int _GetPort(string webConfigPath)
        {
            // Returns -1 when the file does not exist, which GetPortForCurrentInstance treats as
            // no port assigned yet.
            if (File.Exists(webConfigPath))
            {
                return WebConfiguration.LoadPortFromConfiguration(webConfigPath);
            }
            return -1;
        }
    }
}
