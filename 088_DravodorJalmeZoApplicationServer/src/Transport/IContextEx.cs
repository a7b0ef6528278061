using System;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

using FD = Dravodor.JalmeZo;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{
    /// <summary>
    /// Defines extended external module provider's context of message transporting
    /// </summary>
    public interface IContextEx : Reporting.IContext, FD.XInterface, FD.IPingable, Ch.Elca.Iiop.Idl.IIdlEntity, IDisposable
    {
        /// <summary>
        /// Determines whether the current transport support embedded message transfer
        /// </summary>
        bool SupportEmbeddedMessageTransfer { get; }
    }
}
