/*
 * Drives the client side of an SMTP conversation as a state machine that reacts to send-completed
 * and data-received events from the TCP base class. session.States is a linked list used as a
 * queue: its head is the command whose reply is awaited, and its tail is the command most recently
 * written. Handlers usually append the next state and then remove the head, so the head moves
 * forward one reply at a time. The flow runs from greeting to EHLO (or HELO), then optional
 * STARTTLS and authentication, then requests pulled from the callback one by one, such as MAIL
 * FROM, RCPT, DATA, RSET, VRFY, EXPN and QUIT. With PIPELINING, OnSend queues the RCPT and DATA
 * commands without waiting for replies, and OnReceive then works through the replies in the order
 * they were queued.
 */
#region Using

using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;

using Dravodor.InternetMail;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Mime;
using Dravodor.InternetMail.Protocols.TCP;
using Dravodor.InternetMail.Protocols.TCP.Node;
using Dravodor.InternetMail.Protocols.TCP.Client;
using Dravodor.InternetMail.Network;

#endregion

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// This class implements SMTP (RFC 5321).
    /// </summary>
    public class SmtpClientBase : TcpClientBase<ISmtpClientSession, ISmtpClientCallback>
    {
        /// <summary>
        /// Reports the failure against the state at the head of the queue, the command whose reply
        /// is being handled, so States must not be empty when this is called.
        /// </summary>
        private void RaiseError(ISmtpClientSession session, string text, int code)
        {
            Callback.OnError(session, session.States.First.Value, text, code);
        }

        /// <summary>
        /// Passes each RCPT reply to the callback before the next command is chosen, so the caller
        /// sees every recipient's result, including rejections.
        /// </summary>
        private void RcptResponse(ISmtpClientSession session, string text, int code)
        {
            Callback.OnRcptResponse(session, text, code);
        }

        /// <summary>
        /// Wraps an address in angle brackets as SMTP paths require, adding only the bracket that
        /// is missing: "a@b" becomes "&lt;a@b&gt;", "&lt;a@b" becomes "&lt;a@b&gt;", and
        /// "&lt;a@b&gt;" is returned unchanged.
        /// </summary>
        private string _NormalizeAddress(string address)
        {
            if (!address.StartsWith("<"))
            {
                address = address.Insert(0, "<");
            }

            if (!address.EndsWith(">"))
            {
                address = address.Insert(address.Length, ">");
            }

            return address;
        }

        /// <summary>
        /// Asks the callback for the next request, writes the matching command and appends its
        /// state. It does not remove the caller's head state; every caller does that itself
        /// afterwards, so the new state becomes the one awaiting a reply. If the request type
        /// matches no case, nothing is written and no state is appended.
        /// </summary>
        private void GetRequestAndSendCommand(ISmtpClientSession session)
        {
            SmtpClientRequest request;
            Callback.OnRequest(session, out request);

            switch (request.Type)
            {
                case SmtpClientRequestType.SendMessage:
                    // Keeps the recipient enumerator on the session so that later RCPT commands,
                    // sent from OnSend or from the MAIL FROM and RCPT reply handlers, can advance
                    // through it one address at a time.
                    session.Addresses = request.DestinationAddresses.GetEnumerator();

                    // Send request
                    TextProtocol.Write(session, "MAIL FROM:" + _NormalizeAddress(request.SourceAddress) + "\r\n");

                    // Update session state
                    session.States.AddLast(SmtpClientState.SentMailFromCommand);
                    break;
                // RSET takes no argument and needs no other request data.
                case SmtpClientRequestType.RSET:
                    // Send request
                    TextProtocol.Write(session, "RSET\r\n");

                    // Update session state
                    session.States.AddLast(SmtpClientState.SentResetCommand);

                    break;
                // VRFY and EXPN take their argument from SourceAddress, wrapped in brackets like
                // the other addresses.
                case SmtpClientRequestType.VRFY:
                    // Send request
                    TextProtocol.Write(session, "VRFY " + _NormalizeAddress(request.SourceAddress) + "\r\n");

                    // Update session state
                    session.States.AddLast(SmtpClientState.SentVrfyCommand);
                    break;
                case SmtpClientRequestType.EXPN:
                    // Send request
                    TextProtocol.Write(session, "EXPN " + _NormalizeAddress(request.SourceAddress) + "\r\n");

                    // Update session state
                    session.States.AddLast(SmtpClientState.SentExpnCommand);
                    break;
                // After QUIT, the SentQuitCommand handler waits for the server's reply before the
                // session is marked for closing.
                case SmtpClientRequestType.QUIT:
                    // Send request
                    TextProtocol.Write(session, "QUIT\r\n");

                    // Update session state
                    session.States.AddLast(SmtpClientState.SentQuitCommand);
                    break;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SmtpClientBase(ISmtpClientCallback callback) : base(callback)
        {

        }

        #region Overrides

        /// <summary>
        /// Creates SMTP session.
        /// </summary>
        /// <returns>Returns SMTP session.</returns>
        protected override ISmtpClientSession CreateSession()
        {
            // Starts in Connecting because the server speaks first; the greeting is the first
            // reply this client handles.
            SmtpClientSession session = new SmtpClientSession(Callback);
            session.States.AddLast(SmtpClientState.Connecting);

            //OnCreateSession Event >>
            string tmpHostname, tmpFQDN;
            // The callback supplies the host name used later for SSL authentication and the FQDN
            // sent in EHLO and HELO. An empty FQDN is replaced in _SendEHLO by the local host
            // name.
            Callback.OnCreateSession(session, out tmpHostname, out tmpFQDN);

            session.Hostname = tmpHostname;
            session.FQDN = tmpFQDN;
            //OnCreateSession Event <<
            
            return session;
        }

        /// <summary>
        /// Is called when Session has sent specified data and SendAsync or equal methods was called..
        /// </summary>
        /// <param name="session">Session what sent data.</param>
        protected override void OnSend(ISmtpClientSession session)
        {
            // Dispatches on the tail, the command most recently written, because this runs after a
            // write completes and not after a reply.
            switch (session.States.Last.Value)
            {
                case SmtpClientState.SentMailFromCommand:
                case SmtpClientState.SentRcptCommand:
                    // Only with PIPELINING does this chain commands. Each write here completes and
                    // calls OnSend again with the new tail, so MAIL FROM is followed by one RCPT
                    // per address and then DATA, all without waiting for replies. Without
                    // PIPELINING, the reply handlers in OnReceive send each next command instead.
                    if (session.GetOptionSupported(SmtpClientOptions.PIPELINING))
                    {
                        // When the enumerator is exhausted, for example at once for an empty
                        // recipient list, DATA is sent straight after MAIL FROM.
                        if (session.Addresses.MoveNext())
                        {
                            TextProtocol.Write(session, "RCPT TO:" + _NormalizeAddress(session.Addresses.Current) + "\r\n");

                            session.States.AddLast(SmtpClientState.SentRcptCommand);
                            // Rcpts records recipients in the order their RCPT commands went out,
                            // so each RCPT reply can be matched to the front entry when it
                            // arrives.
                            session.Rcpts.AddLast(session.Addresses.Current);
                        }
                        else
                        {
                            TextProtocol.Write(session, "DATA\r\n");

                            // Log send command to logger
                            if (false == LoggerFactory.Logger.IncludeMessegeData)
                            {
                                // Writes the send log here only when the logger does not include
                                // message data.
                                session.WriteSendLog();
                            }

                            // Queued behind every pending RCPT state, so the DATA reply is handled
                            // only after all recipient replies.
                            session.States.AddLast(SmtpClientState.SentDataCommand);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Is called when Session has received data.
        /// </summary>
        /// <param name="session">Session what received data.</param>
        protected override void OnReceive(ISmtpClientSession session)
        {
            // Dispatches on the head, the oldest command still awaiting a reply. Under PIPELINING,
            // several states can be queued, and each complete reply consumes exactly one of them.
            switch (session.States.First.Value)
            {
                #region SmtpClientState.Connecting

                // Most branches share one pattern: parse the received bytes, treat an invalid
                // reply as fatal and close, return and wait for more data while a multi-line reply
                // is incomplete, act on the complete reply, and then reset the parser for the next
                // one.
                case SmtpClientState.Connecting:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                        session.IsClosing = true;
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    // A 2xx greeting moves on to EHLO; any other code raises an error and leaves
                    // the state at Connecting.
                    DoCommandOrRaiseError(session, () => 
                    {
                        _SendEHLO(session);
                    });

                    // Reset runs whether or not the greeting was accepted, so leftover lines are
                    // not mixed into the next reply.
                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.SentEhloCommand

                case SmtpClientState.SentEhloCommand:
                    #region Code

                    // _ReceiveEHLO parses the reply, changes state and resets the parser on its
                    // own.
                    _ReceiveEHLO(session);

                    //OnEhloReceived Event >>
                    Callback.OnEhloReceived(session);
                    //OnEhloReceived Event <<
                    break;

                    #endregion

                #endregion

                #region SmtpClientState.SentHeloCommand

                // The HELO fallback skips capability parsing and authentication. A 2xx reply goes
                // straight to the first request, and no options are marked supported, because they
                // were cleared only by an EHLO 250 reply.
                case SmtpClientState.SentHeloCommand:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                        session.IsClosing = true;
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    DoCommandOrRaiseError(session, () => 
                    {
                        GetRequestAndSendCommand(session);
                        session.States.RemoveFirst();
                    });

                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.SentStarttlsCommand

                // A 2xx reply to STARTTLS upgrades the socket and then sends EHLO again.
                // _ReceiveEHLO resets the options, so the capabilities are read again from the
                // encrypted session, and because Socket.IsEncrypted is now true, STARTTLS is not
                // offered a second time.
                case SmtpClientState.SentStarttlsCommand:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                        session.IsClosing = true;
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    DoCommandOrRaiseError(session, () => 
                    {
                        SslAuthenticate(session, session.Hostname);

                        _SendEHLO(session);
                    });

                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.AuthenticateCRAMMD5

                // Reads the raw received bytes with Encoding.Default instead of the multi-line
                // parser, and splits the text on spaces. For "334 PDEy" the parts are "334" and
                // "PDEy", and the second part is the Base64 challenge.
                case SmtpClientState.AuthenticateCRAMMD5:
                    #region Code

                    string[] returnParts = Encoding.Default.GetString(session.ReceiveBuffer.DangerousGetArray(), 
                        session.ReceiveOffset, session.ReceiveSize)
                        .Split(' ');
                    // Advances the offset past everything received, so the next read starts after
                    // this challenge.
                    session.ReceiveOffset += session.ReceiveSize;

                    // A reply with no space yields a single part. It is reported with code 400 and
                    // the state stays at AuthenticateCRAMMD5.
                    if (returnParts.Length <= 1)
                    {
                        RaiseError(session, returnParts[0], 400);
                        break;
                    }
                    
                    // The reply is the login, a space, and a digest that
                    // CodingHelper.CreateMD5String computes from the password and the decoded
                    // challenge. The whole reply is Base64 encoded with Encoding.Default.
                    string text = EncodedStreamFactory.Decode(returnParts[1].Trim(), TransferEncoding.Base64);
                    string response = Callback.GetUserLogin(session) + " " + CodingHelper.CreateMD5String(Callback.GetUserPassword(session), text);
                    TextProtocol.Write(session, Convert.ToBase64String(Encoding.Default.GetBytes(response)) + "\r\n");
                    // The server's verdict on the credentials arrives in the Authenticating state,
                    // which shares its handling with PLAIN.
                    session.States.AddLast(SmtpClientState.Authenticating);
                    session.States.RemoveFirst();
                    break;

                    #endregion

                #endregion

                #region SmtpClientState.AuthenticateLogin

                // LOGIN is a two-step exchange: each 334 prompt is answered with one Base64 value,
                // first the login here and then the password in AuthenticateLoginUser. Any other
                // code raises an error, and the state stays put.
                case SmtpClientState.AuthenticateLogin:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                        session.IsClosing = true;
                        break;
                    }

                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    if (session.MultiLineParser.Code == 334)
                    {
                        // Unlike CRAM-MD5, LOGIN encodes the user name and the password as UTF-8
                        // before Base64.
                        TextProtocol.Write(session, Convert.ToBase64String(Encoding.UTF8.GetBytes(Callback.GetUserLogin(session))) + "\r\n");
                        session.States.AddLast(SmtpClientState.AuthenticateLoginUser);
                        session.States.RemoveFirst();
                    }
                    else
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                    }

                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.AuthenticateLoginUser

                case SmtpClientState.AuthenticateLoginUser:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                        session.IsClosing = true;
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    // The second 334 prompt receives the password, and the final verdict is
                    // handled in Authenticating.
                    if (session.MultiLineParser.Code == 334)
                    {
                        TextProtocol.Write(session, Convert.ToBase64String(Encoding.UTF8.GetBytes(Callback.GetUserPassword(session))) + "\r\n");
                        session.States.AddLast(SmtpClientState.Authenticating);
                        session.States.RemoveFirst();
                    }
                    else
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                    }

                    session.MultiLineParser.Reset();
                    #endregion
                    break;

                #endregion

                #region SmtpClientState.AuthenticateNTLM

                // Once the reply is complete, authentication is completed and the next request is
                // sent without checking the reply code, unlike the PLAIN and Authenticating
                // branch.
                case SmtpClientState.AuthenticateNTLM:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                        session.IsClosing = true;
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    session.CompleteAuthentification();

                    #region Send request

                    GetRequestAndSendCommand(session);

                    session.States.RemoveFirst();

                    #endregion

                    session.MultiLineParser.Reset();
                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.AuthenticatePlain
                               
                // AuthenticatePlain and Authenticating both end the exchange: a 2xx reply
                // completes authentication and fetches the first real request, and any other code
                // raises an error while the state stays unchanged.
                case SmtpClientState.AuthenticatePlain:
                case SmtpClientState.Authenticating:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                        session.IsClosing = true;
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    DoCommandOrRaiseError(session, () =>
                    {
                        session.CompleteAuthentification();

                        #region Send request

                        GetRequestAndSendCommand(session);

                        // Update session state
                        session.States.RemoveFirst();

                        #endregion
                    });

                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.SentMailFromCommand

                // Reply to MAIL FROM. A non-2xx code raises an error, but the head is removed
                // either way, so a pipelined RCPT reply queued behind it is still matched to its
                // own state.
                case SmtpClientState.SentMailFromCommand:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        session.IsClosing = true;

                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    DoCommandOrRaiseError(session, () =>
                    {
                        // Without PIPELINING, the first RCPT is sent here, or DATA if there are no
                        // addresses. With PIPELINING, OnSend has already written these, so nothing
                        // is sent.
                        if (false == session.GetOptionSupported(SmtpClientOptions.PIPELINING))
                        {
                            if (session.Addresses.MoveNext())
                            {
                                TextProtocol.Write(session, "RCPT TO:" + _NormalizeAddress(session.Addresses.Current) + "\r\n");

                                session.States.AddLast(SmtpClientState.SentRcptCommand);
                                session.Rcpts.AddLast(session.Addresses.Current);
                            }
                            else
                            {
                                TextProtocol.Write(session, "DATA\r\n");

                                session.States.AddLast(SmtpClientState.SentDataCommand);
                            }
                        }
                    });

                    // Update session state
                    session.States.RemoveFirst();

                    // Reset parser
                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.SentRcptCommand

                // Reply to one RCPT. Each reply goes to the callback, and a non-2xx code also
                // raises an error. DoCommandAndRaiseError still runs the action, so one rejected
                // recipient does not stop the remaining RCPT commands or the DATA command.
                case SmtpClientState.SentRcptCommand:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        session.IsClosing = true;

                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    RcptResponse(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                    DoCommandAndRaiseError(session, () =>
                    {
                        // Same chaining as after MAIL FROM: without PIPELINING, each RCPT reply
                        // triggers the next RCPT, or DATA once the addresses run out.
                        if (false == session.GetOptionSupported(SmtpClientOptions.PIPELINING))
                        {
                            if (session.Addresses.MoveNext())
                            {
                                TextProtocol.Write(session, "RCPT TO:" + _NormalizeAddress(session.Addresses.Current) + "\r\n");

                                session.States.AddLast(SmtpClientState.SentRcptCommand);
                                session.Rcpts.AddLast(session.Addresses.Current);
                            }
                            else
                            {
                                TextProtocol.Write(session, "DATA\r\n");

                                session.States.AddLast(SmtpClientState.SentDataCommand);
                            }
                        }
                    });

                    // Remove entry if remaining values
                    if (null != session.States.First && session.States.First.Value == SmtpClientState.SentRcptCommand)
                    {
                        // The head is removed only after this check, so the head tested here is
                        // this reply's own SentRcptCommand entry, and the recipient just answered
                        // is dropped from the front of Rcpts.
                        session.Rcpts.RemoveFirst();
                    }

                    // Update session state
                    session.States.RemoveFirst();

                    // Reset parser
                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.SentDataCommand

                case SmtpClientState.SentDataCommand:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        session.IsClosing = true;

                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    // Only 354 invites the message body. Any other code raises an error and leaves
                    // the state at SentDataCommand.
                    switch (session.MultiLineParser.Code)
                    {
                        case 354:
                            // Get data from user
                            Callback.OnMessage(session, session.SendStream);

                            // Update session state
                            session.States.AddLast(SmtpClientState.SendedData);
                            session.States.RemoveFirst();

                            break;

                        default:
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                            break;
                    }

                    // Reset parser
                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.SendingData

                // Asks the callback for the message without parsing a reply, then waits for the
                // reply to the message end in SendedData.
                case SmtpClientState.SendingData:
                    #region Code

                    // Get data from user
                    Callback.OnMessage(session, session.SendStream);

                    // Update session state
                    session.States.AddLast(SmtpClientState.SendedData);
                    session.States.RemoveFirst();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.SendedData

                // Reply to the end of the message. A 2xx reply fetches the next request, such as
                // another message, RSET or QUIT.
                case SmtpClientState.SendedData:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        session.IsClosing = true;

                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    DoCommandOrRaiseError(session, () =>
                    {
                        #region Send request

                        GetRequestAndSendCommand(session);

                        // Update session state
                        session.States.RemoveFirst();

                        #endregion
                    });

                    // Reset parser
                    session.MultiLineParser.Reset();

                    #endregion
                    break;
                
                #endregion

                #region SmtpClientState.SentResetCommand

                // RSET and EXPN share the same handling: only the reply code is used, and the
                // reply lines go no further than the parser, which the following Reset clears.
                case SmtpClientState.SentExpnCommand:
                case SmtpClientState.SentResetCommand:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        session.IsClosing = true;

                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    DoCommandOrRaiseError(session, () =>
                    {
                        #region Send request

                        GetRequestAndSendCommand(session);

                        // Update session state
                        session.States.RemoveFirst();

                        #endregion
                    });

                    // Reset parser
                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region case SmtpClientState.SentVrfyCommand:

                // VRFY replies are mapped onto OnVerify flags. Because the switch runs inside
                // DoCommandOrRaiseError, only 2xx codes reach it.
                case SmtpClientState.SentVrfyCommand:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        session.IsClosing = true;

                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        break;
                    }

                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    DoCommandOrRaiseError(session, () =>
                    {
                        switch (session.MultiLineParser.Code)
                        {
                            // 251 passes true and false to OnVerify.
                            case 251:
                                Callback.OnVerify(session, true, false);
                                break;
                            // 252 passes false and false to OnVerify.
                            case 252:
                                Callback.OnVerify(session, false, false);
                                break;
                            // 250 and every other 2xx code pass true and true to OnVerify.
                            case 250:
                            default:
                                Callback.OnVerify(session, true, true);
                                break;
                        }

                        #region Send request

                        GetRequestAndSendCommand(session);

                        // Update session state
                        session.States.RemoveFirst();

                        #endregion
                    });

                    // Reset parser
                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region SmtpClientState.SentQuitCommand

                // Only a 2xx reply to QUIT marks the session for closing. Any other code raises an
                // error, and the state stays at SentQuitCommand.
                case SmtpClientState.SentQuitCommand:
                    #region Code

                    session.MultiLineParser.Parse(session);
                    if (false == session.MultiLineParser.IsValid)
                    {
                        session.IsClosing = true;

                        RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        break;
                    }
                    
                    if (false == session.MultiLineParser.IsComplete)
                    {
                        break;
                    }

                    DoCommandOrRaiseError(session, () =>
                    {
                        session.IsClosing = true;
                    });

                    // Reset parser
                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion
            }
        }

        /// <summary>
        /// Starts SMTP client protocol.
        /// </summary>
        private void _SendEHLO(ISmtpClientSession session)
        {
            // if FQDN not specified, use local computer name
            if (string.IsNullOrEmpty(session.FQDN))
            {
                // Falls back to the local host name when the callback gave no FQDN. The value is
                // stored on the session, so a later EHLO or HELO sends the same name.
                session.FQDN = NetworkService.HostName;
            }

            // EHLO, FQDN = Fully Qualified Domain Name
            TextProtocol.Write(session, string.Format("EHLO {0}\r\n", session.FQDN));

            // Update session state
            session.States.AddLast(SmtpClientState.SentEhloCommand);
            // Replaces the head, which is Connecting or SentStarttlsCommand, with SentEhloCommand.
            session.States.RemoveFirst();
        }

        /// <summary>
        /// Runs the action only for codes from 200 to 299 inclusive. For example, 250 runs it,
        /// while 354 or 550 raises an error and skips it, leaving the queue unchanged.
        /// </summary>
        private void DoCommandOrRaiseError(ISmtpClientSession session, Action action)
        {
            int returnCode = session.MultiLineParser.Code;

            if (returnCode >= 200 && returnCode <= 299)
            {
                action.Invoke();
                return;
            }

            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
        }

        /// <summary>
        /// Raises an error for any code outside 200 to 299 and then runs the action regardless. For
        /// example, 550 is both reported and followed by the next command.
        /// </summary>
        private void DoCommandAndRaiseError(ISmtpClientSession session, Action action)
        {
            int returnCode = session.MultiLineParser.Code;

            if (returnCode > 299 || returnCode < 200)
            {
                RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
            }

            action.Invoke();
        }
        
        /// <summary>
        /// Is called when SMTP client has received reponse for starting SMTP protocol.
        /// </summary>
        /// <param name="session">Session what received data.</param>
        private void _ReceiveEHLO(ISmtpClientSession session)
        {
            // Uses the same parse, invalid-reply and incomplete-reply handling as the other reply
            // states, but returns instead of breaking.
            session.MultiLineParser.Parse(session);
            if (false == session.MultiLineParser.IsValid)
            {
                RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                session.IsClosing = true;
                return;
            }

            if (false == session.MultiLineParser.IsComplete)
            {
                return;
            }

            int returnCode = session.MultiLineParser.Code;

            switch (returnCode)
            {
                #region 250 - OK, supports ESMTP

                // 250 means the server speaks ESMTP. All options are cleared first, and each reply
                // line is matched against the known extension keywords, case-insensitively.
                case 250:
                    #region Code

                    session.ResetOptions();

                    foreach (string line in session.MultiLineParser.Lines)
                    {
                        if (string.Compare(line, "STARTTLS", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            session.SetOptionSupported(SmtpClientOptions.STARTTLS);

                            continue;
                        }

                        // A single AUTH line can list several mechanisms, and each is found by
                        // substring search. For example, "AUTH LOGIN PLAIN" marks both LOGIN and
                        // PLAIN.
                        if (line.StartsWith("AUTH ", StringComparison.OrdinalIgnoreCase))
                        {
                            if (line.IndexOf("LOGIN", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                session.SetOptionSupported(SmtpClientOptions.LOGIN);
                            }
                            if (line.IndexOf("PLAIN", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                session.SetOptionSupported(SmtpClientOptions.PLAIN);
                            }
                            if (line.IndexOf("CRAM-MD5", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                session.SetOptionSupported(SmtpClientOptions.CRAM_MD5);
                            }
                            if (line.IndexOf("NTLM", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                session.SetOptionSupported(SmtpClientOptions.NTLM);
                            }
                        }
                        else if (string.Compare(line, "PIPELINING", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            session.SetOptionSupported(SmtpClientOptions.PIPELINING);

                            continue;
                        }
                        else if (string.Compare(line, "8BITMIME", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            session.SetOptionSupported(SmtpClientOptions.BIT8MIME);

                            continue;
                        }
                        else if (string.Compare(line, "ENHANCEDSTATUSCODES", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            session.SetOptionSupported(SmtpClientOptions.ENHANCEDSTATUSCODES);

                            continue;
                        }
                        else if (string.Compare(line, "DSN", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            session.SetOptionSupported(SmtpClientOptions.DSN);

                            continue;
                        }
                        else if (line.StartsWith("SIZE ", StringComparison.OrdinalIgnoreCase))
                        {
                            session.SetOptionSupported(SmtpClientOptions.SIZE);

                            // Substring(5) skips "SIZE ", so "SIZE 35882577" stores 35882577 as
                            // the maximum message size.
                            session.OptionMaxMessageSize = TextProtocol.ParseInteger(line.Substring(5));

                            continue;
                        }
                    }

                    // STARTTLS is sent only when the server offers it and the socket is not yet
                    // encrypted. The repeat EHLO after the upgrade therefore goes on to session
                    // processing.
                    if (session.GetOptionSupported(SmtpClientOptions.STARTTLS)
                        && false == session.Socket.IsEncrypted)
                    {
                        TextProtocol.Write(session, "STARTTLS\r\n");

                        session.States.AddLast(SmtpClientState.SentStarttlsCommand);
                        session.States.RemoveFirst();
                    }
                    else
                    {
                        _StartSessionProcessing(session);
                    }

                    session.MultiLineParser.Reset();

                    #endregion
                    break;

                #endregion

                #region 500 - Syntax Error, Command Unrecognized

                // 500 is handled as a server that does not recognise EHLO, and the client retries
                // with plain HELO using the FQDN already chosen in _SendEHLO.
                case 500:
                    // This is old SMTP server. Try sending old HELO command. -> This is workaround for some old servers.
                    session.MultiLineParser.Reset();

                    TextProtocol.Write(session, string.Format("HELO {0}\r\n", session.FQDN));

                    session.States.AddLast(SmtpClientState.SentHeloCommand);
                    session.States.RemoveFirst();

                    break;

                #endregion

                #region Default

                // Any other code raises an error and leaves the state at SentEhloCommand.
                default:
                    RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);

                    break;

                #endregion
            }
        }

        /// <summary>
        /// Called with SentEhloCommand at the head. When no authentication is needed, the first
        /// request is fetched and the head is removed. Otherwise BeginAuthentification starts the
        /// exchange, and the authentication type is asked again afterwards. Only if it now reports
        /// None is a request sent from here; otherwise the authentication states carry the session
        /// forward.
        /// </summary>
        private void _StartSessionProcessing(ISmtpClientSession session)
        {
            // Session don't require user name and password
            if (Callback.GetUserAuthenticationType(session) == AuthenticationType.None)
            {
                // Send request
                GetRequestAndSendCommand(session);

                // Update session state
                session.States.RemoveFirst();

                return;
            }

            // Begin authentification
            session.BeginAuthentification();

            if (Callback.GetUserAuthenticationType(session) == AuthenticationType.None)
            {
                // Send request
                GetRequestAndSendCommand(session);

                // Update session state
                session.States.RemoveFirst();
            }
        }

        #endregion
    }
}
