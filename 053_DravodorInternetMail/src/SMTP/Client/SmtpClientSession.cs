/*
 * Runs the client side of one SMTP connection. It keeps the extension flags the server advertised,
 * a queue of expected states, recipient addresses and the authentication outcome.
 * BeginAuthentification takes the mechanism from the callback, checks that the server supports it,
 * sends the AUTH command and moves the front state to the matching AUTH_* state.
 * CompleteAuthentification then finishes the exchange, running NTLM through NegotiateStream over
 * NegotiateStreamWrapper. Server replies are read by the nested MultiLineResponseParser, a
 * per-character state machine. The logging hooks hide outgoing message data unless the logger asks
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Net.Security;
using System.Security.Principal;

using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.Mime;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.TCP.Client;
using Dravodor.InternetMail.Protocols.TCP.Node;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Class <see cref="SmtpClientSession"/> represents SMTP session.
    /// </summary>
    public sealed class SmtpClientSession : ISmtpClientSession, ILoggerSite
    {
        #region Variables 

        /// <summary>
        /// Bit flags of the extensions the server supports. ResetOptions clears them all,
        /// SetOptionSupported ORs bits in and SetOptionUnsupported masks bits out.
        /// </summary>
        private SmtpClientOptions _Options;
        /// <summary>
        /// Supplies credentials, the authentication type and the session timeout, and receives
        /// every error this class reports.
        /// </summary>
        private readonly ISmtpClientCallback Callback;
        /// <summary>
        /// The session name joins the local time, to the second, with the object's hash code. This
        /// usually keeps apart sessions started in the same second.
        /// </summary>
        private const string _SESSION_NAME_PATTERN = "SMTP[C].{0:yyyy.MM.dd_HH_mm_ss}.{1}";

        /// <summary>
        /// Created on first access through CustomData, so sessions that never use it allocate
        /// nothing.
        /// </summary>
        private Dictionary<string, object> _CustomData;

        // authentication
        private AuthenticationType _AuthenticationType;
        /// <summary>
        /// Set false when BeginAuthentification starts. CompleteAuthentification sets it true
        /// unless the NTLM handshake throws.
        /// </summary>
        private bool _Authenticated;

        #endregion

        /// <summary>
        /// Client socket connection
        /// </summary>
        private ITcpClientSocket _Socket;

        public override string FQDN { get; set; }

        private readonly MultiLineResponseParser _MultiLineParser = new MultiLineResponseParser();

        /// <summary>
        /// The front entry is the state whose reply is awaited. The authentication methods append
        /// the next state and then remove the front, so the queue length stays the same.
        /// </summary>
        private readonly LinkedList<SmtpClientState> _States = new LinkedList<SmtpClientState>();

        private readonly LinkedList<string> _Rcpts = new LinkedList<string>();

        #region Construct

        public SmtpClientSession(ISmtpClientCallback callback)
        {
            this.Callback = callback;
            this.SessionName = string.Format(_SESSION_NAME_PATTERN, System.DateTime.Now, this.GetHashCode());
        }

        #endregion

        public override void RaiseException(System.Exception exception)
        {
            // Every exception is reported as an error in the Connect state with fixed code 101,
            // whatever state the session is in. Only the message text is passed on.
            Callback.OnError(this, SmtpClientState.Connect, exception.Message, 101);
        }

        #region Options

        public override void ResetOptions()
        {
            _Options = 0;
        }

        public override void SetOptionSupported(SmtpClientOptions option)
        {
            _Options |= option;
        }

        public override bool GetOptionSupported(SmtpClientOptions option)
        {
            // Returns true if any bit of option is set. For example, with only AUTH_LOGIN stored,
            // querying AUTH_LOGIN|AUTH_PLAIN gives true.
            return (_Options & option) != 0;
        }

        public void SetOptionUnsupported(SmtpClientOptions option)
        {
            _Options &= ~option;
        }

        public int GetOptionValue(SmtpClientOptions option)
        {
            // Only SIZE carries a value, taken from OptionMaxMessageSize; every other option
            // yields 0.
            if ( option == SmtpClientOptions.SIZE )
                return OptionMaxMessageSize;
            return 0;
        }

        #endregion

        /// <summary>
        /// Queue for keeping states as they come.
        /// </summary>
        public override LinkedList<SmtpClientState> States
        {
            get { return (this._States); }
        }

        public override LinkedList<string> Rcpts
        {
            get { return (this._Rcpts); }
        }

        /// <summary>
        /// Custom data associated with this session.
        /// </summary>
        public override Dictionary<string, object> CustomData
        {
            get
            {
                // Lazily created, so the getter never returns null.
                if ( this._CustomData == null )
                {
                    this._CustomData = new Dictionary<string, object>();
                }
                return (this._CustomData);
            }
        }

        /// <summary>
        /// Response parser.
        /// </summary>
        public override ISMTPResponseParser MultiLineParser
        {
            get { return (this._MultiLineParser); }
        }

        /// <summary>
        /// Adresses of receivers. This enumerator is used when sending to
        /// multiple receivers.
        /// </summary>
        public override IEnumerator<string> Addresses { get; set; }

        /// <summary>
        /// Used as hostname of the SMTP client when sending the EHLO.
        /// </summary>
        public override string Hostname { get; set; }

        public override int OptionMaxMessageSize { get; set; }

        public override AuthenticationType AuthenticationType
        {
            get { return (this._AuthenticationType); }
        }

        public override bool Authenticated
        {
            get { return (this._Authenticated); }
        }

        public override void BeginAuthentification()
        {
            this._Authenticated = false;
            // The type comes from the callback before the credentials are fetched, and both login
            // and password are requested for every type.
            this._AuthenticationType = this.Callback.GetUserAuthenticationType(this);

            string user = Callback.GetUserLogin(this);
            string pass = Callback.GetUserPassword(this);
            // The PLAIN payload is NUL, login, NUL, password, Base64-encoded. For login "a" and
            // password "b" this gives bytes 00 61 00 62 and the text "AGEAYg==". It is computed
            // for every type, but only the PLAIN branch sends it.
            string clearAuth = Convert.ToBase64String(Encoding.Default.GetBytes("\0" + user + "\0" + pass));

            switch (this.AuthenticationType)
            {
                case AuthenticationType.CRAM_MD5:
                    {
                        // If the server did not advertise the mechanism, the error is reported
                        // with code -1. Nothing is sent and the state queue is left unchanged.
                        if (this.GetOptionSupported(SmtpClientOptions.AUTH_CRAM_MD5) == false)
                        {
                            Callback.OnError(this, SmtpClientState.AUTH, "Server do not support authentification metod " + this.AuthenticationType.ToString(), -1);
                            return;
                        }
                        else
                        {
                            // The command is written before the queue changes. AUTH_CRAM_MD5 then
                            // replaces the front state, so the next reply is handled as this
                            // mechanism's challenge.
                            this.Write("AUTH CRAM-MD5\r\n");
                            this.States.AddLast(SmtpClientState.AUTH_CRAM_MD5);
                            this.States.RemoveFirst();
                            return;
                        }
                    }
                case AuthenticationType.LOGIN:
                    {
                        if (this.GetOptionSupported(SmtpClientOptions.AUTH_LOGIN) == false)
                        {
                            Callback.OnError(this, SmtpClientState.AUTH, "Server do not support authentification metod " + this.AuthenticationType.ToString(), -1);
                            return;
                        }
                        else
                        {
                            this.Write("AUTH LOGIN\r\n");
                            this.States.AddLast(SmtpClientState.AUTH_LOGIN);
                            this.States.RemoveFirst();
                            return;
                        }
                    }
                case AuthenticationType.NTLM:
                    {
                        if (this.GetOptionSupported(SmtpClientOptions.AUTH_NTLM) == false)
                        {
                            Callback.OnError(this, SmtpClientState.AUTH, "Server do not support authentification metod " + this.AuthenticationType.ToString(), -1);
                            return;
                        }
                        else
                        {
                            // NTLM only announces itself here. The token exchange happens in
                            // CompleteAuthentification through NegotiateStream.
                            this.Write("AUTH NTLM\r\n");
                            this.States.AddLast(SmtpClientState.AUTH_NTLM);
                            this.States.RemoveFirst();
                            return;
                        }
                    }
                case AuthenticationType.PLAIN:
                    {
                        if (this.GetOptionSupported(SmtpClientOptions.AUTH_PLAIN) == false)
                        {
                            Callback.OnError(this, SmtpClientState.AUTH, "Server do not support authentification metod " + this.AuthenticationType.ToString(), -1);
                            return;
                        }
                        else
                        {
                            // PLAIN sends the credentials on the same line as the command, so no
                            // separate challenge round is queued before the AUTH_PLAIN reply.
                            this.Write("AUTH PLAIN " + clearAuth + "\r\n");
                            this.States.AddLast(SmtpClientState.AUTH_PLAIN);
                            this.States.RemoveFirst();
                            return;
                        }
                    }
                default: // Unsuported authentification
                    // An unknown type throws instead of going through Callback.OnError like an
                    // unsupported one does.
                    throw new System.InvalidOperationException(string.Format("Unsupported authentication type. '{0}'", this._AuthenticationType.ToString()));
            }
        }

        public override void CompleteAuthentification()
        {
            // The choice depends on the front state. Every state other than AUTH_NTLM only sets
            // the flag.
            if (this.States.First.Value == SmtpClientState.AUTH_NTLM)
            {
                NetworkCredential cred;
                string userName = Callback.GetUserLogin(this);
                // A null or empty login falls back to the process's default credentials. Otherwise
                // a NetworkCredential is built from the callback's login and password.
                if (string.IsNullOrEmpty(userName))
                    cred = (NetworkCredential)System.Net.CredentialCache.DefaultCredentials;
                else
                    cred = new NetworkCredential(
                        userName,
                        Callback.GetUserPassword(this));
                // The wrapper turns NegotiateStream's byte exchange into Base64 lines on the
                // socket stream. Passing true leaves the wrapper, and with it the socket, open
                // when the NegotiateStream is disposed.
                NegotiateStreamWrapper wrapper = new NegotiateStreamWrapper(Socket.SocketStream);
                NegotiateStream stream = new NegotiateStream(wrapper, true);
                try
                {
                    // ProtectionLevel.None gives an authentication handshake only, with no signing
                    // or encryption afterwards; the target name is empty.
                    stream.AuthenticateAsClient(cred, string.Empty, ProtectionLevel.None, TokenImpersonationLevel.Identification);
                    this._Authenticated = true;
                }
                catch (System.Exception err)
                {
                    // On failure, the front state and the wrapper's last reply code (535 if no
                    // usable line arrived) go to OnError, and _Authenticated stays false.
                    this.Callback.OnError(this, this.States.First.Value, err.Message, wrapper.Code);
                }
                finally
                {
                    stream.Dispose();
                }
            }
            else
            {
                this._Authenticated = true;
            }
        }

        #region Connect metods

        public override ITcpClientSocket Socket
        {
            get { return (this._Socket); }
        }

        public override ITcpClientSocket Connect(ITcpSecurityCallback securityCallback, string hostname, int port)
        {
            IPAddress ip;
            TcpClientSocket socket;
            // A literal IP address gets a Socket of the matching address family, so IPv6 addresses
            // work. A host name uses the parameterless TcpClientSocket.
            if (IPAddress.TryParse(hostname, out ip))
            {
                socket = new TcpClientSocket(new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp));
            }
            else
            {
                socket = new TcpClientSocket();
            }
            // Both timeouts are set from SessionTimeout before connecting; 30 seconds becomes
            // 30000 ms.
            socket.ReceiveTimeout = socket.SendTimeout = (int)Callback.SessionTimeout.TotalMilliseconds;
            socket.Connect(securityCallback, hostname, port);
            // _Socket is assigned only after Connect returns, so a failed connect leaves Socket at
            // its previous value.
            this._Socket = socket;
            return (socket);
        }

        public override void Disconnect()
        {
            // base.Disconnect runs first, then the socket is dropped, so Socket returns null
            // afterwards.
            base.Disconnect();
            this._Socket = null;

            if (LoggerFactory.Logger != null)
                LoggerFactory.Logger.WriteInformation(this, "Session closed.");
        }

        #endregion

        #region Response parser

        /// <summary>
        /// Accepts a reply made of lines, each with three digits, then '-' (more lines follow) or '
        /// ' (last line), text, and CRLF; every line must carry the same code. Tracing
        /// "250-a\r\n250 b\r\n" gives Code 250, Lines "a" and "b", and state LastLineCrLf.
        /// </summary>
        internal sealed class MultiLineResponseParser : ISMTPResponseParser
        {
            public enum State
            {
                Default,
                Invalid,
                Digit1,
                Digit2,
                Digit3,
                Line,
                LineCr,
                LastLine,
                LastLineCr,
                LastLineCrLf,
            } ;

            private State _State; //< _parser state >

            /// <summary>
            /// Resets internal parser state. 
            /// </summary>
            /// <remarks>
            /// This method is called by the owner of parser after exception occured in the IResponseParser.Parse.
            /// </remarks> 
            public void Reset()
            {
                // Puts everything back to the start state; -1 in _Code means no line has finished
                // its code yet.
                this._State = State.Default;
                this._Line.Length = 0;
                this._Lines.Clear();
                this._Code = -1;
                this._CodeLine = 0;
            }

            private readonly StringBuilder _Line = new StringBuilder();
            private readonly List<string> _Lines = new List<string>();
            private int _Code = -1;
            /// <summary>
            /// _CodeLine accumulates the digits of the current line. _Code is fixed by the first
            /// line, and each later line must match it.
            /// </summary>
            private int _CodeLine;

            public void Parse(IResponseParserBlock block)
            {
                while (block.ReceiveSize > 0)
                {
                    // Each byte is read as a char with the same numeric value, so no text decoding
                    // is applied.
                    char _c = (char)block.ReceiveBuffer[block.ReceiveOffset];
                    block.ReceiveOffset++;

                    switch (this._State)
                    {
                        case State.Default: _ProcessStateDefault(_c); break;
                        case State.Digit1: _ProcessStateDigit1(_c); break;
                        case State.Digit2: _ProcessStateDigit2(_c); break;
                        case State.Digit3: _ProcessStateDigit3(_c); break;
                        case State.Line: _ProcessStateLine(_c); break;
                        case State.LineCr: _ProcessStateLineCr(_c); break;
                        case State.LastLine: _ProcessStateLastLine(_c); break;
                        // The parser returns right after the character that follows the final CR,
                        // so bytes after the closing CRLF stay unread in the block.
                        case State.LastLineCr: _ProcessStateLastLineCr(_c); return;
                        case State.LastLineCrLf: _ProcessStateLastLineCrLf(_c); break;
                        // Only Invalid reaches here. A parser left invalid skips the remaining
                        // bytes of later blocks until Reset is called.
                        default: continue;
                    } //switch (this._State)

                    // Parsing stops at the first bad character, leaving the rest of the block
                    // unread.
                    if (this._State == State.Invalid)
                        return;
                } //while(block.ReceiveSize > 0)
            }

            void _ProcessStateDefault(char c)
            {
                switch (c)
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
                        this._State = State.Digit1;
                        // Subtracting 0x30 turns a digit character into its value; '2' gives 200.
                        this._CodeLine = 100 * (((int)c) - 0x30);
                        break;
                    default:
                        this._State = State.Invalid;
                        return;
                } //switch
            }

            void _ProcessStateDigit1(char c)
            {
                switch (c)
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
                        this._State = State.Digit2;
                        // The tens digit is added, so '5' turns 200 into 250.
                        this._CodeLine += 10 * (((int)c) - 0x30);
                        break;
                    default:
                        this._State = State.Invalid;
                        return;
                } //switch
            }

            void _ProcessStateDigit2(char c)
            {
                switch (c)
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
                        this._State = State.Digit3;
                        // The units digit completes the code; '0' leaves 250.
                        this._CodeLine += ((int)c) - 0x30;
                        break;
                    default:
                        this._State = State.Invalid;
                        return;
                } //switch
            }

            void _ProcessStateDigit3(char c)
            {
                switch (c)
                {
                    case ' ':
                        {
                            // A line whose code differs from the earlier lines invalidates the
                            // reply, for example "250-a" followed by "251 b".
                            if (this._Code != -1 && this._Code != this._CodeLine)
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            // A space marks the last line of the reply.
                            this._State = State.LastLine;
                            this._Code = this._CodeLine;
                            break;
                        } //case
                    case '-':
                        {
                            if (this._Code != -1 && this._Code != this._CodeLine)
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            // A hyphen marks a continuation line; after its CRLF, parsing returns
                            // to Default for the next line's digits.
                            this._State = State.Line;
                            this._Code = this._CodeLine;
                            break;
                        } //case
                    default:
                        {
                            this._State = State.Invalid;
                            return;
                        }
                } //switch
            }

            void _ProcessStateLine(char c)
            {
                if (c == '\r')
                {
                    this._State = State.LineCr;
                }
                else
                {
                    // Only the text after the code and separator is stored. A CR must be followed
                    // by LF, or the reply becomes invalid.
                    this._Line.Append(c);
                }
            }

            void _ProcessStateLineCr(char c)
            {
                if (c == '\n')
                {
                    // The line is stored without its CRLF, and the buffer is cleared for the next
                    // line.
                    this._Lines.Add(this._Line.ToString());
                    this._Line.Length = 0;
                    this._State = State.Default;
                }
                else
                {
                    this._State = State.Invalid;
                    return;
                }

            }

            void _ProcessStateLastLine(char c)
            {
                if (c == '\r')
                {
                    this._State = State.LastLineCr;
                }
                else
                {
                    this._Line.Append(c);
                }
            }

            void _ProcessStateLastLineCr(char c)
            {
                if (c == '\n')
                {
                    this._Lines.Add(this._Line.ToString());
                    this._Line.Length = 0;
                    this._State = State.LastLineCrLf;
                }
                else
                {
                    this._State = State.Invalid;
                    return;
                }
            }

            void _ProcessStateLastLineCrLf(char c)
            {
                // Any character after the final CRLF makes the reply invalid.
                this._State = State.Invalid;
                return;
            }

            /// <summary>
            /// The method returns true if the chunk of response received
            /// so far has valid syntax, false otherwise. Method has no side
            /// effects, can be called multiple times and returns same result.
            /// </summary>
            public bool IsValid
            {
                get { return (this._State != State.Invalid); }
            }

            /// <summary>
            /// The method returns true if the chunk of response received
            /// so far consists of one or more lines, all with the same response
            /// code, and the response has valid syntax.
            /// </summary>
            public bool IsComplete
            {
                // Complete only once the LF of the last line has been seen.
                get { return this._State == State.LastLineCrLf; }
            }

            public bool IsSuccessful
            {
                // Says nothing about the reply class: a complete 550 reply also yields true.
                get { return this.IsComplete; }
            }

            /// <summary>
            /// Method returns value only when the call to the method 
            /// IsComplete() returns true.
            /// </summary>
            public int Code
            {
                // Stays -1 until the first line's separator has been parsed.
                get { return this._Code; }
            }

            ///<summary>
            /// returns the first line of response, or an empty string if none was received.
            ///</summary>
            public string FirstLine
            {
                get { return (this._Lines.Count > 0) ? this._Lines[0] : string.Empty; }
            }

            ///<summary>
            /// returns the lines of response received so far.
            ///</summary>
            public IList<string> Lines
            {
                get { return (this._Lines); }
            }
        }

        #endregion

        #region ILoggerSite Members

        public string SessionName { get; private set; }

        public string LoggerName { get { return "SMTP[C]"; } }

        /// <summary>
        /// Without a logger nothing is written, and received data is always written. Sent data is
        /// written unless message-data states are queued and the logger excludes message data.
        /// </summary>
        public bool WriteEnabled(bool sendMode)
        {
            if (LoggerFactory.Logger == null)
                return false;

            if (!sendMode)
                return true;// i.e. receive

            if (LoggerFactory.Logger.IncludeMessegeData)
                return true;

            // Contains searches the whole queue, not just the front, so a queued data state
            // already suppresses send logging.
            return !this.States.Contains(SmtpClientState.MessageDataTransfer)
                   && !this.States.Contains(SmtpClientState.BDAT);
        }

        #region Log overrides

        public override void WriteReceiveLog()
        {
            this._WriteReceiveLog(this);
        }

        public override void WriteSendLog()
        {
            this._WriteSendLog(this);
        }

        #endregion

        #endregion
    }
}
