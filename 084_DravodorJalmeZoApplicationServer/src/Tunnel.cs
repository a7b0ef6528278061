using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    /// <summary>
    /// Represents tunnel implemented as separated process
    /// </summary>
    public class Tunnel
    {
        /// <summary>
        /// The exact string the tunnel was started with; it is the key in _StartedTunnels and is
        /// removed from it on close or exit.
        /// </summary>
        private String _TunnelString;
        private Process _Process;
        private volatile Boolean _Exited;

        private static Dictionary<String, Tunnel> _StartedTunnels = new Dictionary<String, Tunnel>();

        /// <summary>
        /// Starts the process at once and registers it under its string. Callers go through Create,
        /// which holds the type lock, so two equal strings never start two processes.
        /// </summary>
        private Tunnel(String tunnelString)
        {
            // create process
            this._TunnelString = tunnelString;

            // split into executable name and arguments
            Int32 index = -1;
            // Splits at the first space outside double quotes, and the quotes are kept. Example:
            // "a b.exe" -x 1 gives file name "a b.exe" with its quotes and arguments -x 1.
            Boolean quoted = false;
            for (Int32 i = 0; i < tunnelString.Length; i++)
            {
                if (tunnelString[i] == '"')
                    quoted = !quoted;
                else if (tunnelString[i] == ' ' && !quoted)
                {
                    index = i;
                    break;
                }
            }
            String fileName;
            String arguments;
            // With no unquoted space, the whole string is the executable and there are no
            // arguments.
            if (index == -1)
            {
                fileName = tunnelString;
                arguments = String.Empty;
            }
            else
            {
                fileName = tunnelString.Remove(index);
                // Substring keeps the separating space and any spaces after it; TrimStart drops
                // them.
                arguments = tunnelString.Substring(index).TrimStart(' ');
            }

            ProcessStartInfo psi = new ProcessStartInfo(fileName, arguments);
            {
                // process parameters
                psi.CreateNoWindow = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                // ErrorDialog only takes effect with UseShellExecute set, so a failed start shows
                // the system error dialog.
                psi.ErrorDialog = true;
                psi.UseShellExecute = true;
                _Process = Process.Start(psi);
                // subscribe to process exit event
                _Process.EnableRaisingEvents = true;
                // Exited fires only because EnableRaisingEvents is set above. The handler removes
                // the table entry and marks the tunnel exited.
                _Process.Exited += new EventHandler(this.Process_Exited);
            }

            // add tunnel to dictionary
            lock (typeof(Tunnel))
                _StartedTunnels.Add(tunnelString, this);
        }

        /// <summary>
        /// Closes created process
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Process was not created or was unexpectedly closed</exception>
        public void Close()
        {
            // The table entry is removed after the instance lock is released. This keeps the
            // type-then-instance lock order used by the process-exit handler, which calls Close
            // while holding the type lock.
            Boolean remove = false;
            lock(this)
            {
                // Null after an earlier Close or after the process ended on its own, so a second
                // Close throws.
                if (_Process == null)
                    throw new InvalidOperationException();
                // If the process has already exited, nothing is removed here; Process_Exited does
                // that.
                if (!_Process.HasExited)
                {
                    // Turned off first so that ending the process here does not also run
                    // Process_Exited.
                    _Process.EnableRaisingEvents = false;
                    try
                    {
                        // Asks for a normal close and waits 1000 ms, then kills the process.
                        // Errors from these calls are swallowed so the tunnel is still marked
                        // closed.
                        _Process.CloseMainWindow();
                        if (!_Process.WaitForExit(1000))
                            _Process.Kill();
                    }
                    catch { }

                    _Exited = true;
                    _Process.Dispose();
                    _Process = null;

                    remove = true;
                }
            }

            // remove closed tunnel from dictionary
            if (remove)
                lock (typeof(Tunnel))
                    _StartedTunnels.Remove(_TunnelString);
        }

        private void Process_Exited(object sender, EventArgs e)
        {
            // remove closed tunnel from dictionary
            lock (typeof(Tunnel))
                _StartedTunnels.Remove(_TunnelString);

            // set state
            lock (this)
            {
                if (_Process != null)
                    _Process.Dispose();
                _Process = null;
            }
            // Volatile so WaitForSetup sees the change without taking a lock.
            _Exited = true;
        }

        /// <summary>
        /// Provides time while tunnel is setting up
        /// </summary>
        public void WaitForSetup(FD.IAccessRoot accessRoot)
        {
            // wait for while tunnel is setting up
            Boolean created = false;
            Exception error = null;
            // Up to 10 pings with a pause of 1000 ms between them; the first ping that returns
            // counts as setup done.
            for (Int32 i = 0; i < 10; i++)
            {
                if (i > 0)
                    Thread.Sleep(1000);

                if (_Exited)
                    break;

                try
                {
                    accessRoot.Ping();
                }
                catch (ThreadAbortException)
                {
                    // A thread abort is passed on rather than counted as a failed ping.
                    throw;
                }
                catch (Exception e)
                {
                    // Only the last failure is kept; it becomes the inner exception of the timeout
                    // error.
                    error = e;
                    continue;
                }

                created = true;
                break;
            }

            // check for exceptions
            if (created == false)
            {
                // A process that ended takes priority in the message, even if pings also failed.
                if (_Exited)
                    throw new ApplicationException(Resource.TunnelChannelInstallingFailed_UnexpectedProcessEnd);
                else
                    throw new ApplicationException(Resource.TunnelChannelInstallingFailed_TooMachTime, error);
            }
        }

        static Tunnel()
        {
            // Hooked once per AppDomain so started tunnel processes are closed when the client
            // exits.
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
        }

        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            lock (typeof(Tunnel))
            {
                // Iterates a copy because Close removes entries from the same table.
                foreach (KeyValuePair<String, Tunnel> item in new List<KeyValuePair<String, Tunnel>>(_StartedTunnels))
                    try
                    {
                        item.Value.Close();
                    }
                    catch (InvalidOperationException) { } // ignore exception
                _StartedTunnels.Clear();
            }
        }

        /// <summary>
        /// Creates Tunnel instance
        /// </summary>
        /// <param name="tunnelString">String containing subprocess name and output parameters</param>
        /// <returns>Reference to created Tunnel instance</returns>
        public static Tunnel Create(String tunnelString)
        {
            lock (typeof(Tunnel))
            {
                Tunnel sameTunnel;
                // An exact, case-sensitive match returns the running tunnel instead of starting
                // another process.
                if (_StartedTunnels.TryGetValue(tunnelString, out sameTunnel))
                    return sameTunnel;

                return new Tunnel(tunnelString);
            }
        }

        /// <summary>
        /// Creates Tunnel instance
        /// </summary>
        /// <param name="parsedConnectionString">The collection, containing information about the JalmeZo server. A reference to this parameter is stored in a Tunnel instance field.</param>
        /// <returns>Reference to created Tunnel instance</returns>
        public static Tunnel Create(StringDictionary parsedConnectionString)
        {
            // StringDictionary keys are case-insensitive; a missing key gives null.
            String tunnelString = parsedConnectionString[ConnectionStringKeys.Tunnel];
            
            if (String.IsNullOrEmpty(tunnelString))
                return null;

            // The key is removed from the caller's collection, so a second call with the same
            // collection returns null.
            parsedConnectionString.Remove(ConnectionStringKeys.Tunnel);
            return Tunnel.Create(tunnelString);
        }

        /// <summary>
        /// Contains the attribute names in connection string
        /// </summary>
        public static class ConnectionStringKeys
        {
            /// <summary>
            /// Accepts the subprocess executable path and startup parameters
            /// </summary>
            public const String Tunnel = "Tunnel";
        }
    }
}
