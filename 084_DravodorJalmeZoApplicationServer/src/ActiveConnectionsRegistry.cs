/*
 * Keeps each user session that Connector hands over, pings every one once a minute, drops a
 * session after ten failed pings in a row, and destroys the sessions still held when the process
 * exits. The dictionary itself serves as the lock. The timer callback and the exit handler copy it
 * under that lock and then make their remote calls outside it, so slow calls never hold up Add.
 * The copy shares the AdvancedSessionInformation objects with the live dictionary, so error counts
 * changed while walking the copy persist.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    public static class ActiveConnectionsRegistry
    {
        static Dictionary<FD.IUserSession, AdvancedSessionInformation> _Registry;
        static Timer _Timer;

        internal static void Add(FD.IUserSession userSession)
        {
            lock (_Registry)
            {
                // Adding a session that is already held replaces its entry and so restarts its
                // failure count at zero.
                _Registry[userSession] = new AdvancedSessionInformation();
            }
        }

        /// <summary>
        /// Only the ping timer removes entries; no caller outside this class can.
        /// </summary>
        static void Remove(FD.IUserSession userSession)
        {
            lock (_Registry)
            {
                _Registry.Remove(userSession);
            }
        }

        static ActiveConnectionsRegistry()
        {
            _Registry = new Dictionary<FD.IUserSession, AdvancedSessionInformation>(FD_IUserSessionEqualityComparer.Instance);
            // The first ping runs one minute after the class is first used, then every minute
            // after that.
            _Timer = new Timer(_PingTimerProcedure, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
            AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
        }

        [System.Diagnostics.DebuggerHidden]
        static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            _Timer.Dispose();

            Dictionary<FD.IUserSession, AdvancedSessionInformation> registry;

            lock (_Registry)
            {
                registry = new Dictionary<FD.IUserSession, AdvancedSessionInformation>(_Registry, FD_IUserSessionEqualityComparer.Instance);
            }

            // Watchdog: if destroying the sessions below has not let the process end within 30
            // seconds, the callback logs an error and forces exit code 1.
            _Timer = new Timer(_TimeoutTimerProcedure, null, 30 * 1000, int.MaxValue - 3);

            foreach (KeyValuePair<FD.IUserSession, AdvancedSessionInformation> entry in registry)
            {
                var userSession = entry.Key;

                try
                {
                    // Failures are swallowed so that one unreachable session does not stop the
                    // rest from being destroyed.
                    userSession.Destroy();
                }
                catch { }
            }
        }

        static void _TimeoutTimerProcedure(object state)
        {
            TraceSource.Instance.TraceError(string.Format(Resource.ApplicationNotAbleShutdownForAWhile, ProductName.Name));
            Environment.Exit(1);
        }

        [System.Diagnostics.DebuggerHidden]
        static void _PingTimerProcedure(object state)
        {
            Dictionary<FD.IUserSession, AdvancedSessionInformation> registry;

            lock (_Registry)
            {
                registry = new Dictionary<FD.IUserSession, AdvancedSessionInformation>(_Registry, FD_IUserSessionEqualityComparer.Instance);
            }

            foreach (KeyValuePair<FD.IUserSession, AdvancedSessionInformation> entry in registry)
            {
                FD.IUserSession userSession = entry.Key;
                AdvancedSessionInformation sessionData = entry.Value;

                try
                {
                    userSession.Ping();
                    sessionData.ErrorCount = 0;
                }
                catch
                {
                    sessionData.ErrorCount++;

                    // Example: a session that fails ten pings in a row, about ten minutes, is
                    // removed; a single success in between resets the count.
                    if (sessionData.ErrorCount >= 10)
                    {
                        Remove(userSession);
                    }
                }
            }
        }

        class AdvancedSessionInformation
        {
            public int ErrorCount;
        }

        class FD_IUserSessionEqualityComparer : IEqualityComparer<FD.IUserSession>
        {
            public static readonly FD_IUserSessionEqualityComparer Instance = new FD_IUserSessionEqualityComparer();
            /// <summary>
            /// Identity is reference equality on the session object; equal references share one
            /// remoting URI, so they also hash alike.
            /// </summary>
            public bool Equals(FD.IUserSession x, FD.IUserSession y)
            {
                return x == y;
            }

            public int GetHashCode(FD.IUserSession obj)
            {
                // Each session must be a MarshalByRefObject or this cast throws; an object without
                // a URI hashes to 0.
                string uri = System.Runtime.Remoting.RemotingServices.GetObjectUri((MarshalByRefObject)(object)obj);

                if (uri == null)
                    return 0;

                return uri.GetHashCode();
            }
        }
    }
}
