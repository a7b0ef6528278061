using System;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.InternetMail.POP3.Server
{
    /// <summary>
    /// The mailbox of a signed-in POP3 session, supplied by the server's host.
    /// </summary>
    public interface IPOP3SessionSite : IDisposable
    {
        /// <summary>The login the host resolved, if any.</summary>
        string Login { get; }

        int MessagesCount { get; }

        long TotalMessagesSize { get; }

        IEnumerable<POP3Message> Messages { get; }

        /// <summary>The message, or null when there is none or it is marked for deletion.</summary>
        POP3Message GetMessage(int messageNr);

        /// <summary>The headers and the first lines of the body; null or empty when there is no such message.</summary>
        string GetMessageTopLines(int messageNr, int numberOfLines);

        void WriteMessageData(int messageNr, Stream messageData);

        /// <summary>Marks the message for deletion; false when there is no such message.</summary>
        bool DeleteMessage(int messageNr);

        void RollbackChanges();

        void CommitChanges();
    }
}
