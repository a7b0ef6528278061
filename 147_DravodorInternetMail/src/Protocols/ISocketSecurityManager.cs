using System;
using System.Net;
using Dravodor.InternetMail.Protocols.AntiSpamFilters;

namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Decides which incoming connections a server accepts.
    /// </summary>
    public interface ISocketSecurityManager : IDisposable
    {
        /// <summary>How long, in milliseconds, failed connections of a host are remembered.</summary>
        int ConnectionInformationLifeTime { get; set; }

        /// <summary>The most connections one host may hold open.</summary>
        int MaxSessionCount { get; set; }

        event EventHandler OnTotalSessionCountExceeded;

        event EventHandler OnTotalSessionCountNearlyExceeded;

        event EventHandler<ErrorEventArgs> OnError;

        /// <summary>Registers the connection when it may be opened.</summary>
        bool CanOpenConnection(EndPoint remoteEndPoint, out DeniedConnectionReasons deniedReason, out string errorMessage);

        /// <summary>Releases a connection registered by CanOpenConnection.</summary>
        void CloseConnection(EndPoint remoteEndPoint, ConnectionCloseState closeState, out string errorMessage);
    }
}
