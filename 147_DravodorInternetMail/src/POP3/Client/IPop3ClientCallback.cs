using System.Collections.Generic;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Protocols.TCP.Node;

namespace Dravodor.InternetMail.POP3.Client
{
    /// <summary>
    /// The events of a POP3 client session: the host to reach, credentials, the next command and the
    /// data the server returns.
    /// </summary>
    public interface IPop3ClientCallback : ITcpNodeCallback<IPop3ClientSession>
    {
        void OnCreateSession(IPop3ClientSession session, out string hostname);

        string GetUserLogin(IPop3ClientSession session);

        string GetUserPassword(IPop3ClientSession session);

        AuthenticationType GetUserAuthenticationType(IPop3ClientSession session);

        void OnRequest(IPop3ClientSession session, out Pop3ClientRequest request);

        void OnStat(IPop3ClientSession session, int messageTotalCount, int messageTotalSize);

        void OnList(IPop3ClientSession session, IDictionary<int, int> messageSizes);

        void OnUidl(IPop3ClientSession session, IDictionary<int, string> messageUIDs);

        /// <summary>Passes received message data; the last call has isLastSegment set.</summary>
        void OnRetrive(IPop3ClientSession session, byte[] segment, bool isLastSegment);

        void OnTop(IPop3ClientSession session, byte[] segment);

        void OnError(IPop3ClientSession session, Pop3ClientState state, string text);
    }
}
