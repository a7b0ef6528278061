/*
 * Runs an abstract SMTP listener that accepts TCP clients, wraps each one in an SMTPSession and
 * drives that session line by line through a state machine of commands, authentication exchanges
 * and message data. The server owns the listener, a session table keyed by session id and a
 * per-host connection counter. Sessions call back into it for every policy decision (client,
 * sender, recipient, mailbox size, authentication) and for message storage through BeginMessage,
 * CommitMessage and RollbackMessage. Each session receives lines in OnLineReaded, which dispatches
 * on WaitedCommandState, and replies through _SendData. Start must run before clients can connect;
 * Stop or Dispose closes the listener and disposes every tracked session.
 */
using System.Net.Sockets;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System;
using System.Net.Security;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.IO;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.IO;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail;
using Dravodor.InternetMail.SMTP.Server.Parser;

namespace Dravodor.InternetMail.SMTP.Server
{
    /// <summary>
    /// Class implements multi threaded SMTP server.
    /// </summary>
    public abstract class SMTPServer : IDisposable
    {
        /// <summary>
        /// SMTP session of one connected client.
        /// </summary>
        public class SMTPSession : ISMTPSession, IAuthenticationNTLMSite, ILoggerSite
        {
            /// <summary>
            /// Builds the parameter patterns once for all sessions. Each pattern captures a named
            /// param and value, and the value must be followed by whitespace or the end of the
            /// argument text. The address patterns allow optional angle brackets and spaces around
            /// a value made of word characters and @ . - * + = # /.
            /// </summary>
            static SMTPSession()
            {
                // The MAIL patterns cover FROM, SIZE and BODY. SIZE and BODY values are plain word
                // characters, so SIZE=abc still matches here and is rejected later by
                // long.TryParse in MAIL.
                _RegexMAILs = new Regex[3];

                _RegexMAILs[0] = new Regex(
                    @"(?<param>FROM)[\s]{0,}:\s{0,}<?\s{0,}(?<value>[\w\@\.\-\*\+\=\#\/]*)\s{0,}>?(\s|$)",
                    RegexOptions.IgnoreCase);
                _RegexMAILs[1] = new Regex(@"(?<param>SIZE)[\s]{0,}=\s{0,}(?<value>[\w]*)(\s|$)", RegexOptions.IgnoreCase);
                _RegexMAILs[2] = new Regex(@"(?<param>BODY)[\s]{0,}=\s{0,}(?<value>[\w]*)(\s|$)", RegexOptions.IgnoreCase);

                // The RCPT patterns cover only TO and SIZE; no pattern here matches a BODY
                // parameter.
                _RegexRCPT = new Regex[2];

                _RegexRCPT[0] = new Regex(
                    @"(?<param>TO)[\s]{0,}:\s{0,}<?\s{0,}(?<value>[\w\@\.\-\*\+\=\#\/]*)\s{0,}>?(\s|$)",
                    RegexOptions.IgnoreCase);
                _RegexRCPT[1] = new Regex(@"(?<param>SIZE)[\s]{0,}=\s{0,}(?<value>[\w]*)(\s|$)", RegexOptions.IgnoreCase);
            }

            private static Regex[] _RegexMAILs;
            private static Regex[] _RegexRCPT;

            /// <summary>
            /// Tracks which transaction steps have succeeded (greeting, sender, recipients) and
            /// answers whether MAIL, RCPT and DATA may run next; ResetState and ResetOneMessState
            /// clear it.
            /// </summary>
            private readonly SMTPCommandsValidator _CommandValidator = new SMTPCommandsValidator();
            private readonly SMTPServer _SMTPServer;
            /// <summary>
            /// Maps each accepted recipient, as the client wrote it, to the forward path from
            /// ValidateMailTo. Keys compare case-insensitively, so repeating RCPT for the same
            /// address in different case overwrites one entry instead of adding a second, and it
            /// does not count twice against MaxRecipients.
            /// </summary>
            private readonly Dictionary<string, string> _RecipientForwards = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            private string _ClientAddress;
            /// <summary>
            /// Counts unrecognised commands for the whole session; neither RSET nor a new greeting
            /// resets it, so the MaxBadCommands limit applies across transactions.
            /// </summary>
            private int _BadCmdCount;
            /// <summary>
            /// Incremented only after CommitMessage returns, and compared with
            /// MaxMessageCountPerSession when MAIL starts a new transaction.
            /// </summary>
            private int _RecivedMessagesCount;
            private bool _ChunkingErrors;

            /// <summary>
            /// Starts as the network stream and is replaced by the SslStream when TLS starts; the
            /// reader and writer follow it only after _CreateStreamReaderWriter runs again.
            /// </summary>
            private Stream _InboundStream;

            private TcpClient _TcpClient;
            private AsyncStreamReader _Reader;

            private TextStreamWriter _Writer;

            /// <summary>
            /// Non-null only after a successful authentication; Authenticated is derived from it,
            /// and Dispose disposes it.
            /// </summary>
            private ISMTPSessionSite _SessionSite;
            private SslStream _SslStream;
            /// <summary>
            /// Set by EHLO when the announced domain does not resolve to the client's address.
            /// </summary>
            private bool _PosiblySpam;
            /// <summary>
            /// Hands decoded NTLM tokens from the reader callback to the thread-pool worker running
            /// the NTLM authentication; OnLineReaded and ReadData lock the queue while touching it.
            /// </summary>
            private Queue<byte[]> _DataForNTLM = new Queue<byte[]>();

            /// <summary>
            /// Wraps an accepted client: applies ConnectionTimeout to reads and writes, starts TLS
            /// at once for a Secure channel, then builds the line reader and writer over the
            /// resulting stream. The ChannelType check runs before any resource is touched, so
            /// Secure combined with any other flag throws without cleanup. Any later failure
            /// disposes the partial session and rethrows to OnAcceptTcpClient. SessionID is the
            /// TcpClient's hash code as text, and AddSession rejects a duplicate id.
            /// </summary>
            internal SMTPSession(TcpClient tcpClient, SMTPServer server)
            {
                // Store SMTP service
                _SMTPServer = server;

                // Validate connection type
                if ((_SMTPServer.ChannelType & ChannelType.Secure) != 0 && _SMTPServer.ChannelType != ChannelType.Secure)
                    throw new ArgumentException("SSL connection type can not be used with other types!");

                try
                {
                    _InboundStream = tcpClient.GetStream();
                    // Timeouts go on the raw stream first because _StartSslSession copies them
                    // from it into the SslStream.
                    _InboundStream.WriteTimeout = _InboundStream.ReadTimeout = server.ConnectionTimeout;

                    // Secure channel starts SSL immediately
                    if (_SMTPServer.ChannelType == ChannelType.Secure)
                        _StartSslSession();

                    // Create stream reader and writer
                    _CreateStreamReaderWriter();

                    // Save TCP client
                    _TcpClient = tcpClient;

                    // Assign session id
                    SessionID = tcpClient.GetHashCode().ToString(CultureInfo.InvariantCulture);

                    // Default body is 7-bit
                    this.BodyType = BodyType._7BIT;

                    SessionStartTime = DateTime.Now;
                }
                catch (Exception)
                {
                    // Clean up 
                    Dispose();

                    // Propagate exception
                    throw;
                }
            }

            /// <summary>
            /// Closes any previous reader and writer before binding new ones to the current
            /// _InboundStream. STARTTLS relies on this so that after the handshake all reads and
            /// writes go through the SslStream rather than the plain network stream. The reader
            /// reports each received line to OnLineReaded.
            /// </summary>
            private void _CreateStreamReaderWriter()
            {
                if (_Reader != null)
                {
                    _Reader.Close();
                    _Reader = null;
                }

                if (_Writer != null)
                {
                    _Writer.Close();
                    _Writer = null;
                }

                _Reader = new AsyncStreamReader(_InboundStream, OnLineReaded);

                // Replies are encoded with Encoding.Default, while received lines are decoded as
                // ASCII in OnLineReaded.
                _Writer = new TextStreamWriter(_InboundStream, Encoding.Default);
            }

