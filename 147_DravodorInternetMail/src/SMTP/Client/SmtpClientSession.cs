/*
 * Holds the client side of one SMTP conversation: the server's advertised options as flags, a
 * queue of protocol states, recipients, per-session data and the authentication outcome. The
 * socket is created in Connect and dropped in Disconnect. Authentication starts with
 * BeginAuthentification, which writes the AUTH command and replaces the front state. It ends with
 * CompleteAuthentification, which runs an NTLM exchange only when that is the current state.
 * Server replies go through the nested parser, which assembles one possibly multi-line reply and
 * its code from the receive buffer.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Principal;
using System.Text;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.TCP.Client;
using Dravodor.InternetMail.Protocols.TCP.Node;
using Dravodor.InternetMail.Logging;
using System;

namespace Dravodor.InternetMail.SMTP.Client
{
    public sealed class SmtpClientSession:
        ISmtpClientSession,
        ILoggerSite
    {
        /// <summary>
        /// Bit flags for the extensions the server reported. ResetOptions clears them all, and the
        /// setters add or remove individual flags.
        /// </summary>
        private SmtpClientOptions _Options;
        private readonly ISmtpClientCallback Callback;

        public override string FQDN { get; set; }

        private readonly MultiLineResponseParser _MultiLineParser = new MultiLineResponseParser();
        /// <summary>
        /// The front entry acts as the current state. The authentication steps append the next
        /// state and then drop the first.
        /// </summary>
        private readonly LinkedList<SmtpClientState> _States = new LinkedList<SmtpClientState>();
        private readonly LinkedList<string> _Rcpts = new LinkedList<string>();
        private Dictionary<string, object> _CustomData;
        private AuthenticationType _AuthenticationType;
        private bool _Authenticated;

        public SmtpClientSession(ISmtpClientCallback callback)
        {
            this.Callback = callback;
        }

        /// <summary>
        /// Any exception becomes a callback error with state Unknown and code 101, carrying only
        /// its message.
        /// </summary>
        public override void RaiseException(Exception exception)
        {
            Callback.OnError(this, SmtpClientState.Unknown, exception.Message, 101);
        }

        public override void ResetOptions()
        {
            _Options = SmtpClientOptions.None;
        }

        public override void SetOptionSupported(SmtpClientOptions option)
        {
            _Options |= option;
        }

        /// <summary>
        /// Returns true if any bit of option is set, so a combined mask passes when just one of its
        /// flags was advertised.
        /// </summary>
        public override bool GetOptionSupported(SmtpClientOptions option)
        {
            return (_Options & option) != SmtpClientOptions.None;
        }

        public void SetOptionUnsupported(SmtpClientOptions option)
        {
            _Options &= ~option;
        }

        /// <summary>
        /// Only Size has a value, taken from OptionMaxMessageSize. Every other option yields 0.
        /// </summary>
        public int GetOptionValue(SmtpClientOptions option)
        {
            switch (option)
            {
                case SmtpClientOptions.Size:
                    return OptionMaxMessageSize;
            }
            return 0;
        }

        public override LinkedList<SmtpClientState> States
        {
            get { return _States; }
        }

        public override LinkedList<string> Rcpts
        {
            get { return _Rcpts; }
        }

        public override Dictionary<string, object> CustomData
        {
            // The dictionary is created on first read, so sessions that never use it allocate
            // none.
            get { return _CustomData ?? (_CustomData = new Dictionary<string, object>()); }
        }

        public override ISMTPResponseParser MultiLineParser
        {
            get { return _MultiLineParser; }
        }

        public override IEnumerator<string> Addresses { get; set; }

        public override string Hostname { get; set; }

        public override int OptionMaxMessageSize { get; set; }

        public override AuthenticationType AuthenticationType
        {
            get { return _AuthenticationType; }
        }

        public override bool Authenticated
        {
            get { return _Authenticated; }
        }

        /// <summary>
        /// Clears the authenticated flag, then asks the callback for the type and credentials. The
        /// PLAIN payload is NUL, user, NUL, password, encoded with Encoding.Default and then
        /// Base64: user "u" and pass "p" give bytes 00 75 00 70, which is "AHUAcA==". For each of
        /// the four types, a missing option flag reports error -1 and leaves States untouched.
        /// Otherwise the command is written, the next state is appended and the front one removed.
        /// </summary>
        public override void BeginAuthentification()
        {
            _Authenticated = false;
            _AuthenticationType = Callback.GetUserAuthenticationType(this);
            var user = Callback.GetUserLogin(this);
            var pass = Callback.GetUserPassword(this);
            var pwd = Convert.ToBase64String(Encoding.Default.GetBytes(char.MinValue + user + char.MinValue + pass));
            switch (AuthenticationType)
            {
                case AuthenticationType.CramMD5:
                    if (!GetOptionSupported(SmtpClientOptions.AuthCramMD5))
                        Callback.OnError(this, SmtpClientState.Authentication, "Server do not support authentification metod " + AuthenticationType, -1);
                    else
                    {
                        TextProtocol.Write(this, "AUTH CRAM-MD5\r\n");
                        States.AddLast(SmtpClientState.AuthLogCMD);
                        States.RemoveFirst();
                    }
                    break;
                case AuthenticationType.Login:
                    if (!GetOptionSupported(SmtpClientOptions.AuthLogin))
                        Callback.OnError(this, SmtpClientState.Authentication, "Server do not support authentification metod " + AuthenticationType, -1);
                    else
                    {
                        TextProtocol.Write(this, "AUTH LOGIN\r\n");
                        States.AddLast(SmtpClientState.AuthLogLogin);
                        States.RemoveFirst();
                    }
                    break;
                case AuthenticationType.Ntlm:
                    if (!GetOptionSupported(SmtpClientOptions.AuthNTLM))
                        Callback.OnError(this, SmtpClientState.Authentication, "Server do not support authentification metod " + AuthenticationType, -1);
                    else
                    {
                        TextProtocol.Write(this, "AUTH NTLM\r\n");
                        States.AddLast(SmtpClientState.AuthNtlm);
                        States.RemoveFirst();
                    }
                    break;
                case AuthenticationType.Plain:
                    if (!GetOptionSupported(SmtpClientOptions.AuthPlain))
                        Callback.OnError(this, SmtpClientState.Authentication, "Server do not support authentification metod " + AuthenticationType, -1);
                    else
                    {
                        TextProtocol.Write(this, "AUTH PLAIN " + pwd + "\r\n");
                        States.AddLast(SmtpClientState.AuthPlain);
                        States.RemoveFirst();
                    }
                    break;
                // A type outside the four handled ones throws, instead of being reported through
                // the callback like an unsupported server option.
                default:
                    throw new InvalidOperationException(string.Format("Unsupported authentication type. '{0}'", _AuthenticationType.ToString()));
            }
        }

        /// <summary>
        /// Any front state other than AuthNtlm marks the session authenticated at once. For NTLM,
        /// an empty login uses the process's default credentials and otherwise the callback's
        /// password. The NegotiateStream is built with leaveInnerStreamOpen set to true, so closing
        /// it leaves the wrapped socket stream open. A failure reports the exception message with
        /// wrapper.Code and leaves _Authenticated false.
        /// </summary>
        public override void CompleteAuthentification()
        {
            if (States.First.Value != SmtpClientState.AuthNtlm)
            {
                _Authenticated = true;
                return;
            }
            NetworkCredential creds;
            var user = Callback.GetUserLogin(this);
            if (string.IsNullOrEmpty(user))
                creds = (NetworkCredential)CredentialCache.DefaultCredentials;
            else
                creds = new NetworkCredential(user, Callback.GetUserPassword(this));
            var wrapper = new NegotiateStreamWrapper(Socket.SocketStream);
            var authProvider = new NegotiateStream(wrapper, true);
            try
            {
                // Uses an empty target name, no signing or encryption, and identification-level
                // impersonation only.
                authProvider.AuthenticateAsClient(creds, string.Empty, ProtectionLevel.None, TokenImpersonationLevel.Identification);
                _Authenticated = true;
            }
            catch (Exception ex)
            {
                Callback.OnError(this, this.States.First.Value, ex.Message, wrapper.Code);
            }
        }

        private ITcpClientSocket _Socket;

        public override ITcpClientSocket Socket
        {
            get { return _Socket; }
        }

        /// <summary>
        /// A literal IP address gets a socket of that address's family, while host names use the
        /// default TcpClientSocket constructor. Both timeouts are the callback's SessionTimeout in
        /// milliseconds, so 30 seconds gives 30000. _Socket is assigned only after Connect returns,
        /// so a failed connect leaves Socket unchanged.
        /// </summary>
        public override ITcpClientSocket Connect(ITcpSecurityCallback securityCallback, string hostname, int port)
        {
            TcpClientSocket socket;
            System.Net.IPAddress ip;

            if (System.Net.IPAddress.TryParse(hostname, out ip))
                socket = new TcpClientSocket(new System.Net.Sockets.Socket(ip.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp));
            else
                socket = new TcpClientSocket();

            socket.SendTimeout = socket.ReceiveTimeout = (int)Callback.SessionTimeout.TotalMilliseconds;
            socket.Connect(securityCallback, hostname, port);
            _Socket = socket;
            return socket;
        }

        /// <summary>
        /// base.Disconnect runs before the reference is cleared, so anything it does through Socket
        /// still finds the socket.
        /// </summary>
        public override void Disconnect()
        {
            base.Disconnect();
            _Socket = null;
        }

        public override void WriteReceiveLog()
        {
            this._WriteReceiveLog(this);
        }

        public override void WriteSendLog()
        {
            this._WriteSendLog(this);
        }

        #region ILoggerSite Members

        /// <summary>
        /// Uses the object's hash code to tell sessions apart in logs. Hash codes are not
        /// guaranteed to be unique.
        /// </summary>
        public string SessionName
        {
            get { return string.Format("SMTP[C].Id.{0}", GetHashCode()); }
        }

        public string Name
        {
            get { return "SMTP[C]"; }
        }

        /// <summary>
        /// Nothing is logged without a logger, and received data is always logged. Sent data is
        /// skipped only when the logger excludes message data and a Data or DataComplete state is
        /// queued.
        /// </summary>
        public bool WriteEnabled(bool sendMode)
        {
            if (LoggerFactory.Logger == null)
                return false;
            if (!sendMode)
                return true;
            if (LoggerFactory.Logger.IncludeMessegeData)
                return true;
            return !States.Contains(SmtpClientState.Data) && !States.Contains(SmtpClientState.DataComplete);
        }

        #endregion

        /// <summary>
        /// Character-driven state machine for one SMTP reply. Each line has three digits, then '-'
        /// for a continuation line or ' ' for the last line, then text up to CRLF, and all lines
        /// must carry the same code. State survives between Parse calls, so a reply may arrive in
        /// pieces, until Reset.
        /// </summary>
        internal sealed class MultiLineResponseParser: ISMTPResponseParser
        {
            public enum State
            {
                Default = 0,
                Invalid,
                Digit1,
                Digit2,
                Digit3,
                Line,
                LineCr,
                LastLine,
                LastLineCr,
                LastLineCrLf
            };

            private State _State = State.Default;

            private readonly StringBuilder _Line = new StringBuilder();

            private readonly List<string> _Lines = new List<string>();
            /// <summary>
            /// -1 means no line has been accepted yet. _CodeLine holds the code of the line
            /// currently being read.
            /// </summary>
            private int _Code = -1;
            private int _CodeLine = 0;

            #region IResponseParser Members

            public void Reset()
            {
                _State = State.Default;
                _Line.Length = 0;
                _Lines.Clear();
                _Code = -1;
                _CodeLine = 0;
            }

            /// <summary>
            /// Each byte is cast straight to a char, so byte 0xE9 becomes U+00E9 and multi-byte
            /// text is not decoded. Parse returns early on a bad character or after the final CRLF.
            /// Once the state is Invalid, later calls consume the remaining bytes without change.
            /// </summary>
            public void Parse(NetworkSessionBase session)
            {
                while (session.ReceiveSize > 0)
                {
                    char ch = (char)session.ReceiveBuffer[session.ReceiveOffset];
                    session.ReceiveOffset++;
                    switch (_State)
                    {
                        case State.Default:
                            switch (ch)
                            {
                                case '0':
                                case '1':
                                case '2':
                                case '3':
                                case '4':
                                case '5':
                                case '6':
                                case '7':
                                case '8':
                                case '9':
                                    _State = State.Digit1;
                                    // For "250", the digits build 200, then add 50, then add 0,
                                    // giving 250.
                                    _CodeLine = 100 * (ch - '0');
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.Invalid:
                            break;
                        case State.Digit1:
                            switch (ch)
                            {
                                case '0':
                                case '1':
                                case '2':
                                case '3':
                                case '4':
                                case '5':
                                case '6':
                                case '7':
                                case '8':
                                case '9':
                                    _State = State.Digit2;
                                    _CodeLine += 10 * (ch - '0');
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.Digit2:
                            switch (ch)
                            {
                                case '0':
                                case '1':
                                case '2':
                                case '3':
                                case '4':
                                case '5':
                                case '6':
                                case '7':
                                case '8':
                                case '9':
                                    _State = State.Digit3;
                                    _CodeLine += (ch - '0');
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.Digit3:
                            switch (ch)
                            {
                                case '-':
                                    // A line whose code differs from earlier ones, such as "250-"
                                    // after "220-", makes the whole reply invalid.
                                    if (_Code != -1 && _Code != _CodeLine)
                                    {
                                        _State = State.Invalid;
                                        return;
                                    }
                                    _State = State.Line;
                                    _Code = _CodeLine;
                                    break;
                                case ' ':
                                    if (_Code != -1 && _Code != _CodeLine)
                                    {
                                        _State = State.Invalid;
                                        return;
                                    }
                                    _State = State.LastLine;
                                    _Code = _CodeLine;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.Line:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.LineCr;
                                    break;
                                default:
                                    _Line.Append(ch);
                                    break;

                            }
                            break;
                        case State.LineCr:
                            switch (ch)
                            {
                                case '\n':
                                    // Stored lines omit the code, the separator and the CRLF, so
                                    // "250-SIZE 1000\r\n" stores "SIZE 1000".
                                    _Lines.Add(_Line.ToString());
                                    _Line.Length = 0;
                                    _State = State.Default;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;

                            }
                            break;
                        case State.LastLine:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.LastLineCr;
                                    break;
                                default:
                                    _Line.Append(ch);
                                    break;

                            }
                            break;
                        case State.LastLineCr:
                            switch (ch)
                            {
                                case '\n':
                                    _Lines.Add(_Line.ToString());
                                    _Line.Length = 0;
                                    _State = State.LastLineCrLf;
                                    // Returns right after the final CRLF, so bytes of a following
                                    // reply stay unread in the buffer.
                                    return;
                                default:
                                    _State = State.Invalid;
                                    return;

                            }
                        // Any further byte before Reset marks the reply invalid.
                        case State.LastLineCrLf:
                            _State = State.Invalid;
                            return;
                    }
                }
            }

            public bool IsValid
            {
                get { return _State != State.Invalid; }
            }

            public bool IsComplete
            {
                get { return _State == State.LastLineCrLf; }
            }

            /// <summary>
            /// Any complete reply counts, whatever its code, so a full "550 ..." reply also reports
            /// true.
            /// </summary>
            public bool IsSuccessful
            {
                get { return IsComplete; }
            }

            public int Code
            {
                get { return _Code; }
            }

            public string FirstLine
            {
                // Gives an empty string until at least one line has been completed.
                get { return _Lines.Count > 0 ? _Lines[0] : string.Empty; }
            }

            public IList<string> Lines
            {
                get { return _Lines; }
            }
        }

        #endregion
    }
}
