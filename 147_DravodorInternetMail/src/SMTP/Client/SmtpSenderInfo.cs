/*
 * Holds the sender, recipients, host, optional port, stream and TCP connection wrapper behind
 * ISMTPSenderInformation as plain get/set properties, with no validation or logic of its own.
 */
using System.IO;
using Dravodor.InternetMail.Protocols.TCP;

namespace Dravodor.InternetMail.SMTP.Client
{
    internal class SmtpSenderInfo : ISMTPSenderInformation
    {
        private string[] _mtTo;
        private string _mFrom;
        private Stream _mStream;
        private string _mHost;
        /// <summary>
        /// Nullable, so a port that was never set reads as null rather than zero.
        /// </summary>
        private int? _mPort;
        private TcpConnectionWrapper _mTcpConnectionWrapper;

        /// <summary>
        /// The setter keeps the caller's array reference, so later edits to that array show through
        /// To.
        /// </summary>
        public string[] To
        {
            get { return _mtTo; }
            set { _mtTo = value; }
        }
        public string From
        {
            get { return _mFrom; }
            set { _mFrom = value; }
        }
        public Stream Stream
        {
            get { return _mStream; }
            set { _mStream = value; }
        }
        public string Host
        {
            get { return _mHost; }
            set { _mHost = value; }
        }
        public int? Port
        {
            get { return _mPort; }
            set { _mPort = value; }
        }
        public TcpConnectionWrapper TcpConnectionWrapper
        {
            get { return _mTcpConnectionWrapper; }
            set { _mTcpConnectionWrapper = value; }
        }
    }
}