            /// <summary>
            /// Gets SMTP session owner site.
            /// </summary>
            public ISMTPSessionSite SessionSite
            {
                get { return _SessionSite; }
            }

            /// <summary>
            /// Gets if SMTP session is authenticated.
            /// </summary>
            public bool Authenticated
            {
                get
                {
                    // Authentication is judged only by whether AuthentificateUser returned a site;
                    // a failed attempt stores null here again.
                    return SessionSite != null;
                }
            }

            /// <summary>
            /// Holds the CRAM-MD5 challenge issued by AUTH so the client's digest reply can be
            /// checked with it as salt.
            /// </summary>
            private string _Challenge { get; set; }

            /// <summary>
            /// Upgrades the current stream to TLS as server. It refuses to proceed without a
            /// certificate, wraps the stream with leaveInnerStreamOpen set, performs the handshake
            /// synchronously and then makes the SslStream the session's stream. A handshake failure
            /// throws to the caller: the constructor for Secure channels, or OnLineReaded's handler
            /// for STARTTLS.
            /// </summary>
            private void _StartSslSession()
            {
                // Don't allow SSL without certificate
                if (_SMTPServer.Certificate == null)
                    throw new Exception("Certificate is not found in the certificate store");

                _InboundStream.Flush();

                _SslStream = new SslStream(_InboundStream, true) { ReadTimeout = _InboundStream.ReadTimeout, WriteTimeout = _InboundStream.WriteTimeout };
                // Only TLS 1.0, 1.1 and 1.2 are offered; the first false means no client
                // certificate is requested and the last false skips revocation checking.
                _SslStream.AuthenticateAsServer(_SMTPServer.Certificate, false, System.Security.Authentication.SslProtocols.Tls | System.Security.Authentication.SslProtocols.Tls11 | System.Security.Authentication.SslProtocols.Tls12, false);

                _InboundStream = _SslStream;
            }


            /// <summary>
            /// Gets SMTP commands what side waits.
            /// </summary>
            protected enum WaitedCommandStateEnum
            {
                /// <summary>
                /// Specifies waiting commands, ex. {MAIL, RCPT,..}
                /// </summary>
                Command = 0,
                /// <summary>
                /// Specifies that user name is waited.
                /// </summary>
                UserName,
                /// <summary>
                /// Specifies that password is waited.
                /// </summary>
                Password,
                /// <summary>
                /// Specifies that plain auth data is waited
                /// </summary>
                PlainAuth,
                /// <summary>
                /// Specifies that CRAM-MD5 auth data is waited
                /// </summary>
                CramMD5,
                /// <summary>
                /// Specifies that NTLM data is waited
                /// </summary>
                DataNTLM,
                /// <summary>
                /// Receviing msg content
                /// </summary>
                ReceiveContent,
                /// <summary>
                /// Specifies that data stream is waited. {End sequesnec <I><CRLF>.<CRLF></I>}
                /// </summary>
                MessageData,
            }

            /// <summary>
            /// Gets waited command state.
            /// </summary>
            protected WaitedCommandStateEnum WaitedCommandState { get; private set; }

            /// <summary>
            /// Masks credentials before a received line is logged. In any state other than Command
            /// and MessageData the whole line becomes *****. For an AUTH command with an inline
            /// initial response only the third and later tokens are hidden, so "AUTH PLAIN xyz"
            /// logs as "AUTH PLAIN *****", while a two-token "AUTH LOGIN" is logged unchanged.
            /// </summary>
            private string _GetLoggableLine(string line)
            {
                // Hide credentials sent during authentication
                if (WaitedCommandState != WaitedCommandStateEnum.Command && WaitedCommandState != WaitedCommandStateEnum.MessageData)
                    return "*****";

                if (WaitedCommandState == WaitedCommandStateEnum.Command && line.TrimStart().StartsWith("AUTH", StringComparison.OrdinalIgnoreCase))
                {
                    string[] parts = line.TrimStart().Split(' ');
                    if (parts.Length > 2)
                        return parts[0] + " " + parts[1] + " *****";
                }

                return line;
            }

            /// <summary>
            /// Reader callback for every received line and the single dispatcher of the session
            /// state machine: WaitedCommandState decides whether the line is a command, an
            /// authentication reply, an NTLM token or message content. Any exception, including
            /// malformed base64 in an auth reply, is answered with 500 and the exception text,
            /// passed to OnException and ends the session. Each of those three steps has its own
            /// try, so a failure in one does not skip the others.
            /// </summary>
            private void OnLineReaded(byte[] data)
            {
                // The callback can run on any pool thread, so the culture captured in Start is
                // applied here before any formatting.
                if (_SMTPServer.CultureInfo != null)
                    Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = _SMTPServer.CultureInfo;

                try
                {
                    // A null buffer is treated as the end of the connection and tears the session
                    // down.
                    if (data == null)
                    {
                        Dispose();
                        return;
                    }

                    // The text form is only for command parsing and logging; message content is
                    // written to the store from the raw bytes, so 8-bit data is kept unchanged.
                    string buffS = Encoding.ASCII.GetString(data);

                    // Message content is logged only when the logger asks for it; command and
                    // masked authentication lines are logged whenever a logger exists.
                    if (LoggerFactory.Logger != null && (LoggerFactory.Logger.IncludeMessegeData || WaitedCommandState != WaitedCommandStateEnum.MessageData))
                        LoggerFactory.Logger.WriteInformation(this, "RX: " + _GetLoggableLine(buffS).TrimEnd('\r', '\n', '\u0007'));

                    switch (WaitedCommandState)
                    {
                        // During NTLM the reader thread only decodes and queues tokens; the worker
                        // started by AUTH takes them through ReadData. A line that is not valid
                        // base64 leaves DataNTLM, which makes ReadData return an empty array and
                        // so ends the exchange.
                        case WaitedCommandStateEnum.DataNTLM:
                            try
                            {
                                lock (_DataForNTLM)
                                {
                                    _DataForNTLM.Enqueue(Convert.FromBase64String(buffS));
                                }
                            }
                            catch
                            {
                                WaitedCommandState = WaitedCommandStateEnum.Command;
                            }
                            break;
                        case WaitedCommandStateEnum.Command:
                            SwitchCommand(buffS);
                            break;
                        // An empty reply repeats the username prompt and keeps the state;
                        // otherwise the line is the base64 user name and the password prompt
                        // follows.
                        case WaitedCommandStateEnum.UserName:
                            if (string.IsNullOrEmpty(buffS))
                            {
                                WaitedCommandState = WaitedCommandStateEnum.UserName;
                                _SendData("334 VXNlcm5hbWU6\r\n");
                            }
                            else
                            {
                                WaitedCommandState = WaitedCommandStateEnum.Password;
                                this.UserName = Encoding.Default.GetString(Convert.FromBase64String(buffS));
                                _SendData("334 UGFzc3dvcmQ6\r\n");
                            }

                            break;
                        case WaitedCommandStateEnum.Password:
                            // The state returns to Command before decoding, so the session is out
                            // of the password state even when the base64 is malformed and the
                            // error handler runs.
                            WaitedCommandState = WaitedCommandStateEnum.Command;
                            string passowrd = Encoding.Default.GetString(Convert.FromBase64String(buffS));

                            _DoAuthentication(passowrd, string.Empty, AuthenticationType.LOGIN);
                            break;

                        case WaitedCommandStateEnum.CramMD5:
                            WaitedCommandState = WaitedCommandStateEnum.Command;

                            // The decoded reply must be exactly two space-separated tokens, user
                            // and digest: "u d" sets UserName u and passes d as the password with
                            // the issued challenge as salt. Any other token count throws and ends
                            // the session through the handler.
                            string[] ss = Encoding.Default.GetString(Convert.FromBase64String(buffS)).Trim().Split(new char[] { ' ' });
                            if (ss.Length != 2)
                                throw new InvalidOperationException("CRAM-MD5 parameters is invalid.");

                            this.UserName = ss[0];
                            _DoAuthentication(ss[1], _Challenge, AuthenticationType.CRAM_MD5);
                            break;
                        case WaitedCommandStateEnum.PlainAuth:
                            // The state returns to Command before decoding, for the same reason as
                            // in the password case.
                            WaitedCommandState = WaitedCommandStateEnum.Command;

                            _DoAuthPlain(buffS);
                            break;

                        case WaitedCommandStateEnum.MessageData:
                            // The raw bytes of each line are appended until the terminator is
                            // reported.
                            _MessageStream.Write(data, 0, data.Length);

                            // Once the message exceeds the allowed size, stop storing it and only track the end sequence
                            if (!_MessageSizeExceeded && !_MessageStream.IsDotInEndOfStream &&
                                _SMTPServer.MaxMessageSize != 0 && _MessageStream.Length > _SMTPServer.MaxMessageSize)
                            {
                                _MessageSizeExceeded = true;
                                _MessageStream = new EndLineTrackingStream(Stream.Null);
                                // The CRLF ending the current line is written into the fresh
                                // tracker so the CRLF that precedes the terminating dot line is
                                // present in it.
                                if (data.Length >= 2 && data[data.Length - 2] == (byte)'\r' && data[data.Length - 1] == (byte)'\n')
                                    _MessageStream.Write(data, data.Length - 2, 2);
                            }

                            // is end okay?
                            if (_MessageStream.IsDotInEndOfStream)
                            {                                
                                WaitedCommandState = WaitedCommandStateEnum.Command;

                                // Check if message is > max allowed message size
                                bool bCleared = _MessageSizeExceeded ||
                                    (_SMTPServer.MaxMessageSize != 0 && _MessageStream.Length > _SMTPServer.MaxMessageSize);
                                _MessageSizeExceeded = false;

                                // Release data stream
                                _MessageStream = null;

                                if (bCleared)
                                {
                                    // Delete message
                                    _SMTPServer.RollbackMessage(this);

                                    // Notify sender
                                    _SendData("552 Message exceeds allowed size\r\n");
                                }
                                else
                                {
                                    _SMTPServer.CommitMessage(this);

                                    _RecivedMessagesCount++;

                                    // Notify sender
                                    _SendData("250 OK\r\n");
                                }

                                // Reset one mess members
                                ResetOneMessState();

                                _TryAbortMessageStreamReception();
                            }
                            break;
                        default:
                            throw new InvalidOperationException("Invalid command state.");
                    }
                }
                catch (Exception x)
                {
                    // On errors response is not so fatal
                    try
                    {
                        // The exception message is echoed to the client inside the 500 reply.
                        _SendData("500 Unexpected error. " + x.Message + "\r\n");
                    }
                    catch
                    {
                    }

                    // Notify server about exception
                    try
                    {
                        _SMTPServer.OnException(x);
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Close session 
                        Dispose();
                    }
                    catch
                    {
                    }
                }
            }



