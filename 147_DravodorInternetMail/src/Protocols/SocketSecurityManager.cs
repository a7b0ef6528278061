using System;
using System.Collections.Generic;
using System.Net;
using Dravodor.InternetMail.Protocols.AntiSpamFilters;

namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Limits the connections a server accepts: per host, in total, and from hosts whose recent
    /// sessions failed too often (those are refused as blacklisted for ConnectionInformationLifeTime).
    /// </summary>
    public class SocketSecurityManager : ISocketSecurityManager
    {
        private readonly Dictionary<IPAddress, int> _OpenConnections = new Dictionary<IPAddress, int>();
        private readonly Dictionary<IPAddress, List<DateTime>> _Failures = new Dictionary<IPAddress, List<DateTime>>();
        private int _TotalCount;

        public SocketSecurityManager()
        {
            MaxSessionCount = 10;
            MaxTotalSessionCount = 500;
            MaxFailedSessionCount = 10;
            ConnectionInformationLifeTime = 300000;
        }

        public int ConnectionInformationLifeTime { get; set; }

        /// <summary>Folders of the server's black and white lists, set once for all managers by the
        /// mail transport module's (182) POP3 channels; no check here reads them.</summary>
        public static string BlackListsPath { get; set; }

        public static string WhiteListPath { get; set; }

        public int MaxSessionCount { get; set; }

        /// <summary>The most connections open at once.</summary>
        public int MaxTotalSessionCount { get; set; }

        /// <summary>Failed sessions of a host, within the lifetime, after which it is refused.</summary>
        public int MaxFailedSessionCount { get; set; }

        public event EventHandler OnTotalSessionCountExceeded;

        public event EventHandler OnTotalSessionCountNearlyExceeded;

        public event EventHandler<ErrorEventArgs> OnError;

        /// <summary>
        /// Reaching the total limit raises OnTotalSessionCountExceeded; passing nine tenths of it
        /// raises OnTotalSessionCountNearlyExceeded (the connection is still accepted).
        /// </summary>
        public bool CanOpenConnection(EndPoint remoteEndPoint, out DeniedConnectionReasons deniedReason, out string errorMessage)
        {
            errorMessage = string.Empty;
            var ipEndPoint = remoteEndPoint as IPEndPoint;
            if (ipEndPoint == null)
            {
                deniedReason = DeniedConnectionReasons.UndefinedRemoteEndpoint;
                return false;
            }
            EventHandler raise = null;
            lock (this)
            {
                deniedReason = DeniedConnectionReasons.None;
                int open;
                _OpenConnections.TryGetValue(ipEndPoint.Address, out open);
                if (_RecentFailures(ipEndPoint.Address) >= MaxFailedSessionCount)
                {
                    deniedReason = DeniedConnectionReasons.BlackListedAddress;
                }
                else if (open >= MaxSessionCount)
                {
                    deniedReason = DeniedConnectionReasons.MaximumHostConnectionsCountExceeded;
                }
                else if (_TotalCount >= MaxTotalSessionCount)
                {
                    deniedReason = DeniedConnectionReasons.TotalSessionCountExceeded;
                    raise = OnTotalSessionCountExceeded;
                }
                else
                {
                    _OpenConnections[ipEndPoint.Address] = open + 1;
                    _TotalCount++;
                    if (_TotalCount * 10 > MaxTotalSessionCount * 9)
                    {
                        raise = OnTotalSessionCountNearlyExceeded;
                    }
                }
            }
            if (raise != null)
            {
                raise(this, EventArgs.Empty);
            }
            return deniedReason == DeniedConnectionReasons.None;
        }

        public void CloseConnection(EndPoint remoteEndPoint, ConnectionCloseState closeState, out string errorMessage)
        {
            errorMessage = string.Empty;
            var ipEndPoint = remoteEndPoint as IPEndPoint;
            if (ipEndPoint == null)
            {
                errorMessage = "Connection without a remote end point cannot be closed.";
                return;
            }
            lock (this)
            {
                int open;
                if (!_OpenConnections.TryGetValue(ipEndPoint.Address, out open))
                {
                    errorMessage = string.Format("No open connection from {0} is registered.", ipEndPoint.Address);
                    return;
                }
                if (open <= 1)
                {
                    _OpenConnections.Remove(ipEndPoint.Address);
                }
                else
                {
                    _OpenConnections[ipEndPoint.Address] = open - 1;
                }
                _TotalCount--;
                if (closeState == ConnectionCloseState.Fail)
                {
                    List<DateTime> failures;
                    if (!_Failures.TryGetValue(ipEndPoint.Address, out failures))
                    {
                        _Failures[ipEndPoint.Address] = failures = new List<DateTime>();
                    }
                    failures.Add(DateTime.UtcNow);
                }
            }
        }

        private int _RecentFailures(IPAddress address)
        {
            List<DateTime> failures;
            if (!_Failures.TryGetValue(address, out failures))
            {
                return 0;
            }
            DateTime oldest = DateTime.UtcNow.AddMilliseconds(-ConnectionInformationLifeTime);
            failures.RemoveAll(time => time < oldest);
            return failures.Count;
        }

        public void Dispose()
        {
            lock (this)
            {
                _OpenConnections.Clear();
                _Failures.Clear();
                _TotalCount = 0;
            }
        }
    }
}
