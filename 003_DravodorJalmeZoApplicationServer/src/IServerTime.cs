using System;

namespace Dravodor.JalmeZo.ApplicationServer
{
    public interface IServerTime
    {
        /// <summary>
        /// This is the server clock in UTC. Clients use it instead of their local clock so
        /// timestamps agree across machines.
        /// </summary>
        DateTime UTCTime { get; }
    }
}