            /// <summary>
            /// Builds an AuthenticationSite from the current UserName, the given password and salt,
            /// passing the session itself so ReadData and WriteData are reachable, and lets the
            /// server's AuthentificateUser decide. The returned site becomes the session's
            /// identity: null gives 535, anything else 235 naming the mechanism. For NTLM this runs
            /// on a pool thread while tokens arrive through OnLineReaded.
            /// </summary>
            private void _DoAuthentication(string password, string salt, AuthenticationType authenticationType)
            {
                _SessionSite = _SMTPServer.AuthentificateUser(new AuthenticationSite(UserName, password, salt, authenticationType, this));
                if (SessionSite == null)
                    // Authentication failed
                    _SendData("535 Authentication failed\r\n");
                else
                    _SendData(string.Format("235 {0} authentication successful.\r\n", AuthenticationTypeConverter.Join(authenticationType, string.Empty)));
            }

            /// <summary>
            /// Starts session processing.
            /// </summary>
            public void StartProcessing()
            {
                // Checks the client with ValidateClientConnected; a refused client gets 550 and is
                // disposed. An endpoint written as address:port keeps only the part before the
                // first colon as _ClientAddress. Reading starts only after the 220 greeting, so no
                // command is handled before the banner. Any failure is reported, answered with 400
                // and closes the session.
                try
                {
                    // Strip port from ip address.
                    _ClientAddress = this.RemoteEndPoint.ToString().Split(':')[0];

                    // Validate connected client ip address
                    if (!_SMTPServer.ValidateClientConnected(RemoteEndPoint))
                    {
                        // Send and disconnect
                        _SendData("550 You are refused to send mail here\r\n");
                        Dispose();
                        return;
                    }

                    // OK
                    _SendData("220 " + _SMTPServer.HostName + " Service ready\r\n");

                    _Reader.BeginRead();
                }
                catch (Exception x)
                {
                    _SMTPServer.OnException(x);
                    _SendData("400 " + _SMTPServer.HostName + " not ready. Try again later\r\n");
                    Dispose();
                }
            }

            /// <summary>
            /// Takes the first token, upper-cased, as the verb and the rest of the line through
            /// CodingHelper.GetArgsText as arguments, then routes to the handler. Unrecognised
            /// verbs answer 500 and count toward MaxBadCommands.
            /// </summary>
            private void SwitchCommand(string commandText)
            {
                string[] splitedCommand = commandText.TrimStart().Split(' ');
                string command = splitedCommand[0].ToUpper().Trim();
                string args = CodingHelper.GetArgsText(commandText, command);

                switch (command)
                {
                    case "HELO":
                    case "EHLO":
                        // HELO and EHLO are gated by RetrieveMessagingAllowed, so a full disk
                        // answers 431 and a frozen queue 432 and the greeting is not marked done.
                        RetrieveMessagingAllowCodes messageAllowed = _SMTPServer.RetrieveMessagingAllowed;
                        switch (messageAllowed)
                        {
                            case RetrieveMessagingAllowCodes.InsufficientDiskSpace:
                                _SendData("431 The recipient’s mail server is experiencing a Disk Full condition\r\n");
                                break;
                            case RetrieveMessagingAllowCodes.AdministratorHasFrozenTheQueue:
                                _SendData("432 Administrator has frozen the queue.\r\n");
                                break;
                            case RetrieveMessagingAllowCodes.Allowed:
                                if (command == "HELO")
                                    HELO();
                                else
                                    EHLO(args);
                                break;
                            default:
                                _SendData("500 Unexpected error. " + messageAllowed + "\r\n");
                                break;
                        }

                        break;
                    case "AUTH":
                        AUTH(args);
                        break;
                    case "MAIL":
                        MAIL(args);
                        break;
                    case "RCPT":
                        RCPT(args);
                        break;
                    case "DATA":
                        DATA(args);
                        break;
                    case "BDAT":
                        BDAT(args);
                        break;
                    case "RSET":
                        RSET(args);
                        break;
                    case "VRFY":
                        VRFY();
                        break;
                    case "EXPN":
                        EXPN();
                        break;
                    case "HELP":
                        HELP();
                        break;
                    case "NOOP":
                        NOOP();
                        break;
                    case "STARTTLS":
                        STARTTLS();
                        break;
                    case "QUIT":
                        QUIT(args);
                        break;
                    default:
                        _SendData("500 command unrecognized\r\n");
                        // The count is checked before it is incremented: with MaxBadCommands 8,
                        // the first eight unknown commands get only 500, and the ninth, seen with
                        // the count at 8, also gets 421 and closes the session.
                        if (_BadCmdCount > _SMTPServer.MaxBadCommands - 1)
                        {
                            _SendData("421 Too many bad commands, closing transmission channel\r\n");
                            Dispose();
                        }

                        _BadCmdCount++;
                        break;
                }
            }

            /// <summary>
            /// The 220 reply goes out on the plain stream before the handshake because the client
            /// waits for it before starting TLS. ResetState discards any sender and recipients
            /// gathered before the upgrade. The reader and writer are then rebuilt over the
            /// SslStream and reading restarts. A handshake failure throws into OnLineReaded's
            /// handler, which ends the session.
            /// </summary>
            private void STARTTLS()
            {
                // Don't allow TLS switch when already in TLS connetion
                if (_SslStream != null)
                {
                    _SendData("454 Command not permitted when TLS active\r\n");
                    return;
                }

                if (_SMTPServer.Certificate == null)
                {
                    _SendData("454 TLS not available\r\n");
                    return;
                }

                _SendData("220 Ready to start TLS\r\n");

                // Reset session state
                this.ResetState();

                // Start SSL session
                _StartSslSession();

                // Create stream reader
                _CreateStreamReaderWriter();

                // Listen incoming data again
                _Reader.BeginRead();
            }

