/*
 * Keeps the client side of a POP3 session: the option flags the server supports, a history of
 * protocol states, the login exchange, the TCP socket and three parsers for server replies. The
 * callback supplies the login type, user name, password and timeout, and receives errors.
 * BeginAuthentification sends the first login command and replaces the head of the state history.
 * CompleteAuthentification runs once the head state is known and finishes the NTLM handshake if
 * needed. Each parser reads bytes from the session's receive buffer from ReceiveOffset onward,
 * moves that offset forward and keeps its state until Reset is called.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Principal;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.Protocols.TCP.Node;
using Dravodor.InternetMail.Protocols.TCP.Client;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.SMTP.Client;

namespace Dravodor.InternetMail.POP3.Client
{

    /// <summary>
    /// Represents the POP3 client session state.
    /// </summary>
    public sealed class Pop3ClientSession : IPop3ClientSession, ILoggerSite
    {

        /// <summary>
        /// Bit flags of the options the server supports; 0 means none. The option methods below OR,
        /// AND and mask these bits.
        /// </summary>
        private Pop3ClientOptions _Options = 0;
        /// <summary>
        /// Stays null until the CustomData getter first runs and creates the dictionary.
        /// </summary>
        private Dictionary<String, Object> _CustomData;
        /// <summary>
        /// Stays 0 until BeginAuthentification stores the type the callback chose.
        /// </summary>
        private AuthenticationType _AuthenticationType = 0;
        /// <summary>
        /// BeginAuthentification sets this to false and CompleteAuthentification sets it to true; a
        /// failed NTLM handshake leaves it false.
        /// </summary>
        private Boolean _Authenticated = false;
        /// <summary>
        /// History of states. The login methods swap and read its First node, so it must hold at
        /// least one entry before they run.
        /// </summary>
        private LinkedList<Pop3ClientState> _States = new LinkedList<Pop3ClientState>();
        /// <summary>
        /// Assigned only after Connect succeeds and set back to null by Disconnect.
        /// </summary>
        private ITcpClientSocket _Socket;
        /// <summary>
        /// Each parser is one instance reused for every reply, so it must be Reset before it reads
        /// the next response.
        /// </summary>
        private readonly SingleLineResponseParser _SingleLineParser = new SingleLineResponseParser();
        private readonly MultiLineResponseParser _MultiLineParser = new MultiLineResponseParser();
        private readonly BlockResponseParser _BlockParser = new BlockResponseParser();

        /// <summary>
        /// Initializes the new session instance with a callback.
        /// </summary>
        /// <param name="callback">An POP3 client callback session handler.</param>
        public Pop3ClientSession(IPop3ClientCallback callback)
        {
            // The callback is stored without a check. Every member that reports errors or asks for
            // credentials dereferences it.
            Callback = callback;
        }

        /// <summary>
        /// Gets the POP3 callback.
        /// </summary>
        protected IPop3ClientCallback Callback
        {
            get;
            set;
        }

        /// <summary>
        /// Raises the exception. The node session will catch this exception.
        /// </summary>
        public override void RaiseException(Exception exception)
        {
            // Reports only the message, with state None, and does not rethrow, so the exception
            // ends here.
            Callback.OnError(this, Pop3ClientState.None, exception.Message);
        }

        /// <summary>
        /// Resets the supported protocol options.
        /// </summary>
        public override void ResetOptions()
        {
            // Clears every flag, so GetOptionSupported returns false for every option until
            // SetOptionSupported runs again.
            _Options = 0;
        }

        /// <summary>
        /// Sets the options as supported by the server.
        /// </summary>
        /// <param name="option">An option field.</param>
        public override void SetOptionSupported(Pop3ClientOptions option)
        {
            // OR adds the given bits and keeps the others; setting A and then B leaves both set.
            _Options |= option;
        }

        /// <summary>
        /// Gets true if the options are supported...
        /// </summary>
        /// <param name="option">An option field.</param>
        /// <returns>True if the option is supported; otherwise false.</returns>
        public override Boolean GetOptionSupported(Pop3ClientOptions option)
        {
            // True when any bit of the argument is set, so a combined flag counts as supported
            // even if only one of its bits matches.
            return (_Options & option) == 0 ? false : true;
        }

        /// <summary>
        /// Sets the options usupported by the server.
        /// </summary>
        /// <param name="option">An option field.</param>
        public override void SetOptionUnsupported(Pop3ClientOptions option)
        {
            // Masks off only the given bits and leaves the rest set.
            _Options &= ~option;
        }

        /// <summary>
        /// Gets an option value.
        /// </summary>
        /// <param name="option">An option.</param>
        /// <returns>An option value; otherwise 0.</returns>
        public override Int32 GetOptionValue(Pop3ClientOptions option)
        {
            // Only Availability has a value, the login delay. Any other option gives 0 whether or
            // not it is supported.
            switch (option)
            {
                case Pop3ClientOptions.Availability:
                    return OptionLoginDelay;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the state history.
        /// </summary>
        public override LinkedList<Pop3ClientState> States
        {
            get
            {
                return _States;
            }

            // Replaces the whole list reference. Later login calls work on the new list.
            set
            {
                _States = value;
            }
        }

        /// <summary>
        /// Gets the single line response parser.
        /// </summary>
        public override IResponseParser SingleLineParser
        {
            get
            {
                return _SingleLineParser;
            }
        }

        /// <summary>
        /// Gets the multi line response parser.
        /// </summary>
        public override IMultiLineResponseParser MultiLineParser
        {
            get
            {
                return _MultiLineParser;
            }
        }

        /// <summary>
        /// Gets the block response parser.
        /// </summary>
        public override IBlockResponseParser BlockParser
        {
            get
            {
                return _BlockParser;
            }
        }

        /// <summary>
        /// Gets or sets the host name.
        /// </summary>
        public override String Hostname
        {
            // Connect takes its host name as a parameter and does not set this property.
            get;
            set;
        }

        /// <summary>
        /// Gets the time that must elapse after a TcpConnect before an POP3-Client
        /// is permitted to access an POP3 account with the POP3-Server. After this time
        /// has passed the POP3-Client must either make an explicit request to the POP3-Server
        /// for additional time or must issue the QUIT command. If the POP3-Client
        /// does not explicitly request additional time or issue the QUIT command, the
        /// POP3-Server will presume that it has died and will allow access to other
        /// POP3-Client.
        /// </summary>
        public override Int32 OptionLoginDelay
        {
            // Returned by GetOptionValue for the Availability option. This class never assigns it,
            // so it reads 0 unless set from outside.
            get;
            set;
        }

        /// <summary>
        /// Gets on optional user specific custom data objects. The object is initialize first time you invoke this getter.
        /// </summary>
        public override Dictionary<String, Object> CustomData
        {
            get
            {
                // Created on the first read; every later read returns the same dictionary.
                if (_CustomData == null)
                {
                    _CustomData = new Dictionary<String, Object>();
                }

                return _CustomData;
            }
        }

        /// <summary>
        /// Gets the authentication type.
        /// </summary>
        public override AuthenticationType AuthenticationType
        {
            get
            {
                return _AuthenticationType;
            }
        }

        /// <summary>
        /// Gets true if the session is authenticated.
        /// </summary>
        public override Boolean Authenticated
        {
            get
            {
                return _Authenticated;
            }
        }

        /// <summary>
        /// Starts the authentication with the server.
        /// </summary>
        public override void BeginAuthentification()
        {
            // Cleared first, so a session that logs in again reads as unauthenticated until
            // CompleteAuthentification succeeds.
            _Authenticated = false;
            // The callback is asked once for the type, once for the login and once for the
            // password.
            _AuthenticationType = Callback.GetUserAuthenticationType(this);
            String username = Callback.GetUserLogin(this);
            String passwd = Callback.GetUserPassword(this);

            // SASL PLAIN layout: an empty authorization id, then NUL, user, NUL, password, in
            // Base64. User "a" and password "b" give bytes 00 61 00 62, which encode to
            // "AGEAYg==". The bytes come from Encoding.Default, so non-ASCII characters depend on
            // the platform's default code page. The value is built for every type but only Plain
            // sends it.
            String login = Convert.ToBase64String(Encoding.Default.GetBytes('\0' + username + '\0' + passwd));

            // Each branch writes its command, appends an internal state and removes the head, so
            // the list keeps its length. With one entry, the new state becomes First. An empty
            // list makes RemoveFirst throw InvalidOperationException after the command is already
            // written.
            switch (AuthenticationType)
            {
                case AuthenticationType.Plain:
                    TextProtocol.Write(this, "AUTH PLAIN " + login + "\r\n");
                    States.AddLast(Pop3ClientState.InternalAuth);
                    States.RemoveFirst();
                    break;
                case AuthenticationType.Login:
                    TextProtocol.Write(this, "AUTH LOGIN\r\n");
                    States.AddLast(Pop3ClientState.InternalLogin);
                    States.RemoveFirst();
                    break;
                case AuthenticationType.User:
                    TextProtocol.Write(this, "USER " + username + "\r\n");
                    States.AddLast(Pop3ClientState.InternalUser);
                    States.RemoveFirst();
                    break;
                case AuthenticationType.Apop:
                    Object challenge;
                    // APOP needs the server's greeting challenge stored under MD5Prefix in
                    // CustomData beforehand. Without it the method throws before anything is
                    // written, and States is left unchanged.
                    if(CustomData.TryGetValue(SessionCustomDataKeys.MD5Prefix, out challenge) == false)
                        throw new InvalidOperationException("MD5 challenge not specified.");
                    // The digest covers the challenge text joined directly to the password, sent
                    // as hex. The challenge is an Object, so its ToString is what gets hashed.
                    TextProtocol.Write(this, "APOP " + username + " " + CodingHelper.GetMD5HashHex(challenge + passwd) + "\r\n");
                    States.AddLast(Pop3ClientState.InternalApop);
                    States.RemoveFirst();
                    break;
                case AuthenticationType.CramMD5:
                    TextProtocol.Write(this, "AUTH CRAM-MD5\r\n");
                    States.AddLast(Pop3ClientState.InternalMD5);
                    States.RemoveFirst();
                    break;
                case AuthenticationType.Negotiate:
                    TextProtocol.Write(this, "AUTH NTLM\r\n");
                    States.AddLast(Pop3ClientState.InternalNegotiate);
                    States.RemoveFirst();
                    break;
                default:
                    // Reached after _Authenticated was cleared and the type stored, so the session
                    // is left unauthenticated with the unsupported type recorded.
                    throw new InvalidOperationException(String.Format("Unsupported authentication type. '{0}'",
                        _AuthenticationType.ToString()));
            }
        }

        /// <summary>
        /// Completes the authentication.
        /// </summary>
        public override void CompleteAuthentification()
        {
            // States.First is null on an empty list, so this needs a non-empty history. Every type
            // except NTLM counts as done as soon as this is called, so the caller must call it
            // only after the server accepts the login.
            if (States.First.Value == Pop3ClientState.InternalNegotiate)
            {
                //
                // negotate
                // 
                NetworkCredential credential = null;

                // A null or empty login selects the credentials of the current process instead of
                // an explicit user and password.
                String username = Callback.GetUserLogin(this);
                if (String.IsNullOrEmpty(username))
                {
                    credential = CredentialCache.DefaultNetworkCredentials;
                }
                else
                {
                    credential = new NetworkCredential(username, Callback.GetUserPassword(this));
                }

                //
                // plain network stream...
                //
                NegotiateStreamWrapper stream = new NegotiateStreamWrapper(Socket.SocketStream);

                //
                // digest stream...
                //
                NegotiateStream negotiate = new NegotiateStream(stream, true);

                try
                {
                    // Runs the handshake synchronously over the socket with an empty target name.
                    // ProtectionLevel.None adds no signing or encryption afterwards, and
                    // Identification lets the server identify the client but not impersonate it.
                    negotiate.AuthenticateAsClient(credential, String.Empty, ProtectionLevel.None,
                        TokenImpersonationLevel.Identification);
                    _Authenticated = true;
                }
                catch (Exception e)
                {
                    // The error is reported with the current head state and not rethrown;
                    // _Authenticated stays false.
                    Callback.OnError(this, States.First.Value, e.Message);
                }
            }
            else
            {
                // No further exchange happens here; the server's earlier reply is taken as
                // success.
                _Authenticated = true;
            }
        }

        /// <summary>
        /// Gets the underlying TCP client socket.
        /// </summary>
        public override ITcpClientSocket Socket
        {
            get
            {
                return _Socket;
            }
        }

        /// <summary>
        /// Connects to the server.
        /// </summary>
        /// <param name="securityCallback">A security callback.</param>
        /// <param name="hostname">The host name or address of the server.</param>
        /// <param name="port">The server port.</param>
        public override ITcpClientSocket Connect(ITcpSecurityCallback securityCallback, String hostname, Int32 port)
        {

            TcpClientSocket socket = null;

            IPAddress ip;
            // A literal IPv4 or IPv6 address gets a socket of the matching address family. A name
            // uses the default constructor and is passed on unchanged to Connect.
            if (IPAddress.TryParse(hostname, out ip))
            {
                socket = new TcpClientSocket(new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp));
            }
            else
            {
                socket = new TcpClientSocket();
            }

            // Both timeouts come from the callback, truncated to whole milliseconds; a 30-second
            // timeout gives 30000.
            socket.SendTimeout = socket.ReceiveTimeout =
                (Int32)Callback.SessionTimeout.TotalMilliseconds;

            //
            // connect...
            //
            try
            {
                socket.Connect(securityCallback, hostname, port);
            }
            catch
            {
                // The cast through Object lets the check compile whatever TcpClientSocket
                // implements. The socket is disposed so a failed connect does not leave it open.
                // The bare throw keeps the original exception, and _Socket keeps its previous
                // value.
                IDisposable disposable = (Object)socket as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                throw;
            }
            // Stored only after a successful connect, so Socket never exposes a half-opened
            // socket.
            _Socket = socket;
            return socket;
        }

        /// <summary>
        /// Disconnects from the server.
        /// </summary>
        public override void Disconnect()
        {
            base.Disconnect();
            // Cleared after the base call, so Socket reads null once disconnected.
            _Socket = null;
        }

        /// <summary>
        /// Writes the received buffer...
        /// </summary>
        public override void WriteReceiveLog()
        {
            // Both log methods pass this session to shared helpers, so WriteEnabled and
            // SessionName below decide what is logged and how it is named.
            _WriteReceiveLog(this);
        }

        /// <summary>
        /// Writes the send buffer...
        /// </summary>
        public override void WriteSendLog()
        {
            _WriteSendLog(this);
        }

        #region SingleLineResponseParser...

        /// <summary>
        /// A byte-by-byte state machine for a one-line reply, "+OK text\r\n" or "-ERR text\r\n". It
        /// stops at the first CRLF and leaves any later bytes in the buffer. Once it reaches
        /// Invalid, it returns without reading anything more.
        /// </summary>
        internal sealed class SingleLineResponseParser : IResponseParser
        {

            /// <summary>
            /// Each state is named after the part of the reply matched so far; the CrLf states are
            /// final.
            /// </summary>
            enum State
            {
                Default, Invalid, Plus, PlusO, PlusOK, PlusOKSymbol, PlusOKSymbolCr, PlusOKSymbolCrLf, Minus, MinusE, MinusER, MinusERR,
                MinusERRSymbol, MinusERRSymbolCr, MinusERRSymbolCrLf
            }

            State _State = State.Default;
            /// <summary>
            /// Holds the text after the status word, without the one character that follows OK or
            /// ERR. "+OK hello" stores "hello", and "+OKx" stores nothing for the x.
            /// </summary>
            readonly StringBuilder _Line = new StringBuilder(1024);

            /// <summary>
            /// Resets the parser...
            /// </summary>
            public void Reset()
            {
                _State = State.Default;
                _Line.Length = 0;
            }

            /// <summary>
            /// discards all data send to the parser as we analyze a server response...
            /// </summary>
            /// <param name="session">A session with received session buffer...</param>
            public void Parse(NetworkSessionBase session)
            {
                // Each pass reads one byte and moves ReceiveOffset forward. Apart from the
                // returns, only an empty buffer ends the loop, so a partial reply is resumed by
                // the next call.
                while (session.ReceiveSize > 0)
                {
                    // Each byte becomes one character directly, with no multi-byte decoding.
                    Char ch = (Char)session.ReceiveBuffer[session.ReceiveOffset];
                    session.ReceiveOffset++;
                    switch (_State)
                    {
                        case State.Default:
                            // The first byte chooses the branch; anything other than '+' or '-',
                            // even a leading space, makes the reply invalid.
                            switch (ch)
                            {
                                case '+':
                                    _State = State.Plus;
                                    break;
                                case '-':
                                    _State = State.Minus;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.Invalid:
                            return;
                        case State.Plus:
                            switch (ch)
                            {
                                case 'O':
                                    _State = State.PlusO;
                                    break;
                                // Spaces between '+' and 'O' are skipped, so "+ OK" is accepted as
                                // well.
                                case ' ':
                                    _State = State.Plus;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.PlusO:
                            switch (ch)
                            {
                                case 'K':

                                    _State = State.PlusOK;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.PlusOK:
                            switch (ch)
                            {
                                // "+OK\r\n" goes straight to the CR state, leaving FirstLine
                                // empty.
                                case '\r':
                                    _State = State.PlusOKSymbolCr;
                                    break;
                                default:
                                    // This character is read but not stored; it is normally the
                                    // space after OK.
                                    _State = State.PlusOKSymbol;
                                    break;
                            }
                            break;
                        case State.PlusOKSymbol:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.PlusOKSymbolCr;
                                    break;
                                default:
                                    // Text builds up until CR; "+OK 2 320\r\n" leaves FirstLine as
                                    // "2 320".
                                    _Line.Append(ch);
                                    break;
                            }
                            break;
                        case State.PlusOKSymbolCr:
                            switch (ch)
                            {
                                case '\n':
                                    _State = State.PlusOKSymbolCrLf;
                                    // Returns right after LF without reading more, so any
                                    // following bytes stay in the buffer.
                                    return;
                                default:
                                    // A CR that is not followed by LF makes the reply invalid.
                                    _State = State.Invalid;
                                    return;
                            }
                        case State.PlusOKSymbolCrLf:
                            // we ignore any input here...
                            _State = State.Invalid;
                            return;
                        case State.Minus:
                            switch (ch)
                            {
                                // "-ERR" must match exactly in upper case, and unlike '+' it
                                // allows no spaces before the letters.
                                case 'E':
                                    _State = State.MinusE;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.MinusE:
                            switch (ch)
                            {
                                case 'R':
                                    _State = State.MinusER;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.MinusER:
                            switch (ch)
                            {
                                case 'R':
                                    _State = State.MinusERR;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.MinusERR:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.MinusERRSymbolCr;
                                    break;
                                default:
                                    _State = State.MinusERRSymbol;
                                    break;
                            }
                            break;
                        case State.MinusERRSymbol:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.MinusERRSymbolCr;
                                    break;
                                default:
                                    _Line.Append(ch);
                                    break;
                            }
                            break;
                        case State.MinusERRSymbolCr:
                            switch (ch)
                            {
                                case '\n':
                                    _State = State.MinusERRSymbolCrLf;
                                    return;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                        case State.MinusERRSymbolCrLf:
                            // we ignore any input here...
                            _State = State.Invalid;
                            return;
                    }
                }
            }

            /// <summary>
            /// Gets true if the parser has a valid format as the server returns...
            /// </summary>
            public Boolean IsValid
            {
                get
                {
                    // True in every state except Invalid, including partial ones, so callers also
                    // need IsComplete.
                    return _State == State.Invalid ? false : true;
                }
            }

            /// <summary>
            /// Gets a value that indicates whether the server has responses with a successful or unsuccessful status...
            /// </summary>
            public Boolean IsComplete
            {
                get
                {
                    // Complete on either status. Only +OK counts as success below.
                    return _State == State.PlusOKSymbolCrLf || _State == State.MinusERRSymbolCrLf ? true : false;
                }
            }

            /// <summary>
            /// Gets a value that indicates the response has successful status...
            /// </summary>
            public Boolean IsSuccessful
            {
                get
                {
                    return _State == State.PlusOKSymbolCrLf ? true : false;
                }
            }

            /// <summary>
            /// Gets the first line...
            /// </summary>
            public String FirstLine
            {
                get
                {
                    // While the reply is incomplete this returns only the text read so far.
                    return _Line.ToString();
                }
            }
        }
        #endregion

        #region MultiLineResponseParser...
        /// <summary>
        /// Reads a multi-line reply. A +OK reply goes on line by line until a line holding only "."
        /// and CRLF. A -ERR reply ends after its first line. Each finished line is added to Lines,
        /// and the status text is the first entry.
        /// </summary>
        internal sealed class MultiLineResponseParser : IMultiLineResponseParser
        {

            enum State
            {
                Default, Invalid, Plus, PlusO, PlusOK, PlusOKSymbol, PlusOKSymbolCr, PlusOKSymbolCrLf, PlusOKSymbolCrLfDot,
                PlusOKSymbolCrLfDotCr, PlusOKSymbolCrLfDotCrLf,
                Minus, MinusE, MinusER, MinusERR, MinusERRSymbol, MinusERRSymbolCr, MinusERRSymbolCrLf
            }

            State _State = State.Default;
            readonly StringBuilder _Line = new StringBuilder(1024);
            /// <summary>
            /// Finished lines without their CRLF. The line-ending "." itself is never added.
            /// </summary>
            readonly List<String> _Lines = new List<String>();

            /// <summary>
            /// Resets the parser...
            /// </summary>
            public void Reset()
            {
                _State = State.Default;
                _Line.Length = 0;
                _Lines.Clear();
            }

            /// <summary>
            /// discards all data send to the parser as we analyze a server response...
            /// </summary>
            /// <param name="session">A session with received session buffer...</param>
            public void Parse(NetworkSessionBase session)
            {
                while (session.ReceiveSize > 0)
                {
                    Char ch = (Char)session.ReceiveBuffer[session.ReceiveOffset];
                    session.ReceiveOffset++;
                    switch (_State)
                    {
                        case State.Default:
                            switch (ch)
                            {
                                case '+':
                                    _State = State.Plus;
                                    break;
                                case '-':
                                    _State = State.Minus;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.Invalid:
                            return;
                        case State.Plus:
                            switch (ch)
                            {
                                case 'O':
                                    _State = State.PlusO;
                                    break;
                                case ' ':
                                    _State = State.Plus;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.PlusO:
                            switch (ch)
                            {
                                case 'K':

                                    _State = State.PlusOK;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.PlusOK:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.PlusOKSymbolCr;
                                    break;
                                default:
                                    _State = State.PlusOKSymbol;
                                    break;
                            }
                            break;
                        case State.PlusOKSymbol:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.PlusOKSymbolCr;
                                    break;
                                default:
                                    _Line.Append(ch);
                                    break;
                            }
                            break;
                        case State.PlusOKSymbolCr:
                            switch (ch)
                            {
                                case '\n':
                                    _State = State.PlusOKSymbolCrLf;
                                    // The line is stored and the builder cleared. For the status
                                    // line this stores the text after "+OK ".
                                    _Lines.Add(_Line.ToString());
                                    _Line.Length = 0;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.PlusOKSymbolCrLf:
                            // At the start of a line: CR means an empty line (stored as ""), '.'
                            // may start the end mark, and anything else is ordinary text.
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.PlusOKSymbolCr;
                                    break;
                                case '.':
                                    _State = State.PlusOKSymbolCrLfDot;
                                    // The dot is kept, so a line "..x" is stored as "..x" and a
                                    // dot followed by text stays as it is.
                                    _Line.Append(ch);
                                    break;
                                default:
                                    _State = State.PlusOKSymbol;
                                    _Line.Append(ch);
                                    break;
                            }
                            break;
                        case State.PlusOKSymbolCrLfDot:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.PlusOKSymbolCrLfDotCr;
                                    break;
                                default:
                                    _State = State.PlusOKSymbol;
                                    _Line.Append(ch);
                                    break;
                            }
                            break;
                        case State.PlusOKSymbolCrLfDotCr:
                            switch (ch)
                            {
                                case '\n':
                                    _State = State.PlusOKSymbolCrLfDotCrLf;
                                    // Complete. "+OK 2 msgs\r\n1 120\r\n2 200\r\n.\r\n" gives
                                    // Lines "2 msgs", "1 120", "2 200". "+OK\r\n.\r\n" gives a
                                    // single empty line. Later bytes stay in the buffer.
                                    return;
                                default:
                                    // A ".\r" that is not followed by LF makes the reply invalid.
                                    _State = State.Invalid;
                                    return;
                            }
                        case State.PlusOKSymbolCrLfDotCrLf:
                            // we ignore any input here...
                            _State = State.Invalid;
                            return;
                        case State.Minus:
                            switch (ch)
                            {
                                case 'E':
                                    _State = State.MinusE;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.MinusE:
                            switch (ch)
                            {
                                case 'R':
                                    _State = State.MinusER;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.MinusER:
                            switch (ch)
                            {
                                case 'R':
                                    _State = State.MinusERR;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.MinusERR:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.MinusERRSymbolCr;
                                    break;
                                default:
                                    _State = State.MinusERRSymbol;
                                    break;
                            }
                            break;
                        case State.MinusERRSymbol:
                            switch (ch)
                            {
                                case '\r':
                                    _State = State.MinusERRSymbolCr;
                                    break;
                                default:
                                    _Line.Append(ch);
                                    break;
                            }
                            break;
                        case State.MinusERRSymbolCr:
                            switch (ch)
                            {
                                case '\n':
                                    _State = State.MinusERRSymbolCrLf;
                                    // Unlike the +OK end, this does not return. If another byte
                                    // follows in the same buffer, the next pass reads it and the
                                    // state becomes Invalid.
                                    _Lines.Add(_Line.ToString());
                                    _Line.Length = 0;
                                    break;
                                default:
                                    _State = State.Invalid;
                                    return;
                            }
                            break;
                        case State.MinusERRSymbolCrLf:
                            // we ignore any input here...
                            _State = State.Invalid;
                            return;
                    }
                }
            }

            /// <summary>
            /// Gets true if the parser has a valid format as the server returns...
            /// </summary>
            public Boolean IsValid
            {
                get
                {
                    return _State == State.Invalid ? false : true;
                }
            }

            /// <summary>
            /// Gets a value that indicates whether the server has responses with a successful or unsuccessful status...
            /// </summary>
            public Boolean IsComplete
            {
                get
                {
                    // Complete after the end mark of a +OK reply or after the single line of a
                    // -ERR reply.
                    return _State == State.PlusOKSymbolCrLfDotCrLf || _State == State.MinusERRSymbolCrLf ? true : false;
                }
            }

            /// <summary>
            /// Gets a value that indicates the response has successful status...
            /// </summary>
            public Boolean IsSuccessful
            {
                get
                {
                    return _State == State.PlusOKSymbolCrLfDotCrLf ? true : false;
                }
            }

            /// <summary>
            /// Empty until the status line's CRLF has been read.
            /// </summary>
            public String FirstLine
            {
                get
                {
                    if (_Lines.Count == 0)
                    {
                        return String.Empty;
                    }
                    else
                    {
                        return _Lines[0];
                    }
                }
            }

            /// <summary>
            /// Gets the read lines...
            /// </summary>
            public IList<String> Lines
            {
                get
                {
                    // Returns the live list. Reset clears it, so callers that keep lines must copy
                    // them first.
                    return _Lines;
                }
            }
        }
        #endregion

        #region BlockResponseParser...
        /// <summary>
        /// Reads a message body in whole chunks instead of byte by byte. The first call splits off
        /// the status line, and a -ERR reply ends there. For +OK, each call copies the chunk's
        /// payload into Data and looks for the "\r\n.\r\n" end mark, even when that mark is split
        /// across chunks.
        /// </summary>
        internal sealed class BlockResponseParser : IBlockResponseParser
        {

            /// <summary>
            /// NewLine means the previous chunk ended in CRLF, which lets a lone ".\r\n" chunk be
            /// taken as the end mark.
            /// </summary>
            enum State { Default, Invalid, NewLine, PlusOKSymbolCrLfDotCrLf, MinusERRSymbolCrLf };
            State _State = State.Default;
            /// <summary>
            /// Holds only the latest chunk's payload and is replaced on each call that has payload;
            /// callers must take it between calls.
            /// </summary>
            Byte[] _Data;
            /// <summary>
            /// Makes only the first Parse after Reset look for the status line.
            /// </summary>
            Boolean _FirstLineSkipped = false;
            /// <summary>
            /// Rolling register of the last eight bytes seen across calls, so an end mark split
            /// between chunks is still found.
            /// </summary>
            Int64 _Tail = 0;

            /// <summary>
            /// Resets the parser.
            /// </summary>
            public void Reset()
            {
                _FirstLineSkipped = false;
                _State = State.Default;
                _Tail = 0;
                ResetData();
            }

            /// <summary>
            /// Resets only the response data...
            /// </summary>
            public void ResetData()
            {
                // Clears only the payload. The state, the first-line flag and the tail are kept,
                // so this is for use between chunks of one response.
                _Data = null;
            }

            /// <summary>
            /// Parses the received block data.
            /// </summary>
            /// <param name="session">A session with received session buffer...</param>
            public void Parse(NetworkSessionBase session)
            {
                // Works on the raw array with explicit offset and size instead of the buffer's
                // indexer.
                Byte[] buffer = session.ReceiveBuffer.DangerousGetArray();
                Int32 size = session.ReceiveSize;
                Int32 offset = session.ReceiveOffset;
                // Stays 0 after the first call, so later chunks are copied whole.
                Int32 firstLineLength = 0;

                //
                // analyze the first line; server return -ERR or +OK (it is possible that the first line does not fit in the buffer)....
                //
                if (_FirstLineSkipped == false)
                {
                    _FirstLineSkipped = true;
                    // Counts bytes up to and including the first LF that follows a CR. "+OK 120
                    // octets\r\n..." gives 16. With no CRLF in the chunk, the whole chunk counts
                    // as the first line.
                    for (Int32 i = 0; i < size; i++)
                    {
                        Int32 index = offset + i;
                        firstLineLength++;
                        // The check looks back one byte, so index 0 is skipped; this happens only
                        // when offset is 0.
                        if (index < 1)
                        {
                            continue;
                        }
                        else if (buffer[index - 1] == 13 && buffer[index] == 10)
                        {
                            // first line must end with EOL (\r\n)...
                            break;
                        }
                    }

                    // The stored first line includes its CRLF, unlike the other parsers.
                    FirstLine = Encoding.ASCII.GetString(buffer, offset, firstLineLength);

                    // Byte 45 is '-': the reply is complete at once, the rest of the chunk is
                    // discarded and Data is not filled.
                    if (firstLineLength > 0 && buffer[offset] == 45)
                    {
                        _State = State.MinusERRSymbolCrLf;
                        session.ReceiveOffset += session.ReceiveSize;
                        return;
                    }
                }

                //
                // if the buffer size is greater/equals than 5 then check only the last 5 bytes for the default end mark '\r\n.\r\n'
                //
                if (session.ReceiveBuffer.Count >= 5)
                {
                    Int32 index = session.ReceiveBuffer.Count - 1;
                    if (buffer[index - 4] == 13 && buffer[index - 3] == 10 && buffer[index - 2] == 46 && buffer[index - 1] == 13 && buffer[index] == 10)
                    {
                        _State = State.PlusOKSymbolCrLfDotCrLf;
                    }
                }
                else
                {
                    //
                    // check the last three bytes for the end mark after a new line...
                    //
                    if (_State == State.NewLine && session.ReceiveBuffer.Count == 3)
                    {
                        Int32 index = session.ReceiveBuffer.Count - 1;
                        if (buffer[index - 2] == 46 && buffer[index - 1] == 13 && buffer[index] == 10)
                            _State = State.PlusOKSymbolCrLfDotCrLf;
                    }
                }

                // Each byte of the chunk is shifted into the register, status line included, and
                // older bytes drop off the top.
                for (Int32 i = 0; i < size; i++)
                {
                    _Tail = (_Tail << 8) | buffer[offset + i];
                }
                // The 40-bit mask keeps the last five bytes. A chunk ending "x\r\n" followed by a
                // chunk ".\r\n" leaves 0D 0A 2E 0D 0A there and matches.
                if ((_Tail & 0xFFFFFFFFFFL) == 0x0D0A2E0D0AL)
                {
                    _State = State.PlusOKSymbolCrLfDotCrLf;
                }

                //
                // is the block not complete yet...
                //
                if (_State != State.PlusOKSymbolCrLfDotCrLf)
                {
                    // Any earlier NewLine flag is cleared and worked out again from this chunk
                    // below.
                    _State = State.Default;

                    //
                    // check whether the next block may be a new line...
                    //
                    if (session.ReceiveBuffer.Count >= 2)
                    {
                        // A chunk ending in CRLF marks the start of a new line for the next call.
                        Int32 index = session.ReceiveBuffer.Count - 1;
                        if (buffer[index - 1] == 13 && buffer[index] == 10)
                            _State = State.NewLine;
                    }
                }

                Int32 len;
                if (_State == State.PlusOKSymbolCrLfDotCrLf)
                {
                    len = Math.Max(0, session.ReceiveSize - firstLineLength - 3);
                }
                else
                {
                    // Otherwise everything after the status line is payload; on later calls that
                    // is the whole chunk.
                    len = session.ReceiveSize - firstLineLength;
                }

                // With no payload, Data keeps whatever it held before.
                if (len != 0)
                {
                    _Data = new Byte[len];
                    Array.Copy(buffer, offset + firstLineLength, _Data, 0, len);
                }

                // The whole chunk is always consumed, so nothing is left for another parser.
                session.ReceiveOffset += session.ReceiveSize;
            }

            /// <summary>
            /// Gets true if the parser has a valid format.
            /// </summary>
            public Boolean IsValid
            {
                get
                {
                    return _State == State.Invalid ? false : true;
                }
            }

            /// <summary>
            /// Gets a value that indicates whether the server has responses with a successful or unsuccessful status...
            /// </summary>
            public Boolean IsComplete
            {
                get
                {
                    // Complete after a -ERR first line or after the end mark.
                    return _State == State.PlusOKSymbolCrLfDotCrLf || _State == State.MinusERRSymbolCrLf ? true : false;
                }
            }

            /// <summary>
            /// Gets a value that indicates the response has successful status...
            /// </summary>
            public Boolean IsSuccessful
            {
                get
                {
                    return _State == State.PlusOKSymbolCrLfDotCrLf ? true : false;
                }
            }

            /// <summary>
            /// Gets the first line...
            /// </summary>
            public String FirstLine
            {
                get;
                // Set on the first Parse after Reset. If the status line does not end within that
                // chunk, this holds the whole chunk.
                protected set;
            }

            /// <summary>
            /// Gets the response buffer.
            /// </summary>
            public Byte[] Data
            {
                get
                {
                    // Returns the internal array itself, not a copy.
                    return _Data;
                }
            }
        }
        #endregion

        #region ILoggerSite Members

        /// <summary>
        /// Gets the session name.
        /// </summary>
        public String SessionName
        {
            // Built from the hash code, so two sessions can share a name if their hash codes
            // collide.
            get { return String.Format("POP3[C].Id.{0}", GetHashCode()); }
        }

        /// <summary>
        /// Gets the owner.
        /// </summary>
        public String Name
        {
            // The same fixed name for every client session.
            get { return "POP3[C]"; }
        }

        /// <summary>
        /// Gets true if the log data are enabled.
        /// </summary>
        /// <param name="sendMode">True if the data are sent.</param>
        /// <returns>True if the data should be logged.</returns>
        public Boolean WriteEnabled(Boolean sendMode)
        {
            //
            // if logging is on and we send data, then write the log...
            //
            if (LoggerFactory.Logger == null)
                return false;
            else if (sendMode == true)
                return true;
            else if (LoggerFactory.Logger.IncludeMessegeData == true)
                return true;
            else
                return !States.Contains(Pop3ClientState.RetrieveData);
        }

        #endregion

    }
}
