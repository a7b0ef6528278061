using System.Collections.Generic;
using System.IO;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Protocols.TCP.Node;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// The events of an SMTP client session: the host to reach, credentials, the next command, the
    /// message data and the server's replies.
    /// </summary>
    public interface ISmtpClientCallback : ITcpNodeCallback<ISmtpClientSession>
    {
        void OnCreateSession(ISmtpClientSession session, out string hostname, out string fqdn);

        string GetUserLogin(ISmtpClientSession session);

        string GetUserPassword(ISmtpClientSession session);

        AuthenticationType GetUserAuthenticationType(ISmtpClientSession session);

        void OnEhloReceived(ISmtpClientSession session);

        void OnRequest(ISmtpClientSession session, out SmtpClientRequest request);

        void OnRcptResponse(ISmtpClientSession session, string text, int code);

        /// <summary>Writes the message data, ending with the terminating dot line, to the stream.</summary>
        void OnMessage(ISmtpClientSession session, Stream messageData);

        void OnVerify(ISmtpClientSession session, bool isValid, bool isLocal);

        void OnExpand(ISmtpClientSession session, IEnumerable<string> addresses);

        void OnError(ISmtpClientSession session, SmtpClientState state, string text, int code);
    }
}