            /// <summary>
            /// Resets any transaction in progress and marks the greeting done; HELO advertises no
            /// extensions.
            /// </summary>
            private void HELO()
            {
                ResetState();
                _SendData("250 " + _SMTPServer.HostName + " Hello [" + _ClientAddress + "]\r\n");
                _CommandValidator.HeloOK = true;
            }

            /// <summary>
            /// Resets the transaction, records whether the announced domain resolves to the client
            /// address, and returns the capability list in which every line but the final "250 Ok"
            /// uses the "250-" continuation form. SIZE advertises MaxMessageSize, 0 by default, and
            /// AUTH lists the mechanisms from SupportedAuthenticationTypes. STARTTLS appears only
            /// when a certificate exists, the channel is not Secure and no TLS session is active.
            /// </summary>
            private void EHLO(string argumets)
            {
                ResetState();
                // Validate HELO domain name against client address
                _PosiblySpam = !_ValidateEHLODomain(argumets);

                StringBuilder sb = new StringBuilder();
                sb.Append(
                    "250-" + _SMTPServer.HostName + " Hello [" + _ClientAddress + "]\r\n" +
                    (_SMTPServer.IsPipeliningSupported ? "250-PIPELINING\r\n" : "") +
                    "250-SIZE " + _SMTPServer.MaxMessageSize + "\r\n" +
                    "250-8BITMIME\r\n" +
                    "250-BINARYMIME\r\n" +
                    "250-AUTH " + AuthenticationTypeConverter.Join(_SMTPServer.SupportedAuthenticationTypes, " ") + "\r\n");

                // Do not inlude STARTTLS if dont support it, or already in SSL
                if (_SMTPServer.Certificate != null && (_SMTPServer.ChannelType & ChannelType.Secure) == 0 && _SslStream == null)
                    sb.Append("250-STARTTLS\r\n");

                sb.Append("250 Ok\r\n");
                _SendData(sb.ToString());
                _CommandValidator.HeloOK = true;
            }

