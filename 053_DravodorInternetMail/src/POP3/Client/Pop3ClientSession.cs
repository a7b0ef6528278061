/*
 * Holds the per-connection state of a POP3 client and the parsers that read server replies. The
 * callback supplies the login, password, authentication type and session timeout, and the
 * constructor builds a session name from the login with file-name-invalid characters replaced.
 * States is a list of expected replies, and each authentication case writes a command, appends the
 * state for its reply and removes the head. There are three parsers: a single-line parser for
 * status replies, a multi-line parser that collects text lines up to the dot terminator, and a
 * BlockResponseParser for raw data. Through ILoggerSite, received traffic is not logged while a
 * RETR reply is pending, unless the logger includes message data.
 */
namespace Dravodor.InternetMail.POP3.Client
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Security;
    using System.Security.Principal;
    using System.Text;
    using Dravodor.InternetMail;
    using Dravodor.InternetMail.Logging;
    using Dravodor.InternetMail.Protocols;
    using Dravodor.InternetMail.Authentication;
    using Dravodor.InternetMail.POP3;
    using System.IO;
    using Dravodor.InternetMail.Protocols.TCP.Client;
    using System.Net.Sockets;
    using Dravodor.InternetMail.Protocols.TCP.Node;
    using Dravodor.InternetMail.SMTP.Client;

    public sealed class Pop3ClientSession : IPop3ClientSession, ILoggerSite
    {
        /// <summary>
        /// Fields are the current time, the sanitised login and the hash code, giving names of the
        /// form POP3[C].&lt;time&gt;.user_x.&lt;hash&gt;.
        /// </summary>
        private const String _SESSION_NAME_PATTERN = "POP3[C].{0:yyyy.MM.dd_HH_mm_ss}.{1}.{2}";

        /// <summary>
        /// The callback supplies credentials, the authentication type, the timeout and the error
        /// reports, and the constructor calls it at once.
        /// </summary>
        private IPop3ClientCallback Callback { get; set; }

        public Pop3ClientSession(IPop3ClientCallback callback)
        {
            this.Callback = callback;

            // Each character that Path.GetInvalidFileNameChars lists is replaced with an
            // underscore, so the login 'user/x' becomes 'user_x' in the session name.
            String userlogin = Callback.GetUserLogin(this);
            Char[] chars = Path.GetInvalidFileNameChars();
            if (chars != null)
                foreach (Char c in chars)
                    userlogin = userlogin.Replace(c, '_');

            this._Login = userlogin;
            this.SessionName = String.Format(_SESSION_NAME_PATTERN, DateTime.Now, userlogin, this.GetHashCode());

            // Passing null keeps the block parser's raw-traffic log file disabled.
            this._BlockParser = new BlockResponseParser(null);
        }

        /// <summary>
        /// Only the message is reported, always with state Default, whatever step the session is
        /// in.
        /// </summary>
        public override void RaiseException(Exception exception)
        {
            this.Callback.OnError(this, Pop3ClientState.Default, exception.Message);
        }

        public override void ResetOptions()
        {
            this._Options = Pop3ClientOptions.Default;
        }

        /// <summary>
        /// The options are bit flags. SetOptionSupported ORs a flag in, SetOptionUnsupported clears
        /// it with AND NOT, and GetOptionSupported is true when any of the given bits is set.
        /// </summary>
        private Pop3ClientOptions _Options;

        public override void SetOptionSupported(Pop3ClientOptions option)
        {
            this._Options |= option;
        }

        public override Boolean GetOptionSupported(Pop3ClientOptions option)
        {
            return (this._Options & option) != 0;
        }

        public override void SetOptionUnsupported(Pop3ClientOptions option)
        {
            this._Options &= ~option;
        }

        /// <summary>
        /// Only LoginDelay has a numeric value; every other option yields 0.
        /// </summary>
        public override Int32 GetOptionValue(Pop3ClientOptions option)
        {
            switch (option)
            {
                case Pop3ClientOptions.LoginDelay:
                    return this.OptionLoginDelay;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// CompleteAuthentification reads the head of this list as the current step, and
        /// WriteEnabled searches it for a pending RETR reply.
        /// </summary>
        private LinkedList<Pop3ClientState> _States = new LinkedList<Pop3ClientState>();

        public override LinkedList<Pop3ClientState> States
        {
            get { return _States; }
            set { _States = value; }
        }

        /// <summary>
        /// The parsers live as long as the session and are reused across replies, so each must be
        /// Reset before a new reply is parsed.
        /// </summary>
        private readonly SingleLineResponseParser _SingleLineParser = new SingleLineResponseParser();

        public override IResponseParser SingleLineParser
        {
            get { return this._SingleLineParser; }
        }

        private readonly MultiLineResponseParser _MultiLineParser = new MultiLineResponseParser();

        public override IMultiLineResponseParser MultiLineParser
        {
            get { return this._MultiLineParser; }
        }

        private readonly BlockResponseParser _BlockParser;

        public override IBlockResponseParser BlockParser
        {
            get { return this._BlockParser; }
        }

        public override String Hostname
        {
            get;
            set;
        }

        public override Int32 OptionLoginDelay
        {
            get;
            set;
        }

        /// <summary>
        /// Created on first access. BeginAuthentification reads the APOP challenge from it under
        /// SessionCustomDataKeys.MD5Prefix, so that value must be stored before APOP starts.
        /// </summary>
        private Dictionary<String, Object> _CustomData;

        public override Dictionary<String, Object> CustomData
        {
            get
            {
                if (_CustomData == null)
                    _CustomData = new Dictionary<String, Object>();

                return _CustomData;
            }
        }

        /// <summary>
        /// Set to false when authentication begins, and to true only in CompleteAuthentification.
        /// </summary>
        private Boolean _Authenticated;

        private AuthenticationType _AuthenticationType;

        public override AuthenticationType AuthenticationType
        {
            get { return this._AuthenticationType; }
        }

        public override Boolean Authenticated
        {
            get { return this._Authenticated; }
        }

        private String _Login;

        /// <summary>
        /// Clears the flag, asks the callback for the type and credentials, and sends the opening
        /// command of the chosen mechanism. Only PLAIN and APOP send the full credentials in this
        /// step. USER sends the login alone, and LOGIN, CRAM-MD5 and NTLM send just the AUTH
        /// command, so their replies are awaited in the appended state. Each case appends the next
        /// expected state and then removes the head of States.
        /// </summary>
        public override void BeginAuthentification()
        {
            this._Authenticated = false;
            this._AuthenticationType = this.Callback.GetUserAuthenticationType(this);
            String login = this.Callback.GetUserLogin(this);

            String password = this.Callback.GetUserPassword(this);
            switch (this.AuthenticationType)
            {
                case Authentication.AuthenticationType.Plain:

                    // AUTH PLAIN takes Base64 of NUL login NUL password, with an empty
                    // authorization identity. Login 'u' and password 'p' give the bytes 00 75 00
                    // 70, which encode to AHUAcA==.
                    String nlPassword = Convert.ToBase64String(Encoding.Default.GetBytes("\0" + login + "\0" + password));
                    TextProtocol.Write(this, "AUTH PLAIN " + nlPassword + "\x0D\x0A");
                    this.States.AddLast(Pop3ClientState.Session_AUTH_PLAIN_RESPONSE);
                    this.States.RemoveFirst();
                    break;

                case Authentication.AuthenticationType.Login:
                    TextProtocol.Write(this, "AUTH LOGIN\x0D\x0A");
                    this.States.AddLast(Pop3ClientState.Session_AUTH_LOGIN_USER_RESPONSE);
                    this.States.RemoveFirst();
                    break;

                case Authentication.AuthenticationType.UserPass:
                    TextProtocol.Write(this, String.Format("USER {0}\x0D\x0A", login));
                    this.States.AddLast(Pop3ClientState.Session_AUTH_USER_RESPONSE);
                    this.States.RemoveFirst();
                    break;

                case Authentication.AuthenticationType.Apop:

                    Object md5PrefixObject;
                    // Throws when no challenge was stored. A stored null value gives a null
                    // prefix, so only the password is hashed.
                    if (!this.CustomData.TryGetValue(SessionCustomDataKeys.MD5Prefix, out md5PrefixObject))
                        throw new InvalidOperationException("MD5 challenge not specified.");

                    String md5Prefix = md5PrefixObject?.ToString();
                    TextProtocol.Write(this, String.Format("APOP {0} {1}\x0D\x0A", login, CodingHelper.GetMD5HashHex(md5Prefix + password)));
                    this.States.AddLast(Pop3ClientState.Session_AUTH_USER_PASS_RESPONSE);
                    this.States.RemoveFirst();
                    break;

                case Authentication.AuthenticationType.CramMD5:

                    TextProtocol.Write(this, "AUTH CRAM-MD5\x0D\x0A");
                    this.States.AddLast(Pop3ClientState.Session_AUTH_CRAM_MD5);
                    this.States.RemoveFirst();
                    break;

                case AuthenticationType.Ntlm:
                    TextProtocol.Write(this, "AUTH NTLM\x0D\x0A");
                    this.States.AddLast(Pop3ClientState.Session_AUTH_NTLM);
                    this.States.RemoveFirst();
                    break;

                // Any other type throws before anything is written to the socket.
                default:
                    throw new InvalidOperationException(String.Format("Unsupported authentication type. '{0}'", this._AuthenticationType.ToString()));
            }
        }

        /// <summary>
        /// For every mechanism except NTLM, this only sets the flag, so it is meant to run after
        /// the server has accepted the credentials. When the head of States is Session_AUTH_NTLM,
        /// the NTLM handshake runs through NegotiateStream over the socket stream. A failure is
        /// passed to the callback and leaves Authenticated false.
        /// </summary>
        public override void CompleteAuthentification()
        {
            LinkedListNode<Pop3ClientState> firstState = this.States.First;

            if (firstState.Value != Pop3ClientState.Session_AUTH_NTLM)
            {
                this._Authenticated = true;
            }
            else
            {
                #region NET NATIVE NTLMv2

                String login = this.Callback.GetUserLogin(this);
                NetworkCredential networkCredential = null;
                // An empty login uses the process's default credentials in place of the callback
                // password.
                if (String.IsNullOrEmpty(login))
                    networkCredential = (NetworkCredential)CredentialCache.DefaultCredentials;
                else
                    networkCredential = new NetworkCredential(login, this.Callback.GetUserPassword(this));

                // leaveInnerStreamOpen is true, so disposing the NegotiateStream in finally does
                // not close the wrapped socket stream the session keeps using.
                NegotiateStream negotiateStream = new NegotiateStream(new NegotiateStreamWrapper(this.Socket.SocketStream), true);
                try
                {
                    // The call uses an empty target name, no signing or encryption and
                    // identification-level impersonation. The stream only proves identity and is
                    // disposed right after the handshake.
                    negotiateStream.AuthenticateAsClient(networkCredential, String.Empty, ProtectionLevel.None, TokenImpersonationLevel.Identification);
                    this._Authenticated = true;
                }
                catch (Exception ex)
                {
                    this.Callback.OnError(this, firstState.Value, ex.Message);
                }
                finally
                {
                    negotiateStream.Dispose();
                }

                #endregion
            }
        }

        private ITcpClientSocket _Socket;

        public override ITcpClientSocket Socket
        {
            get { return this._Socket; }
        }

        /// <summary>
        /// A literal IP address gets a socket of its own address family (IPv4 or IPv6), while a
        /// host name leaves socket creation to TcpClientSocket. Both timeouts come from the
        /// callback's SessionTimeout in milliseconds. Socket is assigned only after Connect
        /// returns, so a failed connect leaves the previous value.
        /// </summary>
        public override ITcpClientSocket Connect(ITcpSecurityCallback securityCallback, String hostname, Int32 port)
        {
            TcpClientSocket socket = null;
            IPAddress address;
            if (IPAddress.TryParse(hostname, out address))
                socket = new TcpClientSocket(new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp));
            else
                socket = new TcpClientSocket();

            socket.ReceiveTimeout = socket.SendTimeout = (Int32)this.Callback.SessionTimeout.TotalMilliseconds;

            socket.Connect(securityCallback, hostname, port);

            this._Socket = socket;
            return socket;
        }

        /// <summary>
        /// The socket reference is cleared after base.Disconnect, and the close is logged only when
        /// a logger is configured.
        /// </summary>
        public override void Disconnect()
        {
            base.Disconnect();
            this._Socket = null;
            if (LoggerFactory.Logger != null)
                LoggerFactory.Logger.WriteInformation(this, "Session closed.");
        }

        public override void WriteReceiveLog()
        {
            this._WriteReceiveLog(this);
        }

        public override void WriteSendLog()
        {
            this._WriteSendLog(this);
        }

        public String SessionName
        {
            get;
            private set;
        }

        #region ILoggerSite Members

        /// <summary>
        /// A fixed name for every client session; SessionName is what tells sessions apart.
        /// </summary>
        public String LoggerName
        {
            get { return "POP3[C]"; }
        }

        /// <summary>
        /// With no logger, nothing is written. Sent traffic is always logged. Received traffic is
        /// logged unless a RETR reply is pending and the logger does not include message data, so
        /// message bodies are kept out of the log in that case.
        /// </summary>
        public Boolean WriteEnabled(Boolean sendMode)
        {
            if (LoggerFactory.Logger == null)
                return false;

            if (sendMode)
                return true;

            if (LoggerFactory.Logger.IncludeMessegeData)
                return true;

            return !this.States.Contains(Pop3ClientState.Session_RETR_RESPONSE);
        }

        #endregion

        /// <summary>
        /// A byte-by-byte state machine for a reply that is either '+OK' followed by text lines
        /// ended by a line holding only a dot, or a single '-ERR' line. The '+OK' status text
        /// becomes Lines[0], and each later line is added when its CR LF is read, with empty lines
        /// stored as empty strings. Each byte is cast straight to the Char of the same code (0 to
        /// 255). Parsing returns as soon as it reaches the terminator or an invalid byte, and any
        /// later bytes are left unconsumed in the block.
        /// </summary>
        internal sealed class MultiLineResponseParser : IMultiLineResponseParser
        {
            private State _State;

            private readonly StringBuilder _Line = new StringBuilder(1024);
            private readonly List<String> _Lines = new List<String>();

            /// <summary>
            /// Must run before each reply: a completed state is never reset by Parse, and any
            /// further byte turns it Invalid.
            /// </summary>
            public void Reset()
            {
                this._State = State.Default;
                this._Line.Length = 0;
                this._Lines.Clear();
            }

            public void Parse(IResponseParserBlock block)
            {
                while (block.ReceiveSize > 0)
                {
                    Char symbol = (Char)block.ReceiveBuffer[block.ReceiveOffset];
                    block.ReceiveOffset++;

                    switch (this._State)
                    {
                        case State.Default:
                            switch (symbol)
                            {
                                // A '+' moves to the success branch and a '-' to the error branch;
                                // any other first byte makes the reply Invalid.
                                case '+':
                                    this._State = State.Plus;
                                    break;

                                case '-':
                                    this._State = State.Minus;
                                    break;

                                default:
                                    this._State = State.Invalid;
                                    return;
                            }
                            break;

                        case State.Invalid:
                            return;

                        case State.Plus:
                            switch (symbol)
                            {
                                // Spaces between '+' and 'OK' are skipped, so '+ OK' is accepted
                                // too.
                                case ' ':
                                    this._State = State.Plus;
                                    break;

                                case 'O':
                                    this._State = State.PlusO;
                                    break;

                                default:
                                    this._State = State.Invalid;
                                    return;
                            }
                            break;

                        case State.PlusO:
                            if (symbol == 'K')
                                this._State = State.PlusOK;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        // The byte right after 'OK' is consumed without being stored, normally the
                        // separating space: '+OK 2 messages' stores '2 messages'.
                        case State.PlusOK:
                            if (symbol == '\r')
                                this._State = State.PlusOKSymbolCr;
                            else
                                this._State = State.PlusOKSymbol;
                            break;

                        case State.PlusOKSymbol:
                            if (symbol == '\r')
                                this._State = State.PlusOKSymbolCr;
                            else
                                this._Line.Append(symbol);
                            break;

                        case State.PlusOKSymbolCr:
                            if (symbol == '\n')
                            {
                                this._State = State.PlusOKSymbolCrLf;
                                this._Lines.Add(this._Line.ToString());
                                this._Line.Length = 0;
                            }
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        // At a line start, CR means an empty line, a dot may open the terminator,
                        // and anything else begins ordinary text.
                        case State.PlusOKSymbolCrLf:
                            switch (symbol)
                            {
                                case '\r':
                                    this._State = State.PlusOKSymbolCr;
                                    break;

                                // The dot is appended at once, so if the line goes on, the line
                                // text keeps its leading dot.
                                case '.':
                                    this._State = State.PlusOKSymbolCrLfDot;
                                    this._Line.Append(symbol);
                                    break;

                                default:
                                    this._State = State.PlusOKSymbol;
                                    this._Line.Append(symbol);
                                    break;
                            }
                            break;

                        // Only a dot followed directly by CR LF ends the response; any other byte
                        // returns to ordinary line text.
                        case State.PlusOKSymbolCrLfDot:
                            if (symbol == '\r')
                                this._State = State.PlusOKSymbolCrLfDotCr;
                            else
                            {
                                this._State = State.PlusOKSymbol;
                                this._Line.Append(symbol);
                            }
                            break;

                        case State.PlusOKSymbolCrLfDotCr:
                            if (symbol == '\n')
                            {
                                this._State = State.PlusOKSymbolCrLfDotCrLf;
                                return;
                            }
                            this._State = State.Invalid;
                            return;

                        // Any byte after the terminator in the same Parse call is impossible,
                        // because the method returned; this only triggers when Parse is called
                        // again without Reset.
                        case State.PlusOKSymbolCrLfDotCrLf:
                            this._State = State.Invalid;
                            return;

                        case State.Minus:
                            if (symbol == 'E')
                                this._State = State.MinusE;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        case State.MinusE:
                            if (symbol == 'R')
                                this._State = State.MinusER;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        case State.MinusER:
                            if (symbol == 'R')
                                this._State = State.MinusERR;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        // As with '+OK', the byte after 'ERR' is skipped. The error text then
                        // builds up in _Line but is never added to Lines.
                        case State.MinusERR:
                            if (symbol == '\r')
                                this._State = State.MinusERRSymbolCr;
                            else
                                this._State = State.MinusERRSymbol;
                            break;

                        case State.MinusERRSymbol:
                            if (symbol == '\r')
                                this._State = State.MinusERRSymbolCr;
                            else
                                this._Line.Append(symbol);
                            break;

                        case State.MinusERRSymbolCr:
                            if (symbol == '\n')
                                this._State = State.MinusERRSymbolCrLf;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        // An error reply has one line only, so any byte after its CR LF is
                        // invalid.
                        case State.MinusERRSymbolCrLf:
                            this._State = State.Invalid;
                            return;

                    }
                }
            }

            public Boolean IsValid
            {
                get { return !(this._State == State.Invalid); }
            }

            public Boolean IsComplete
            {
                get { return this._State == State.PlusOKSymbolCrLfDotCrLf || this._State == State.MinusERRSymbolCrLf; }
            }

            public Boolean IsSuccessful
            {
                get { return this._State == State.PlusOKSymbolCrLfDotCrLf; }
            }

            /// <summary>
            /// Returns the '+OK' status text. It is empty until that line's CR LF is read, and it
            /// stays empty for '-ERR' replies.
            /// </summary>
            public String FirstLine
            {
                get
                {
                    if (this._Lines.Count <= 0)
                        return String.Empty;

                    return this._Lines[0];
                }
            }

            public IList<String> Lines
            {
                get { return this._Lines; }
            }

            /// <summary>
            /// Each state names the prefix matched so far; PlusOKSymbolCrLfDot, for example, means
            /// a dot was just read at the start of a line.
            /// </summary>
            private enum State
            {
                Default = 0,
                Invalid = 1,
                Plus = 2,
                PlusO = 3,
                PlusOK = 4,
                PlusOKSymbol = 5,
                PlusOKSymbolCr = 6,
                PlusOKSymbolCrLf = 7,
                PlusOKSymbolCrLfDot = 8,
                PlusOKSymbolCrLfDotCr = 9,
                PlusOKSymbolCrLfDotCrLf = 10,
                Minus = 11,
                MinusE = 12,
                MinusER = 13,
                MinusERR = 14,
                MinusERRSymbol = 15,
                MinusERRSymbolCr = 16,
                MinusERRSymbolCrLf = 17
            }
        }

        /// <summary>
        /// The multi-line state machine cut down to one status line: it completes on the first CR
        /// LF after '+OK' or '-ERR'. For both outcomes, the text after the status word, minus its
        /// first byte, stays in _Line and is returned as FirstLine. '-ERR no such message' gives
        /// 'no such message'.
        /// </summary>
        internal sealed class SingleLineResponseParser : IResponseParser
        {
            private readonly StringBuilder _Line = new StringBuilder(1024);

            private State _State;

            public void Reset()
            {
                this._State = State.Default;
                this._Line.Length = 0;
            }

            public void Parse(IResponseParserBlock block)
            {
                while (block.ReceiveSize > 0)
                {
                    Char symbol = (Char)block.ReceiveBuffer[block.ReceiveOffset];
                    block.ReceiveOffset++;

                    switch (this._State)
                    {
                        case State.Default:
                            switch (symbol)
                            {
                                case '+':
                                    this._State = State.Plus;
                                    break;

                                case '-':
                                    this._State = State.Minus;
                                    break;

                                default:
                                    this._State = State.Invalid;
                                    return;
                            }
                            break;

                        case State.Invalid:
                            return;

                        case State.Plus:
                            switch (symbol)
                            {
                                case ' ':
                                    this._State = State.Plus;
                                    break;

                                case 'O':
                                    this._State = State.PlusO;
                                    break;

                                default:
                                    this._State = State.Invalid;
                                    return;
                            }
                            break;

                        case State.PlusO:
                            if (symbol == 'K')
                                this._State = State.PlusOK;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        case State.PlusOK:
                            if (symbol == '\r')
                                this._State = State.PlusOKSymbolCr;
                            else
                                this._State = State.PlusOKSymbol;
                            break;

                        case State.PlusOKSymbol:
                            if (symbol == '\r')
                                this._State = State.PlusOKSymbolCr;
                            else
                                this._Line.Append(symbol);
                            break;

                        // Returns at once on LF, so any bytes after the status line remain
                        // unconsumed in the block.
                        case State.PlusOKSymbolCr:
                            if (symbol == '\n')
                            {
                                this._State = State.PlusOKSymbolCrLf;
                                return;
                            }
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }

                        // A byte after a completed line only reaches here when Parse is called
                        // again without Reset.
                        case State.PlusOKSymbolCrLf:
                            this._State = State.Invalid;
                            return;

                        case State.Minus:
                            if (symbol == 'E')
                                this._State = State.MinusE;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        case State.MinusE:
                            if (symbol == 'R')
                                this._State = State.MinusER;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        case State.MinusER:
                            if (symbol == 'R')
                                this._State = State.MinusERR;
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }
                            break;

                        case State.MinusERR:
                            if (symbol == '\r')
                                this._State = State.MinusERRSymbolCr;
                            else
                                this._State = State.MinusERRSymbol;
                            break;

                        case State.MinusERRSymbol:
                            if (symbol == '\r')
                                this._State = State.MinusERRSymbolCr;
                            else
                                this._Line.Append(symbol);
                            break;

                        case State.MinusERRSymbolCr:
                            if (symbol == '\n')
                            {
                                this._State = State.MinusERRSymbolCrLf;
                                return;
                            }
                            else
                            {
                                this._State = State.Invalid;
                                return;
                            }

                        case State.MinusERRSymbolCrLf:
                            this._State = State.Invalid;
                            return;
                    }
                }
            }

            public Boolean IsValid
            {
                get { return !(this._State == State.Invalid); }
            }

            /// <summary>
            /// Complete for either status; IsSuccessful tells '+OK' apart from '-ERR'.
            /// </summary>
            public Boolean IsComplete
            {
                get { return this._State == State.PlusOKSymbolCrLf || this._State == State.MinusERRSymbolCrLf; }
            }

            public Boolean IsSuccessful
            {
                get { return this._State == State.PlusOKSymbolCrLf; }
            }

            /// <summary>
            /// Holds partial text while the line is still arriving, so FirstLine should only be
            /// read once IsComplete is true.
            /// </summary>
            public String FirstLine
            {
                get { return this._Line.ToString(); }
            }

            private enum State
            {
                Default = 0,
                Invalid = 1,
                Plus = 2,
                PlusO = 3,
                PlusOK = 4,
                PlusOKSymbol = 5,
                PlusOKSymbolCr = 6,
                PlusOKSymbolCrLf = 7,
                Minus = 8,
                MinusE = 9,
                MinusER = 10,
                MinusERR = 11,
                MinusERRSymbol = 12,
                MinusERRSymbolCr = 13,
                MinusERRSymbolCrLf = 14
            }
        }
    }
}