            /// <summary>
            /// Resolves the EHLO argument through DNS and succeeds only if one of its addresses, as
            /// text, equals _ClientAddress exactly. Lookup errors give false instead of failing the
            /// command.
            /// </summary>
            private bool _ValidateEHLODomain(string domain)
            {
                try
                {
                    IPAddress[] ips = Dns.GetHostAddresses(domain);
                    bool bRet = false;
                    foreach (IPAddress ip in ips)
                    {
                        if (String.Compare(this._ClientAddress, ip.ToString()) == 0)
                        {
                            bRet = true;
                            break;
                        }
                    }
                    return bRet;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Starts one of the supported SASL exchanges. A second AUTH after success is refused
            /// with 503, and a mechanism missing from SupportedAuthenticationTypes gets 504. PLAIN
            /// and LOGIN accept an optional initial response in the second token; otherwise they
            /// prompt with 334 and move WaitedCommandState so OnLineReaded treats the next line as
            /// the reply.
            /// </summary>
            private void AUTH(string argsText)
            {
                if (Authenticated)
                {
                    _SendData("503 already authenticated\r\n");
                    return;
                }

                string[] argsSplited = argsText.Split(' ');
                // Only the first token selects the mechanism, compared case-insensitively through
                // ToUpper.
                switch (argsSplited[0].ToUpper())
                {
                    case "PLAIN":
                        if ((_SMTPServer.SupportedAuthenticationTypes & AuthenticationType.PLAIN) == 0)
                        {
                            _SendData("504 Unrecognized authentication type.\r\n");
                            break;
                        }

                        // If credential specified use it, otherwise ask it
                        if (argsSplited.Length < 2)
                        {
                            _SendData("334 \r\n");
                            WaitedCommandState = WaitedCommandStateEnum.PlainAuth;
                        }
                        else
                            _DoAuthPlain(argsSplited[1]);

                        break;

                    case "LOGIN":
                        if ((_SMTPServer.SupportedAuthenticationTypes & AuthenticationType.LOGIN) == 0)
                        {
                            _SendData("504 Unrecognized authentication type.\r\n");
                            break;
                        }

                        if (argsSplited.Length > 1)
                        {
                            this.UserName = Encoding.Default.GetString(Convert.FromBase64String(argsSplited[1]));
                            _SendData("334 UGFzc3dvcmQ6\r\n"); // Base64Decode("Password:")
                            WaitedCommandState = WaitedCommandStateEnum.Password;
                        }
                        else
                        {
                            _SendData("334 VXNlcm5hbWU6\r\n"); // Base64Decode("Username:")
                            WaitedCommandState = WaitedCommandStateEnum.UserName;
                        }

                        break;

                    case "CRAM-MD5":
                        if ((_SMTPServer.SupportedAuthenticationTypes & AuthenticationType.CRAM_MD5) == 0)
                        {
                            _SendData("504 Unrecognized authentication type.\r\n");
                            break;
                        }

                        // The challenge is a new lower-case GUID in angle brackets, sent base64
                        // encoded and kept in _Challenge for the CramMD5 step.
                        _Challenge = "<" + Guid.NewGuid().ToString().ToLower() + ">";
                        _SendData("334 " + Convert.ToBase64String(Encoding.Default.GetBytes(_Challenge)) + "\r\n");

                        WaitedCommandState = WaitedCommandStateEnum.CramMD5;
                        break;
                    
                    case "GSSAPI":
                    case "NTLM":
                        // GSSAPI and NTLM share one path, and either flag in
                        // SupportedAuthenticationTypes enables both.
                        if ((_SMTPServer.SupportedAuthenticationTypes & (AuthenticationType.GSSAPI | AuthenticationType.NTLM)) == 0)
                        {
                            _SendData("504 Unrecognized authentication type.\r\n");
                            break;
                        }
                        // DataNTLM is set before the worker starts so ReadData waits instead of
                        // returning at once. Without an initial token the client gets the empty
                        // "334 =" prompt; with one, the decoded token is queued for the worker.
                        WaitedCommandState = WaitedCommandStateEnum.DataNTLM;

                        if (argsSplited.Length < 2)
                            _SendData("334 =\r\n");
                        else
                        {
                            _DataForNTLM.Enqueue(Convert.FromBase64String(argsSplited[1]));
                        }

                        // The exchange runs on a pool thread because ReadData blocks waiting for
                        // tokens that only arrive through later OnLineReaded calls on the reader
                        // side. When it ends, successful or failed, the state returns to Command
                        // so lines are parsed as commands again.
                        ThreadPool.QueueUserWorkItem(delegate
                        {
                            try
                            {
                                this._DoAuthentication(string.Empty, string.Empty, AuthenticationType.NTLM);
                            }
                            catch (Exception x)
                            {
                                _SMTPServer.OnException(x);
                            }

                            WaitedCommandState = WaitedCommandStateEnum.Command;
                        });
                        break;

                    default:
                        _SendData("504 Unrecognized authentication type.\r\n");
                        break;
                }
            }

            // AUTH PLAIN BASE 64 Response => UserName \O Userpassword

            private void _DoAuthPlain(string challenge)
            {
                // Decodes the base64 PLAIN response and splits it on NUL; the second field is the
                // user name and the third the password, so "authzid\0user\0pass" authenticates
                // user with pass. Fewer than three fields answer 506, and invalid base64 throws
                // into OnLineReaded's handler.
                string user_password = Encoding.Default.GetString(Convert.FromBase64String(challenge));
                // Data must be in format FULLUSERNAME + '\0' + USERNAME + '\0' + PASSWORD              
                string[] reply = user_password.Split('\0');
                if (reply.Length >= 3)
                {
                    this.UserName = reply[1];
                    _DoAuthentication(reply[2], string.Empty, AuthenticationType.PLAIN);
                }
                else
                {
                    _SendData("506 Invalid data for PLAIN authentication type.\r\n");
                }
            }

            /// <summary>
            /// Checks the command sequence, parses FROM, SIZE and BODY, then checks the per-session
            /// message count, the declared size and ValidateMailFrom in that order. For
            /// "FROM:&lt;sender&gt; SIZE=2048 BODY=8BITMIME" the sender is "sender", size 2048 and
            /// the body type 8-bit; an unknown BODY value falls back to 7-bit. A declared SIZE
            /// above MaxMessageSize gets 552 unless the limit is 0.
            /// </summary>
            private void MAIL(string argsText)
            {
                if (!_CommandValidator.MayHandleMAIL)
                {
                    // A refused MAIL after a sender was already accepted gets a more specific 503
                    // text.
                    _SendData(_CommandValidator.MailFromOK ? "503 Sender already specified\r\n" : "503 Bad sequence of commands\r\n");
                    return;
                }

                string fromAddress = string.Empty;
                long size = 0;
                BodyType bodyType = BodyType._7BIT;
                bool fromFound = false;

                Parameter[] parameters = ParameterParser.Parse(argsText, _RegexMAILs);
                foreach (Parameter p in parameters)
                {
                    switch (p.ParamName.ToUpper())
                    {
                        case "FROM":
                            fromAddress = p.ParamValue;
                            fromFound = true;

                            break;
                        case "SIZE":
                            if (p.ParamValue.Length == 0)
                            {
                                _SendData(
                                    "501 SIZE parameter value isn't specified. Syntax:{MAIL FROM:<address> [SIZE=msgSize] [BODY=8BITMIME]}\r\n");
                                return;
                            }

                            if (!long.TryParse(p.ParamValue, out size))
                            {
                                _SendData(
                                    "501 SIZE parameter value is invalid. Syntax:{MAIL FROM:<address> [SIZE=msgSize] [BODY=8BITMIME]}\r\n");
                                return;
                            }

                            break;
                        case "BODY":
                            if (p.ParamValue.Length == 0)
                            {
                                _SendData(
                                    "501 BODY parameter value isn't specified. Syntax:{MAIL FROM:<address> [SIZE=msgSize] [BODY=8BITMIME]}\r\n");
                                return;
                            }

                            switch (p.ParamValue.ToUpper())
                            {
                                case "7BIT":
                                    bodyType = BodyType._7BIT;
                                    break;
                                case "8BITMIME":
                                    bodyType = BodyType._8BIT;
                                    break;
                                case "BINARYMIME":
                                    bodyType = BodyType.BINARY;
                                    break;
                                default:
                                    bodyType = BodyType._7BIT;
                                    break;
                            }

                            break;
                    }
                }

                if (!fromFound)
                {
                    _SendData(
                        "501 Required param FROM: is missing. Syntax:{MAIL FROM:<address> [SIZE=msgSize] [BODY=8BITMIME]}\r\n");
                    return;
                }


                // With MaxMessageCountPerSession 3, the MAIL after three committed messages is
                // refused with 452; 0 disables the limit.
                if (_SMTPServer.MaxMessageCountPerSession != 0 && _RecivedMessagesCount >= _SMTPServer.MaxMessageCountPerSession)
                {
                    _SendData("452 Maximum allowed messages per session is " + _SMTPServer.MaxMessageCountPerSession + "\r\n");
                    return;
                }
                
                if (_SMTPServer.MaxMessageSize < size && _SMTPServer.MaxMessageSize != 0)
                {
                    _SendData("552 Message exceeds allowed size\r\n");
                    return;
                }

                if (!_SMTPServer.ValidateMailFrom(this, fromAddress))
                {
                    _SendData("550 You are refused to send mail here\r\n");
                    return;
                }

                // The 250 reply is sent before ResetState, and sender and body type are stored
                // after it because the reset would otherwise wipe them; the reset also drops
                // recipients left from an earlier transaction.
                _SendData("250 OK <" + fromAddress + "> Sender ok\r\n");

                ResetState();

                MailFrom = fromAddress;
                _CommandValidator.MailFromOK = true;
                BodyType = bodyType;
            }

            /// <summary>
            /// Accepts one recipient per call. The MaxRecipients check counts distinct addresses
            /// already held, so with the default 100 the 101st distinct recipient gets 452. SIZE is
            /// optional here and an unparsable value counts as 0. The address is then checked
            /// against MaxMessageSize, ValidateMailTo and ValidateMailBoxSize.
            /// </summary>
            private void RCPT(string argsText)
            {
                if (!_CommandValidator.MayHandleRCPT)
                {
                    _SendData("503 Bad sequence of commands\r\n");
                    return;
                }

                if (_RecipientForwards.Count >= _SMTPServer.MaxRecipients)
                {
                    _SendData("452 Too many recipients\r\n");
                    return;
                }

                string recipientEmail = string.Empty;
                long size = 0;
                bool toFound = false;

                Parameter[] parameters = ParameterParser.Parse(argsText, _RegexRCPT);
                foreach (Parameter p in parameters)
                {
                    switch (p.ParamName.ToUpper())
                    {
                        case "TO":
                            if (p.ParamValue.Length == 0)
                            {
                                _SendData(
                                    "501 Recipient address isn't specified. Syntax:{RCPT TO:<address> [SIZE=msgSize]}\r\n");
                                return;
                            }

                            recipientEmail = p.ParamValue;
                            toFound = true;
                            break;
                        case "SIZE":
                            if (p.ParamValue.Length != 0)
                                long.TryParse(p.ParamValue, out size);
                            break;
                    }
                }

                if (!toFound)
                {
                   _SendData(
                        "501 Required param TO: is missing. Syntax:<RCPT TO:{address> [SIZE=msgSize]}\r\n");
                    return;
                }

                string recipientEmailCopy = recipientEmail;
                // Here a declared size equal to MaxMessageSize is already refused; a limit of 0
                // skips the check.
                if (_SMTPServer.MaxMessageSize <= size && _SMTPServer.MaxMessageSize!=0 )
                {
                    _SendData("552 Message exceeds allowed size\r\n");
                    return;
                }

                // ValidateMailTo can return a forward path; an empty one means the address is
                // delivered as written.
                if (!_SMTPServer.ValidateMailTo(this, recipientEmailCopy, out recipientEmail))
                {
                    _SendData("550 <" + recipientEmailCopy + "> No such user here\r\n");
                    return;
                }

                if (string.IsNullOrEmpty(recipientEmail))
                    recipientEmail = recipientEmailCopy;

                // The mailbox check uses the address as the client wrote it, not the forward path.
                if (!_SMTPServer.ValidateMailBoxSize(this, recipientEmailCopy, size))
                {
                    _SendData("552 Mailbox size limit exceeded\r\n");
                    return;
                }

                // Stored as original address to forward path, so MailTo exposes forward paths
                // while replies quote the address the client sent.
                _RecipientForwards[recipientEmailCopy] = recipientEmail;
                _SendData("250 OK <" + recipientEmailCopy + "> Recipient ok\r\n");
                _CommandValidator.RcptToIsOK = true;
            }

            /// <summary>
            /// Opens message reception: DATA must have no arguments, the validator must allow it
            /// and at least one recipient must exist. The state switches to MessageData before
            /// BeginMessage and back if the server returns no stream, answering 554. Otherwise the
            /// store stream is wrapped in an end-line tracker and 354 invites the content.
            /// </summary>
            private void DATA(string argsText)
            {
                if (argsText.Length > 0)
                {
                    _SendData("500 Syntax error. Syntax:{DATA}\r\n");
                    return;
                }

                if (!_CommandValidator.MayHandleDATA)
                {
                    _SendData("503 Bad sequence of commands\r\n");
                    return;
                }

                if (_RecipientForwards.Count == 0)
                {
                    _SendData("554 no valid recipients given\r\n");
                    return;
                }

                WaitedCommandState = WaitedCommandStateEnum.MessageData;

                // Begin mime reception
                Stream writeStream = _SMTPServer.BeginMessage(this);
                if (writeStream == null)
                {
                    WaitedCommandState = WaitedCommandStateEnum.Command;
                    _SendData("554 Transaction failed\r\n");
                    return;
                }
                _MessageStream = new EndLineTrackingStream(writeStream);
                _MessageSizeExceeded = false;

                // Notify client we are ready
                _SendData("354 Start mail input; end with <CRLF>.<CRLF>\r\n");
            }

            /// <summary>
            /// Non-null only while message content is being received; Dispose uses it to detect an
            /// open reception that must be rolled back.
            /// </summary>
            private EndLineTrackingStream _MessageStream;
            /// <summary>
            /// Set once the current message passes MaxMessageSize; cleared when DATA starts and
            /// when the terminator arrives.
            /// </summary>
            private bool _MessageSizeExceeded;

            /// <summary>
            /// Rolls back an open reception, which Dispose needs when a connection drops
            /// mid-message. The field is cleared first so a repeated call does nothing, and a
            /// failing RollbackMessage is reported through OnException instead of thrown.
            /// </summary>
            private void _TryAbortMessageStreamReception()
            {
                if (_MessageStream != null)
                {
                    _MessageStream = null;

                    try
                    {
                        _SMTPServer.RollbackMessage(this);
                    }
                    catch (Exception ex)
                    {
                        _SMTPServer.OnException(ex);
                    }
                }
            }

            /// <summary>
            /// Copies a dot-terminated stream in 32 KB chunks. Only the last five bytes of each
            /// chunk are compared with CR LF . CR LF; when they match, copying stops and those five
            /// bytes, including the CRLF before the dot, are not written. A chunk shorter than five
            /// bytes is never matched, and a read error ends the copy silently.
            /// </summary>
            static public void CopyStream(Stream sourceStream, Stream destanationStream)
            {
                byte[] buf = new byte[32768];

                bool end = false;
                while (!end)
                {
                    int len;
                    try
                    {
                        len = sourceStream.Read(buf, 0, buf.Length);
                    }
                    catch
                    {
                        return;
                    }

                    if (len <= 0)
                        break;

                    // Check ending ".<CRLF>"
                    for (int i = 0; i < len; i++)
                    {
                        if (i == len - 5)
                        {
                            if (buf[i + 0] == (int)'\r' && buf[i + 1] == (int)'\n' &&
                                buf[i + 2] == (int)'.' &&
                                buf[i + 3] == (int)'\r' && buf[i + 4] == (int)'\n')
                            {
                                end = true;
                                break;
                            }
                        }
                    }

                    // Remove ending ".<CRLF>"
                    if (end)
                        len -= 5;

                    destanationStream.Write(buf, 0, len);
                }
            }

            /// <summary>
            /// BDAT reads no data and is answered with 577.
            /// </summary>
            private void BDAT(string argsText)
            {
                _SendData("577 Not implemented.\r\n");
            }


            /// <summary>
            /// RSET with arguments is a syntax error; otherwise the transaction is cleared while
            /// the greeting stays valid.
            /// </summary>
            private void RSET(string argsText)
            {
                if (argsText.Length > 0)
                {
                    _SendData("500 Syntax error. Syntax:{RSET}\r\n");
                    return;
                }

                ResetState();
                _SendData("250 OK\r\n");
            }

            private void VRFY()
            {
                _SendData("502 Command not implemented\r\n");
            }

            private void NOOP()
            {
                _SendData("250 OK\r\n");
            }

            /// <summary>
            /// The transaction is reset even when arguments make QUIT invalid; only a bare QUIT
            /// answers 221 and closes the session.
            /// </summary>
            private void QUIT(string argsText)
            {
                ResetState();
                if (argsText.Length > 0)
                {
                    _SendData("500 Syntax error. Syntax:<QUIT>\r\n");
                }
                else
                {
                    _SendData("221 Service closing transmission channel\r\n");
                    Dispose();
                }
            }

            private void EXPN()
            {
                _SendData("502 Command not implemented\r\n");
            }

            private void HELP()
            {
                _SendData("502 Command not implemented\r\n");
            }

            /// <summary>
            /// Full reset used by greetings, RSET, MAIL and STARTTLS: clears sender, recipients and
            /// body type, resets the validator and then marks the greeting done again, so after any
            /// caller the session counts as greeted.
            /// </summary>
            private void ResetState()
            {
                // Default body is 7-bit
                this.BodyType = BodyType._7BIT;
                _RecipientForwards.Clear();
                this.MailFrom = string.Empty;
                _CommandValidator.Reset();
                _CommandValidator.HeloOK = true;
            }

            /// <summary>
            /// Reset after a message completes: clears the same transaction data but lowers only
            /// the sender, recipient and BDAT flags, leaving the greeting and any other validator
            /// state as they were.
            /// </summary>
            private void ResetOneMessState()
            {
                BodyType = BodyType._7BIT;
                _RecipientForwards.Clear();
                MailFrom = string.Empty;

                _CommandValidator.MailFromOK = false;
                _CommandValidator.RcptToIsOK = false;
                _CommandValidator.LastBDATisOK = false;
            }

            /// <summary>
            /// Sends data to connected client.
            /// </summary>
            /// <param name="data">A line to send.</param>
            private void _SendData(string data)
            {
                // Each reply is logged when a logger exists, then written only while the writer
                // exists, so replies issued after Dispose are dropped without error.
                if (LoggerFactory.Logger != null)
                    LoggerFactory.Logger.WriteInformation(this, "TX: " + data.TrimEnd('\r', '\n', '\u0007'));

                if (_Writer != null)
                    _Writer.Write(data);
            }

            /// <summary>
            /// Gets SMTP session id.
            /// </summary>
            public string SessionID { get; protected set; }

            /// <summary>
            /// Gets authenticated user name.
            /// </summary>
            public string UserName { get; protected set; }

            /// <summary>
            ///  Get Body type.
            /// </summary>
            public BodyType BodyType { get; protected set; }

            /// <summary>
            /// Gets local endpoint.
            /// </summary>
            public System.Net.EndPoint LocalEndPoint
            {
                get { return _TcpClient.Client.LocalEndPoint; }
            }

            /// <summary>
            /// Gets remote endpoint.
            /// </summary>
            public System.Net.EndPoint RemoteEndPoint
            {
                // Both endpoints read through _TcpClient, which Dispose sets to null;
                // RemoveSession reads RemoteEndPoint, which is why Dispose calls it before closing
                // the client.
                get { return _TcpClient.Client.RemoteEndPoint; }
            }

            /// <summary>
            /// Gets sender email address.
            /// </summary>
            public string MailFrom { get; protected set; }

            /// <summary>
            /// Gets message recipients email address.
            /// </summary>
            public string[] MailTo
            {
                get
                {
                    // Returns a new array of forward paths on each call, in the dictionary's
                    // enumeration order.
                    string[] mailTos = new string[_RecipientForwards.Count];
                    _RecipientForwards.Values.CopyTo(mailTos, 0);
                    return mailTos;
                }
            }

            /// <summary>
            /// Gets session start time.
            /// </summary>
            public DateTime SessionStartTime { get; protected set; }

            /// <summary>
            /// Gets or sets user data attached to the session.
            /// </summary>
            public object Tag { get; set; }




            #region IAuthenticationNTLMSite
            /// <summary>
            /// Gets session data and supposed to return NTLM handshake stage. Set sesison client data.
            /// </summary>
            public byte[] ReadData
            {
                get
                {
                    // Polls the NTLM queue every millisecond while the state is DataNTLM and
                    // returns the next decoded token. When the state leaves DataNTLM, because a
                    // line was not valid base64 or the worker finished, the loop ends and an empty
                    // array is returned.
                    while (WaitedCommandState == WaitedCommandStateEnum.DataNTLM)
                    {
                        lock (_DataForNTLM)
                        {
                            if (_DataForNTLM.Count > 0)
                                return _DataForNTLM.Dequeue();
                        }

                        Thread.Sleep(1);
                    }

                    return new byte[0];
                }
            }

            /// <summary>
            /// Writes NTLM handshake data to session.
            /// </summary>
            /// <param name="data">Data.</param>
            /// <param name="offset">Offset.</param>
            /// <param name="count">Count.</param>
            public void WriteData(byte[] data, int offset, int count)
            {
                // Each outgoing NTLM token is sent as a 334 continuation carrying the base64 of
                // the given byte range.
                _SendData("334 " + Convert.ToBase64String(data, offset, count) + "\r\n");
            }


            /// <summary>
            /// Gets session inbound stream.
            /// </summary>
            public Stream InboundStream
            {
                get { return _InboundStream; }
            }

            /// <summary>
            /// Gets session unique name.
            /// </summary>
            public string SessionName
            {
                // Combines a fixed prefix with the session object's hash code, whereas SessionID
                // uses the TcpClient's hash code, so the two identifiers differ.
                get { return string.Format("SMTP[S].Id.{0}", GetHashCode()); }
            }

            /// <summary>
            /// Gets name.
            /// </summary>
            public string LoggerName
            {
                get { return "SMTP[S]"; }
            }

            /// <summary>
            /// Gets if can write stream to site client.
            /// </summary>
            /// <param name="sendMode">Specifies if data sending mode. Note the write operations will block !!</param>
            /// <returns>Always true.</returns>
            public bool WriteEnabled(bool sendMode)
            {
                return true;
            }
            #endregion


            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            /// <param name="disposing"></param>
            protected virtual void Dispose(bool disposing)
            {
                // Runs under the session lock so calls from the reader callback, the NTLM worker
                // or Stop do not interleave. RemoveSession runs first, while _TcpClient still
                // exists, because it reads RemoteEndPoint to release the host's connection count.
                // Each resource field is nulled after release, so a repeated Dispose only repeats
                // a RemoveSession that finds no entry.
                if (disposing)
                {
                    lock (this)
                    {
                        if (_SMTPServer != null)
                            _SMTPServer.RemoveSession(this.SessionID);

                        // Release inbound stream
                        if (_InboundStream != null)
                        {
                            _InboundStream.Dispose();
                            _InboundStream = null;
                        }

                        // Release and close socket
                        if (_TcpClient != null)
                        {
                            _TcpClient.Close();
                            _TcpClient = null;
                        }

                        // Release incomplete messsage
                        _TryAbortMessageStreamReception();

                        //  Release Interface Callbak
                        if (_SessionSite != null)
                        {
                            _SessionSite.Dispose();
                            _SessionSite = null;
                        }

                        if (_Reader != null)
                        {
                            _Reader.Close();
                            _Reader = null;
                        }

                        if (_Writer != null)
                        {
                            _Writer.Close();
                            _Writer = null;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Null before Start and after Stop; OnAcceptTcpClient queues the next accept only while it
        /// is set.
        /// </summary>
        private TcpListener _SMTPListener;

        /// <summary>
        /// Live sessions keyed by SessionID; each access locks the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, SMTPSession> _SessionTable = new Dictionary<string, SMTPSession>();
        /// <summary>
        /// Per-host connection counts used for MaxConnectionsFromOneHost; a connection is added on
        /// accept and removed in RemoveSession or when it is refused or fails to start.
        /// </summary>
        private readonly ConnectionCounter _ConnectionCounter = new ConnectionCounter();

        /// <summary>
        /// Defaults: all addresses, port 25, 10 second timeouts, 100 recipients, 8 bad commands and
        /// PIPELINING advertised; MaxConnectionsFromOneHost stays 0, meaning no per-host limit.
        /// </summary>
        protected SMTPServer()
        {
            this.Address = "ALL";
            this.Port = 25;
            this.ConnectionTimeout = 10000;
            this.MaxRecipients = 100;
            this.MaxBadCommands = 8;
            this.IsPipeliningSupported = true;
        }

        /// <summary>
        /// Fires when some exception occurs in server.
        /// </summary>
        /// <param name="x"></param>
        protected abstract void OnException(Exception x);

        /// <summary>
        /// Configures this server to advertise the PIPELINING command.
        /// </summary>
        public virtual bool IsPipeliningSupported { get; set; }

        /// <summary>
        /// Captured from the thread that calls Start and applied on each session callback; before
        /// Start it is null and callbacks leave the culture unchanged.
        /// </summary>
        public CultureInfo CultureInfo { get; private set; }

        /// <summary>
        /// Starts SMTP server.
        /// </summary>
        public void Start()
        {
            // An empty Address or "all" in any case listens on every interface, IPv6 when UseIPv6
            // is set; any other value must parse as an IP address or IPAddress.Parse throws. The
            // listener starts before the first asynchronous accept is queued.
            if (string.IsNullOrEmpty(this.Address) || string.Compare(this.Address, "all", StringComparison.OrdinalIgnoreCase) == 0)
                _SMTPListener = new TcpListener(UseIPv6 ? IPAddress.IPv6Any : IPAddress.Any, this.Port);
            else
                _SMTPListener = new TcpListener(IPAddress.Parse(this.Address), this.Port);

            this.CultureInfo = Thread.CurrentThread.CurrentCulture;

            _SMTPListener.Start();
            _SMTPListener.BeginAcceptTcpClient(this.OnAcceptTcpClient, _SMTPListener);
        }

        /// <summary>
        /// Completes one accept, turns the client into a session and queues the next accept in
        /// finally while the listener exists. After Stop the listener is null, so a pending accept
        /// ending in ObjectDisposedException returns quietly and nothing new is queued.
        /// </summary>
        private void OnAcceptTcpClient(IAsyncResult result)
        {
            TcpListener tcpListener=null;
            try
            {
                tcpListener = result.AsyncState as TcpListener;
                if (tcpListener == null)
                    throw new InvalidOperationException();

                // Create new session
                TcpClient clientSocket = null;
                try
                {
                    clientSocket = tcpListener.EndAcceptTcpClient(result);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (Exception x)
                {
                    try
                    {
                        OnException(x);
                    }
                    catch
                    {
                    }
                }
                // A failed accept has already been reported, so only the re-arm in finally
                // remains.
                if (clientSocket == null)
                    return;

                EndPoint clientEP = clientSocket.Client.RemoteEndPoint;
                try
                {
                    // Socket timeouts are set first; the connection is then counted before the
                    // limit check, so the check sees a count that includes this connection.
                    clientSocket.ReceiveTimeout = clientSocket.SendTimeout = ConnectionTimeout;

                    // Add session to connection counter
                    _ConnectionCounter.AddConnection(clientEP);

                    // With MaxConnectionsFromOneHost 2, a third simultaneous connection from one
                    // host makes the count 3 and is refused; its count is taken back here because
                    // no session owns it.
                    if (_ValidateConnectionCount(clientSocket))
                    {
                        SMTPSession session = new SMTPSession(clientSocket, this);
                        AddSession(session.SessionID, session);

                        // The session is registered before StartProcessing so a refusal inside
                        // StartProcessing removes it again through Dispose.
                        session.StartProcessing();
                    }
                    else
                        _ConnectionCounter.RemoveConnection(clientEP);
                }
                catch (Exception x)
                {
                    // Release connection limit entry for the IP.
                    _ConnectionCounter.RemoveConnection(clientEP);

                    // Release socket
                    try
                    {
                        // On any failure the host's count is released and the socket closed; a
                        // session whose constructor failed has already disposed itself.
                        clientSocket.Close();
                    }
                    catch
                    {
                    }

                    try
                    {
                        OnException(x);

                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // Begin waiting for new connection
                try
                {
                    if (_SMTPListener != null)
                        _SMTPListener.BeginAcceptTcpClient(OnAcceptTcpClient, _SMTPListener);
                }
                catch (Exception x)
                {
                    try
                    {
                        OnException(x);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Maxmum allowed connections per IP. 0= not limited.
        /// </summary>
        /// <remarks>If exceeded, 421 resonse code is returned, connection aborted.</remarks>
        public virtual int MaxConnectionsFromOneHost { get; set; }

        /// <summary>
        /// Allows the client when no limit is set or the host is not tracked. Otherwise a count
        /// above MaxConnectionsFromOneHost writes a 421 line straight to the socket, closes it and
        /// returns false, leaving the caller to undo the count.
        /// </summary>
        private bool _ValidateConnectionCount(TcpClient tcpClient)
        {
            // Not connections limit set
            if (MaxConnectionsFromOneHost == 0 || !_ConnectionCounter.IsConnectionCounted(tcpClient.Client.RemoteEndPoint))
                return true;

            // Connection limit exceeded.
            if (_ConnectionCounter.GetConnectionCount(tcpClient.Client.RemoteEndPoint) > MaxConnectionsFromOneHost)
            {
                // Disposing the StreamWriter flushes the 421 text and closes the network stream
                // before the client itself is closed.
                using (StreamWriter w = new StreamWriter(tcpClient.GetStream()))
                {
                    w.WriteLine("421 " + HostName + " Error: too many connections from " +
                                ConnectionCounter.ClientAddress(tcpClient.Client.RemoteEndPoint) + "\r\n");
                }

                tcpClient.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops SMTP server processing.
        /// </summary>        
        public void Stop()
        {
            // The listener is stopped and cleared before sessions are destroyed, so the pending
            // accept callback does not queue another accept.
            if (_SMTPListener != null)
            {
                _SMTPListener.Stop();
                _SMTPListener = null;
            }

            _DestroyAllSessions();
        }

        /// <summary>
        /// Dictionary.Add throws when the id already exists; OnAcceptTcpClient's handler then
        /// releases the count and closes the socket.
        /// </summary>
        internal void AddSession(string sessionID, SMTPSession session)
        {
            lock (_SessionTable)
            {
                _SessionTable.Add(sessionID, session);
            }
        }

        /// <summary>
        /// Called from each session's Dispose. It releases the host's connection count while the
        /// session is still in the table, then removes it; a null or empty id, as from a session
        /// whose constructor failed early, is ignored.
        /// </summary>
        internal void RemoveSession(string sessionID)
        {
            if (string.IsNullOrEmpty(sessionID))
                return;

            lock (_SessionTable)
            {
                if (_SessionTable.ContainsKey(sessionID))
                    _ConnectionCounter.RemoveConnection(_SessionTable[sessionID].RemoteEndPoint);

                try
                {
                    _SessionTable.Remove(sessionID);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Snapshots and clears the table under the lock, then disposes sessions outside it, so the
        /// table lock is not held while each session takes its own lock and calls back into
        /// RemoveSession, which then finds nothing. Connection counts are cleared afterwards in one
        /// step.
        /// </summary>
        private void _DestroyAllSessions()
        {
            Dictionary<string, SMTPSession> sessiones;
            lock (_SessionTable)
            {
                sessiones = new Dictionary<string, SMTPSession>(_SessionTable);
                _SessionTable.Clear();
            }
            
            foreach (SMTPSession session in sessiones.Values)
            {
                session.Dispose();
            }

            _ConnectionCounter.Clear();
        }


        /// <summary>
        /// Gets or sets the local IP address this server accepts incoming sessions on. Value "ALL" means all available.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets port this stream server listens.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets if IPv6 is used when listening on all addresses.
        /// </summary>
        public bool UseIPv6 { get; set; }

        /// <summary>
        /// Gets or sets socket connection timeout in milliseconds.
        /// </summary>
        public int ConnectionTimeout { get; set; }

        #region abstract Properties

        /// <summary>
        /// Gets host name what is anounced to connected client.
        /// </summary>
        public abstract string HostName { get; }

        /// <summary>
        /// Gets allowed authentication types.
        /// </summary>
        public abstract AuthenticationType SupportedAuthenticationTypes { get; }

        /// <summary>
        /// Gets maximum message size.
        /// </summary>
        public virtual int MaxMessageSize
        {
            // 0 means no size limit in MAIL, RCPT and message reception, and EHLO then advertises
            // SIZE 0.
            get { return 0; }
        }

        /// <summary>
        /// Gets maximum allowed messages per session. Value 0 means allowed for ever.
        /// </summary>
        public virtual int MaxMessageCountPerSession
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets if sender is allowed to send messages to server.
        /// </summary>
        public virtual RetrieveMessagingAllowCodes RetrieveMessagingAllowed
        {
            // Any value other than Allowed stops HELO and EHLO; a code without its own reply
            // produces 500 with the code's name.
            get { return RetrieveMessagingAllowCodes.Allowed; }
        }

        /// <summary>
        /// Gets maximum allowed recipients per message.
        /// </summary>
        public int MaxRecipients { get; set; }

        /// <summary>
        /// Gets maximum number of bad commands.
        /// </summary>
        public int MaxBadCommands { get; set; }

        /// <summary>
        /// Gets type of connection.
        /// </summary>
        public ChannelType ChannelType { get; set; }

        /// <summary>
        /// Gets X509 certificate to use for SSL secured connections.
        /// </summary>
        public virtual X509Certificate Certificate
        {
            // Null by default, which keeps STARTTLS out of EHLO, answers STARTTLS with 454 and
            // makes a Secure channel fail in the session constructor.
            get { return null; }
        }

        #endregion

        #region abstract Events

        /// <summary>
        /// Is called when connected client authentifies. Authenticator must check if user is valid and returns <see cref="ISMTPSessionSite"/>
        /// if was authenticated successfully, otherwise null is returned.
        /// </summary>
        protected abstract ISMTPSessionSite AuthentificateUser(IAuthenticationSite authenticationSite);

        /// <summary>
        /// Is called when new connection is done. 
        /// </summary>       
        protected abstract bool ValidateClientConnected(System.Net.EndPoint enpoint);

        /// <summary>
        /// Is called when user specifies message sender, with MAIL command.
        /// </summary>
        protected abstract bool ValidateMailFrom(ISMTPSession session, string mailAddress);

        /// <summary>
        /// Is called when user specifies message recipient, with RCPT command.
        /// </summary>
        /// <param name="session">Owner SMTP session.</param>
        /// <param name="recipientEmail">Recipient email address.</param>
        /// <param name="forwardPath">Forwarding email.</param>
        /// <returns>Returns true if mailbox if exists.</returns>
        protected  abstract bool ValidateMailTo(ISMTPSession session, string recipientEmail, out string forwardPath);


        /// <summary>
        /// Is called when user specifies message recipient, with RCPT command and need to check if mailbox has enough space.
        /// </summary>
        /// <param name="session">Owner SMTP session.</param>
        /// <param name="recipientEmail">Recipient email address.</param>
        /// <param name="messageSize">Incoming messages size.</param>
        /// <returns>Returns true if mailbox if has enough size for specified message size.</returns>
        protected abstract bool ValidateMailBoxSize(
            ISMTPSession session, string recipientEmail, long messageSize);

        /// <summary>
        /// Is called when SMTP session starts new message reception. This is called when client issues "DATA" command.
        /// </summary>
        /// <param name="session">SMTP session.</param>
        /// <returns>Returns stream where to write complete incoming message.</returns>
        protected abstract Stream BeginMessage(SMTPSession session);

        /// <summary>
        /// Is called when SMTP session has completetly received messge.
        /// </summary>
        /// <param name="session">SMTP session.</param>
        protected abstract void CommitMessage(SMTPSession session);

        /// <summary>
        /// Is called when SMTP session aborts/cancel messge reception.
        /// </summary>
        /// <param name="session">SMTP session.</param>
        protected abstract void RollbackMessage(SMTPSession session);

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Disposing the server stops it, closing the listener and every tracked session.
            if (disposing)
            {
                Stop();
            }
        }

        #endregion

        /// <summary>
        /// Specifies RetrieveMessagingAllowed messaging alloweness.                
        /// </summary>
        public enum RetrieveMessagingAllowCodes
        {
            /// <summary>
            /// Messaging is allowed.
            /// </summary>
            Allowed = 0,
            /// <summary>
            /// Insufficient disk space.
            /// </summary>
            InsufficientDiskSpace = 1,
            /// <summary>
            /// Administrator has frozen the queue.
            /// </summary>
            AdministratorHasFrozenTheQueue = 2,
        }
    }
}
