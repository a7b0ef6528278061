/*
 * Drives the client side of an SMTP conversation as a state machine over each session's States
 * queue. Every command written appends the state whose reply it expects, and replies are handled
 * in order against the front entry, which is removed once handled. OnReceive parses replies with
 * the session's MultiLineParser and moves from the greeting through EHLO or HELO, optional
 * STARTTLS and authentication, to a loop that asks the callback for the next request (mail, RSET,
 * VRFY, EXPN or QUIT) and sends it. OnSend looks at the newest queued state and, when the server
 * announced PIPELINING, writes the next login step or recipient without waiting for a reply, so
 * several entries can be queued at once. Errors go to the callback's OnError together with the
 * state at the front of the queue.
 */
#region Using Directives

using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.TCP.Client;
using Dravodor.InternetMail.Interfaces;

#endregion

namespace Dravodor.InternetMail.SMTP.Client
{
	#region Smtp Client Base

    /// <summary>
    /// The Smtp Client base class.
    /// </summary>
    public class SmtpClientBase : TcpClientBase<ISmtpClientSession, ISmtpClientCallback>
    {
        #region Private Methods

        /// <summary>
        /// Raises the error-event of the <see cref="SmtpClientCallbackBase"/>.
        /// </summary>
        /// <param name="text">Error-text</param>
        /// <param name="code">Status-code.</param>
        private void RaiseError(ISmtpClientSession session, string text, int code)
        {
            // Reports the state at the front of the queue, which is the state whose reply failed.
            // This needs States to be non-empty, because First is null on an empty list.
            Callback.OnError(session, session.States.First.Value, text, code);
        }
        /// <summary>
        /// Raises the RcptResponse-event of the <see cref="SmtpClientCallbackBase"/>.
        /// </summary>
        /// <param name="result">Response-text.</param>
        /// <param name="code">Status-code.</param>
        private void RcptResponse(ISmtpClientSession session, string text, int code)
        {
            // Called for every recipient reply, accepted or rejected, before the next recipient or
            // DATA is sent (see the RCPTTO case in OnReceive).
            Callback.OnRcptResponse(session, text, code);
        }
        /// <summary>
        /// Normalize the specified address.
        /// </summary>
        /// <param name="address">Address to normalize.</param>
        /// <returns>Normalized address.</returns>
        /// <remarks>This method does not check if the respective in- or trailing
        /// brackets are matching and will throw no error if a closing bracket is missing.
        /// </remarks>
        private string _NormalizeAddress(string address)
        {
            // opening bracket
            if (!address.StartsWith("<")) address = address.Insert(0, "<");
            // closing bracket
            if (!address.EndsWith(">")) address = address.Insert(address.Length, ">");

            // Each missing bracket is added on its own. For example, "a@b" comes back as "<a@b>",
            // "<a@b" as "<a@b>", and "<a@b>" is returned unchanged. A null address throws when
            // StartsWith is called on it.
            return address;
        }
		/// <summary>
		/// Makes a request on the callback, sets the SMTP-State and sends the SMTP-Command.
		/// </summary>
        private void GetRequestAndSendCommand(ISmtpClientSession session)
        {
            // Filled by the callback through the out parameter. The request type selects which
            // command goes out and which reply state is queued.
            SmtpClientRequest request;

            // make request
            Callback.OnRequest(session, out request);

            // A request type without a case here writes nothing and queues nothing. The callers
            // still remove the front state afterwards.
            switch (request.Type)
            {
                case SmtpClientRequestType.SendMail:
                    {
                        // The recipient enumerator is kept on the session because the RCPT TO
                        // commands are sent later, one per reply or per completed send, from
                        // OnReceive and OnSend. It starts before the first address, so each later
                        // MoveNext yields the next recipient.
                        session.Addresses = request.DestinationAddresses.GetEnumerator();
                        // send MAIL FROM command
                        TextProtocol.Write(session, "MAIL FROM:" + _NormalizeAddress(request.SourceAddress) + "\r\n");
                        // expect MAILFROM-state
                        session.States.AddLast(SmtpClientState.MAILFROM);

                        // Only MAIL FROM goes out here. Its reply, or with pipelining the
                        // completed send, triggers the first RCPT TO.
                        break;
                    }
                case SmtpClientRequestType.RsetMail:
                    {
                        // RSET takes no address, and a 2xx reply in the RESETMAIL state leads
                        // straight back to asking the callback for the next request.
                        TextProtocol.Write(session, "RSET\r\n");

                        session.States.AddLast(SmtpClientState.RESETMAIL);
                        break;
                    }
                case SmtpClientRequestType.VrfyMail:
                    {
                        // VRFY and EXPN both take their argument from SourceAddress, bracketed the
                        // same way as the MAIL FROM address.
                        TextProtocol.Write(session, "VRFY " + _NormalizeAddress(request.SourceAddress) + "\r\n");

                        session.States.AddLast(SmtpClientState.VERIFYMAIL);
                        break;
                    }
                case SmtpClientRequestType.ExpnMail:
                    {
                        TextProtocol.Write(session, "EXPN " + _NormalizeAddress(request.SourceAddress) + "\r\n");

                        session.States.AddLast(SmtpClientState.EXPANDMAIL);
                        break;
                    }
                case SmtpClientRequestType.QuitMail:
                    {
                        // After QUIT the only follow-up is the QUIT case in OnReceive, which marks
                        // the session closing on a 2xx reply instead of asking for another
                        // request.
                        TextProtocol.Write(session, "QUIT\r\n");

                        session.States.AddLast(SmtpClientState.QUIT);
                        break;
                    }
            }

        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="SmtpClientBase"/> class.
        /// </summary>
        /// <param name="callback">SMTP-client-callback interface.</param>
        public SmtpClientBase(ISmtpClientCallback callback)
            : base(callback)
        {
        }
        /// <summary>
        /// Creates a new <see cref="SmtpClientSession"/> and sets the
        /// <see cref="SmtpClientState.CONNECT"/> to the
        /// <see cref="SmtpClientSession.States"/> collection.
        /// </summary>
        /// <returns>Smtp-Session object with default settings.</returns>
        protected override ISmtpClientSession CreateSession()
        {
            SmtpClientSession session = new SmtpClientSession(Callback);
            // CONNECT is queued before anything is sent because the server speaks first; the
            // greeting is handled in the CONNECT case of OnReceive.
            session.States.AddLast(SmtpClientState.CONNECT);
            string hostname, fqdn;
            // Hostname is later used for the TLS handshake after STARTTLS, and FQDN as the EHLO or
            // HELO argument. An empty FQDN is replaced by the local host name in _SendEHLO.
            Callback.OnCreateSession(session, out hostname, out fqdn);
            session.Hostname = hostname;
            session.FQDN = fqdn;
            return session;
        }
        /// <summary>
        /// Called, when the send buffer of the session is wholly sent.
        /// </summary>
        protected override void OnSend(ISmtpClientSession session)
        {

            // Switches on the newest queued state, not the front one, because a completed send
            // belongs to the command written last, while replies are still matched from the front
            // in OnReceive. Most states need no follow-up once their command is out.
            switch (session.States.Last.Value)
            {
                case SmtpClientState.CONNECT:
                    break;
                case SmtpClientState.HELO:
                    break;
                case SmtpClientState.EHLO:
                    break;
                case SmtpClientState.STARTTLS:
                    break;
                case SmtpClientState.LOGINAUTHENTIFICATE:
                    {
                        // With PIPELINING the login is written as soon as the command that queued
                        // LOGINAUTHENTIFICATE has been sent, without waiting for the 334 prompt.
                        // Without it, the LOGINAUTHENTIFICATE case in OnReceive sends the login
                        // instead. The login is encoded as UTF-8, then Base64, and ends with CRLF.
                        if (session.GetOptionSupported(SmtpClientOptions.Pipelining))
                        {
                            // Send login
                            TextProtocol.Write(session, Convert.ToBase64String(Encoding.UTF8.GetBytes(Callback.GetUserLogin(session))) + "\r\n");
                            // expect LOGINUSERIDENT
                            session.States.AddLast(SmtpClientState.LOGINUSERIDENT);
                        }
                        break;
                    }
                case SmtpClientState.LOGINUSERIDENT:
                    {
                        // Same pattern for the password: once the login line is out, the password
                        // follows and LOGINUSERPASSWD is queued. The queue can then hold
                        // LOGINAUTHENTIFICATE, LOGINUSERIDENT and LOGINUSERPASSWD, whose replies
                        // are handled in that order.
                        if (session.GetOptionSupported(SmtpClientOptions.Pipelining))
                        {
                            // Send password
                            TextProtocol.Write(session, Convert.ToBase64String(Encoding.UTF8.GetBytes(Callback.GetUserPassword(session))) + "\r\n");
                            // expect LOGINUSERPASSWD
                            session.States.AddLast(SmtpClientState.LOGINUSERPASSWD);
                        }
                        break;
                    }
                case SmtpClientState.LOGINUSERPASSWD:
                    break;
                case SmtpClientState.MAILFROM:
                    {
                        // Send RCPT TO command
                        if (session.GetOptionSupported(SmtpClientOptions.Pipelining))
                        {
                            // Each completed send takes the next recipient, so MAIL FROM, every
                            // RCPT TO and DATA leave back to back. With two recipients the queue
                            // becomes MAILFROM, RCPTTO, RCPTTO, DATA, matching the order of the
                            // four replies.
                            if (session.Addresses.MoveNext())
                            {
                                // Rcpts mirrors the queued RCPTTO entries one to one; the RCPTTO
                                // case in OnReceive drops its front entry as each reply arrives.
                                TextProtocol.Write(session, "RCPT TO:" + _NormalizeAddress(session.Addresses.Current) + "\r\n");
                                // expect RCPTTO-state
                                session.States.AddLast(SmtpClientState.RCPTTO);
                                // remember last recipient for possible queued mail
                                session.Rcpts.AddLast(session.Addresses.Current);
                            }
                            else
                            {
                                // no more recipients; DATA command
                                TextProtocol.Write(session, "DATA\r\n");
                                // DATA ends the chain: the DATA case below adds nothing after its
                                // send, and its 354 reply is handled in OnReceive.
                                session.States.AddLast(SmtpClientState.DATA);
                            }
                        }

                        break;
                    }
                case SmtpClientState.RCPTTO:
                    {
                        // Send next RCPT TO command
                        if (session.GetOptionSupported(SmtpClientOptions.Pipelining))
                        {
                            // Reached after each pipelined RCPT TO has been sent. It continues the
                            // same chain until the enumerator is exhausted, then sends DATA.
                            if (session.Addresses.MoveNext())
                            {
                                TextProtocol.Write(session, "RCPT TO:" + _NormalizeAddress(session.Addresses.Current) + "\r\n");
                                // expect RCPTTO-state
                                session.States.AddLast(SmtpClientState.RCPTTO);
                                // remember last recipient for possible queued mail
                                session.Rcpts.AddLast(session.Addresses.Current);
                            }
                            else
                            {
                                // no more recipients; DATA command
                                TextProtocol.Write(session, "DATA\r\n");
                                session.States.AddLast(SmtpClientState.DATA);
                            }
                        }

                        break;
                    }
                case SmtpClientState.DATA:
                    break;
                case SmtpClientState.MESSAGE:
                    break;
                case SmtpClientState.REQUEST:
                    break;
                case SmtpClientState.RESETMAIL:
                    break;
                case SmtpClientState.VERIFYMAIL:
                    break;
                case SmtpClientState.EXPANDMAIL:
                    break;
                case SmtpClientState.QUIT:
                    break;
            }
        }
        /// <summary>
        /// Reads all available data.
        /// </summary>
        protected override void OnReceive(ISmtpClientSession session)
        {
            // Used only by the LOGINAUTH case, which reads the raw receive buffer instead of going
            // through the parser.
            string response;
            string[] responseParts;
            string serverChallenge;

            // Switches on the front of the queue, the oldest command still waiting for a reply.
            // Most cases feed the parser first; while IsComplete is false a multi-line reply is
            // still arriving and nothing changes until a later call. After a complete reply the
            // parser is reset so the next reply starts fresh.
            switch (session.States.First.Value)
            {
                case SmtpClientState.CONNECT:
                    {
                        session.MultiLineParser.Parse(session);

                        // A reply the parser flags as invalid raises an error and marks the
                        // session closing, a pattern repeated in most states below.
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // Any 2xx greeting starts EHLO, which also removes CONNECT from
                                // the queue. Any other code, such as 554, raises an error and
                                // leaves CONNECT at the front with the parser reset.
                                DoCommandOrRaiseError(session, () => _SendEHLO(session));
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                            session.IsClosing = true;
                        }
                        break;
                    }
                // EHLO replies carry the capability list, so they get their own handler.
                case SmtpClientState.EHLO:
                    // read response
                    _ReceiveEHLO(session);
                    break;
                case SmtpClientState.HELO:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // HELO is the fallback after EHLO was rejected with 500. This path
                                // never reaches the STARTTLS check or _StartSessionProcessing, so
                                // on a 2xx reply the first request is sent right away and HELO is
                                // removed.
                                DoCommandOrRaiseError(session, () => { GetRequestAndSendCommand(session); session.States.RemoveFirst(); });
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                            session.IsClosing = true;
                        }

                        break;
                    }
                case SmtpClientState.STARTTLS:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // After a 2xx reply to STARTTLS, the TLS handshake runs with the
                                // callback's Hostname, then EHLO is sent again over the encrypted
                                // socket, and _SendEHLO removes STARTTLS from the queue. The
                                // second EHLO reply re-reads the options, and because the socket
                                // is now encrypted STARTTLS is not sent twice.
                                DoCommandOrRaiseError(session, () => { SslAuthenticate(session, session.Hostname); _SendEHLO(session); });
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                            session.IsClosing = true;
                        }

                        break;
                    }
                case SmtpClientState.LOGINAUTH:
                    {
                        // The whole currently received span is decoded as ASCII and marked
                        // consumed by advancing ReceiveOffset by ReceiveSize.
                        response = Encoding.ASCII.GetString(session.ReceiveBuffer.DangerousGetArray(), session.ReceiveOffset, session.ReceiveSize);
                        session.ReceiveOffset += session.ReceiveSize;
                        // Only the presence of a second space-separated token is checked, not the
                        // reply code. For a reply shaped like "334 <challenge>", the token after
                        // the code is the Base64 challenge, and Trim strips the trailing CRLF.
                        responseParts = response.Split(new char[] { ' ' });
                        // A reply without a space is reported with code 400, and LOGINAUTH stays
                        // at the front of the queue.
                        if (responseParts.Length > 1)
                        {
                            // "334"
                            serverChallenge = Encoding.ASCII.GetString(Convert.FromBase64String(responseParts[1].Trim()));

                            // The answer is the user login, a space, and
                            // CodingHelper.CreateMD5String of the password and the decoded
                            // challenge, sent Base64-encoded from ASCII. LOGINUSERPASSWD is queued
                            // so the server's verdict goes through the common
                            // authentication-complete path.
                            response = Callback.GetUserLogin(session) + " " + CodingHelper.CreateMD5String(Callback.GetUserPassword(session), serverChallenge);
                            TextProtocol.Write(session, Convert.ToBase64String(Encoding.ASCII.GetBytes(response)) + "\r\n");
                            // expect LOGINUSERPASSWD
                            session.States.AddLast(SmtpClientState.LOGINUSERPASSWD);
                            // remove
                            session.States.RemoveFirst();
                        }
                        else
                            RaiseError(session, response, 400);
                        break;
                    }
                case SmtpClientState.LOGINAUTHENTIFICATE:
                    {

                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                switch (session.MultiLineParser.Code)
                                {
                                    // 334 is handled explicitly because DoCommandOrRaiseError
                                    // accepts only 200 to 299. Without PIPELINING the login is
                                    // sent here in reply to the prompt; with it, OnSend already
                                    // sent the login and queued LOGINUSERIDENT, so only the front
                                    // entry is removed.
                                    case 334:
                                        {
                                            // if no pipelining: Act like PIPELINING would be enabled.
                                            if (!session.GetOptionSupported(SmtpClientOptions.Pipelining))
                                            {
                                                TextProtocol.Write(session, Convert.ToBase64String(Encoding.UTF8.GetBytes(Callback.GetUserLogin(session))) + "\r\n");
                                                session.States.AddLast(SmtpClientState.LOGINUSERIDENT);
                                            }
                                            session.States.RemoveFirst();
                                            break;

                                        }
                                    default:
                                        {
                                            // Any other code raises an error and leaves
                                            // LOGINAUTHENTIFICATE at the front of the queue.
                                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                                            break;
                                        }
                                }
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                            session.IsClosing = true;
                        }

                        break;
                    }
                case SmtpClientState.LOGINUSERIDENT:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                switch (session.MultiLineParser.Code)
                                {
                                    // Mirrors the login step for the password: it is sent here
                                    // only without PIPELINING, and otherwise OnSend has already
                                    // sent it.
                                    case 334:
                                        {
                                            if (!session.GetOptionSupported(SmtpClientOptions.Pipelining))
                                            {
                                                TextProtocol.Write(session, Convert.ToBase64String(Encoding.UTF8.GetBytes(Callback.GetUserPassword(session))) + "\r\n");
                                                session.States.AddLast(SmtpClientState.LOGINUSERPASSWD);
                                            }
                                            session.States.RemoveFirst();
                                            break;

                                        }
                                    default:
                                        {
                                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                                            break;
                                        }

                                }
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                            session.IsClosing = true;
                        }


                        break;
                    }
                case SmtpClientState.PLAINAUTH:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // A 2xx reply to PLAIN completes authentication and moves on to
                                // the first request, which is queued before the PLAINAUTH entry is
                                // removed.
                                DoCommandOrRaiseError(session, () => { session.CompleteAuthentification(); GetRequestAndSendCommand(session); session.States.RemoveFirst(); });
                                session.MultiLineParser.Reset();
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                            session.IsClosing = true;
                        }

                        break;
                    }
                // CHECKAUTHTYPE and LOGINUSERPASSWD share the final authentication step: on a 2xx
                // reply, authentication is marked complete and the first request is sent.
                case SmtpClientState.CHECKAUTHTYPE:
                case SmtpClientState.LOGINUSERPASSWD:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                DoCommandOrRaiseError(session, () => { session.CompleteAuthentification(); GetRequestAndSendCommand(session); session.States.RemoveFirst(); });
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            // Unlike most states, an invalid reply here does not mark the session
                            // closing.
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        }

                        break;
                    }
                case SmtpClientState.MAILFROM:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // Without PIPELINING, the first RCPT TO, or DATA if there are no
                                // recipients, is sent only after MAIL FROM is accepted; with it,
                                // OnSend already did this. In both cases MAILFROM is removed, but
                                // only on a 2xx reply.
                                DoCommandOrRaiseError(session, () => { if (!session.GetOptionSupported(SmtpClientOptions.Pipelining)) {if (session.Addresses.MoveNext()) {
                                            TextProtocol.Write(session, "RCPT TO:" +	_NormalizeAddress(session.Addresses.Current) + "\r\n");
									        // expect RCPTTO-state
									        session.States.AddLast(SmtpClientState.RCPTTO);
									        // remember last recipient for possible queued mail
									        session.Rcpts.AddLast(session.Addresses.Current);
								        }
								        else {
									        // no more recipients; DATA command
									        TextProtocol.Write(session, "DATA\r\n");
									        session.States.AddLast(SmtpClientState.DATA);
								        }} session.States.RemoveFirst(); });
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            // stop sending MAIL-request
                            session.IsClosing = true;
                            // A valid but non-2xx reply only raises an error through
                            // DoCommandOrRaiseError and keeps MAILFROM queued; an invalid one also
                            // closes the session.
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        }
                        break;
                    }
                case SmtpClientState.RCPTTO:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // The callback sees every recipient reply with its code, whether
                                // the recipient was accepted or not.
                                RcptResponse(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                                // DoCommandAndRaiseError runs the action even for a rejected
                                // recipient, so one refused address stops neither the next RCPT TO
                                // nor DATA. An error is still raised for it.
                                DoCommandAndRaiseError(session, () => { if (!session.GetOptionSupported(SmtpClientOptions.Pipelining)) {if (session.Addresses.MoveNext()) {
                                            TextProtocol.Write(session, "RCPT TO:" +	_NormalizeAddress(session.Addresses.Current) + "\r\n");
									        // expect RCPTTO-state
									        session.States.AddLast(SmtpClientState.RCPTTO);
									        // remember last recipient for possible queued mail
									        session.Rcpts.AddLast(session.Addresses.Current);
								        }
								        else {
									        // no more recipients; DATA command
									        TextProtocol.Write(session, "DATA\r\n");
									        session.States.AddLast(SmtpClientState.DATA);
								        }} });
                                // after RCPTTO-State can only follow one of RCPTTO/DATA, so remove first queued item (as it is already handled)
                                if (session.States.First != null)
                                {
                                    // The front is still the RCPTTO entry being answered, since
                                    // the action only appends. The matching recipient is therefore
                                    // dropped from Rcpts, keeping the two lists aligned.
                                    if (SmtpClientState.RCPTTO == session.States.First.Value)
                                        session.Rcpts.RemoveFirst();
                                }
                                // Removed whether the recipient was accepted or not, unlike the
                                // states that use DoCommandOrRaiseError.
                                session.States.RemoveFirst();
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            session.IsClosing = true;
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        }
                        break;
                    }
                case SmtpClientState.DATA:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                switch (session.MultiLineParser.Code)
                                {
                                    // 354 invites the message body: the callback writes it to
                                    // SendStream, and REQUEST is queued for the server's reply to
                                    // the transferred message.
                                    case 354:
                                        {
                                            // This response means start mailinput
                                            Callback.OnMessage(session, session.SendStream);
                                            // expect REQUEST-state
                                            session.States.AddLast(SmtpClientState.REQUEST);
                                            // remove
                                            session.States.RemoveFirst();
                                            break;
                                        }
                                    case 503:
                                    case 451:
                                    case 452:
                                    case 550:
                                    case 552:
                                    case 553:
                                    case 554:
                                    // The listed failure codes share the default branch. Every
                                    // code other than 354, 2xx included, raises an error and
                                    // leaves DATA at the front.
                                    default:
                                        {
                                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                                            break;
                                        }
                                }
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            session.IsClosing = true;
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        }
                        break;
                    }
                // This state does not feed the parser. The callback's OnMessage is invoked and
                // REQUEST is queued, as for a 354 reply to DATA.
                case SmtpClientState.MESSAGE:
                    // Mail transmitted; send next REQUEST
                    Callback.OnMessage(session, session.SendStream);
                    // expect REQUEST-state
                    session.States.AddLast(SmtpClientState.REQUEST);
                    // remove
                    session.States.RemoveFirst();
                    break;
                case SmtpClientState.REQUEST:
                    {
                        // result of mail-transfer
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // A 2xx reply to the message ends that transaction and the
                                // callback is asked for the next request, so one session can send
                                // several mails in turn.
                                DoCommandOrRaiseError(session, () => { GetRequestAndSendCommand(session); session.States.RemoveFirst(); });
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            session.IsClosing = true;
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        }
                        break;
                    }
                case SmtpClientState.RESETMAIL:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // After RSET, the next request follows on a 2xx reply, just as
                                // after a message.
                                DoCommandOrRaiseError(session, () => { GetRequestAndSendCommand(session); session.States.RemoveFirst(); });
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            session.IsClosing = true;
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        }
                        break;
                    }
                case SmtpClientState.VERIFYMAIL:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // Only 2xx replies reach OnVerify. 251 reports (true, false), 252
                                // reports (false, false), and 250 or any other 2xx code reports
                                // (true, true). The next request follows in each of these cases.
                                DoCommandOrRaiseError(session, () => { switch (session.MultiLineParser.Code) {
								        case 250:
								        default:
								        {
									        Callback.OnVerify(session, true, true);
									        break;
								        }
								        case 251:
								        {
									        Callback.OnVerify(session, true, false);
									        break;
								        }
								        case 252:
								        {
									        Callback.OnVerify(session, false, false);
									        break;
								        }
							        }
							        GetRequestAndSendCommand(session);
							        session.States.RemoveFirst(); });
                                session.MultiLineParser.Reset();
             
                            }
                        }
                        else
                        {
                            session.IsClosing = true;
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        }
                        break;
                    }
                case SmtpClientState.EXPANDMAIL:
                    {
                        break;

                    }
                case SmtpClientState.QUIT:
                    {
                        session.MultiLineParser.Parse(session);
                        if (session.MultiLineParser.IsValid)
                        {
                            if (session.MultiLineParser.IsComplete)
                            {
                                // A 2xx reply to QUIT only marks the session closing, and no
                                // further request is asked for. A non-2xx reply raises an error
                                // and does not close the session from here.
                                DoCommandOrRaiseError(session, () => { session.IsClosing = true; });
                                session.MultiLineParser.Reset();
                            }
                        }
                        else
                        {
                            session.IsClosing = true;
                            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                        }
                        break;
                    }
            }
        }

	/// <summary>
	/// Sends "EHLO" and sets the next State to SmtpClientState.EHLO. If "EHLO" is not supported by the receiver 
	/// "HELO" is automatically sent through failure of "EHLO"-request.
	/// </summary>
    private void _SendEHLO(ISmtpClientSession session)
    {
        // An empty FQDN from the callback is replaced by the local host name and stored on the
        // session, so a later HELO fallback uses the same name.
        if (string.IsNullOrEmpty(session.FQDN)) session.FQDN = Dravodor.InternetMail.Network.NetworkService.HostName;

        TextProtocol.Write(session, string.Format("EHLO {0}\r\n", session.FQDN));
        // EHLO is appended before the front entry is removed. The removed entry is CONNECT on the
        // first call and STARTTLS after the TLS handshake.
        session.States.AddLast(SmtpClientState.EHLO);
        session.States.RemoveFirst();
    }
    /// <summary>
    /// Performes the actions directly beyond sending a command.
    /// </summary>
    private void DoCommandOrRaiseError(ISmtpClientSession session, Action action)
    {
        // Runs the follow-up only for a 2xx reply, codes 200 to 299. For example, 250 runs the
        // action, while 354 or 550 raise an error, so intermediate replies such as 334 and 354
        // must be handled before this is called.
        switch (session.MultiLineParser.Code)
        {
            case 200:
            case 201:
            case 202:
            case 203:
            case 204:
            case 205:
            case 206:
            case 207:
            case 208:
            case 209:
            case 210:
            case 211:
            case 212:
            case 213:
            case 214:
            case 215:
            case 216:
            case 217:
            case 218:
            case 219:
            case 220:
            case 221:
            case 222:
            case 223:
            case 224:
            case 225:
            case 226:
            case 227:
            case 228:
            case 229:
            case 230:
            case 231:
            case 232:
            case 233:
            case 234:
            case 235:
            case 236:
            case 237:
            case 238:
            case 239:
            case 240:
            case 241:
            case 242:
            case 243:
            case 244:
            case 245:
            case 246:
            case 247:
            case 248:
            case 249:
            case 250:
            case 251:
            case 252:
            case 253:
            case 254:
            case 255:
            case 256:
			case 257:
			case 258:
			case 259:
			case 260:
			case 261:
			case 262:
			case 263:
			case 264:
			case 265:
			case 266:
			case 267:
			case 268:
			case 269:
			case 270:
			case 271:
			case 272:
			case 273:
			case 274:
			case 275:
			case 276:
			case 277:
			case 278:
			case 279:
			case 280:
			case 281:
			case 282:
			case 283:
			case 284:
			case 285:
			case 286:
			case 287:
			case 288:
			case 289:
			case 290:
			case 291:
			case 292:
			case 293:
			case 294:
			case 295:
			case 296:
			case 297:
			case 298:
			case 299:
                {
                    action();
                    break;
                }
            // On error the action is skipped, so the state it would have removed stays at the
            // front of the queue.
            default:
                {
                    RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                    break;
                }
        }
    }
    /// <summary>
    /// Performes the actions beyond sending a command and raises an error
    /// if necessary.
    /// </summary>
    private void DoCommandAndRaiseError(ISmtpClientSession session, Action action)
    {
        // Like DoCommandOrRaiseError, but the action runs after the switch whatever the code, so a
        // non-2xx reply is reported and the conversation still continues.
        switch (session.MultiLineParser.Code)
        {
            case 200:
            case 201:
            case 202:
            case 203:
            case 204:
            case 205:
            case 206:
            case 207:
            case 208:
            case 209:
            case 210:
            case 211:
            case 212:
            case 213:
            case 214:
            case 215:
            case 216:
            case 217:
            case 218:
            case 219:
            case 220:
            case 221:
            case 222:
            case 223:
            case 224:
            case 225:
            case 226:
            case 227:
            case 228:
            case 229:
            case 230:
            case 231:
            case 232:
            case 233:
            case 234:
            case 235:
            case 236:
            case 237:
            case 238:
            case 239:
            case 240:
            case 241:
            case 242:
            case 243:
            case 244:
            case 245:
            case 246:
            case 247:
            case 248:
            case 249:
            case 250:
            case 251:
            case 252:
            case 253:
            case 254:
            case 255:
            case 256:
            case 257:
            case 258:
            case 259:
            case 260:
            case 261:
            case 262:
            case 263:
            case 264:
            case 265:
            case 266:
            case 267:
            case 268:
            case 269:
            case 270:
            case 271:
            case 272:
            case 273:
            case 274:
            case 275:
            case 276:
            case 277:
            case 278:
            case 279:
            case 280:
            case 281:
            case 282:
            case 283:
            case 284:
            case 285:
            case 286:
            case 287:
            case 288:
            case 289:
            case 290:
            case 291:
            case 292:
            case 293:
            case 294:
            case 295:
            case 296:
            case 297:
            case 298:
            case 299:
                {
                    break;
                }
            default:
                {
                    RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                    break;
                }
        }
        // Runs after any RaiseError, so the callback learns of the failure before the next command
        // is written.
        action();
    }
    
    /// <summary>
    /// Parses response and evaluates the functionality of the server.
    /// If the server accepts connection it is switched to TLS if the functionality
    /// is supported. Then SMTP-Transactions can be started.
    /// </summary>
	private void _ReceiveEHLO(ISmtpClientSession session)
    {
        session.MultiLineParser.Parse(session);
        if (session.MultiLineParser.IsValid)
        {
            if (session.MultiLineParser.IsComplete)
            {
                switch (session.MultiLineParser.Code)
                {
                    case 250:
                        {
                            // Options are cleared first, so the EHLO sent again after STARTTLS
                            // replaces the capabilities announced before TLS rather than adding to
                            // them.
                            session.ResetOptions();
                            // Each reply line is checked on its own. Most keywords must equal the
                            // whole line, ignoring case, while AUTH and SIZE are matched as
                            // prefixes followed by a space.
                            foreach (string line in session.MultiLineParser.Lines)
                            {
                                if (string.Compare(line, "STARTTLS", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    session.SetOptionSupported(SmtpClientOptions.StartTLS);
                                    continue;
                                }
                                else if (line.StartsWith("AUTH ", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Mechanisms are found by substring search in the AUTH line,
                                    // so a line like "AUTH LOGIN PLAIN" sets both AuthLogin and
                                    // AuthPlain.
                                    if (line.IndexOf("LOGIN", StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        session.SetOptionSupported(SmtpClientOptions.AuthLogin);
                                    }
                                    if (line.IndexOf("PLAIN", StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        session.SetOptionSupported(SmtpClientOptions.AuthPlain);
                                    }
                                    if (line.IndexOf("CRAM-MD5", StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        session.SetOptionSupported(SmtpClientOptions.AuthCramMD5);
                                    }
                                    if (line.IndexOf("NTLM", StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        session.SetOptionSupported(SmtpClientOptions.AuthNtlm);
                                    }
                                    continue;
                                }
                                else if(string.Compare(line, "PIPELINING", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    session.SetOptionSupported(SmtpClientOptions.Pipelining);
                                    continue;
                                }
                                else if(string.Compare(line, "8BITMIME", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    session.SetOptionSupported(SmtpClientOptions.EightBitMIME);
                                    continue;
                                }
                                else if(string.Compare(line, "ENHANCEDSTATUSCODES", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    session.SetOptionSupported(SmtpClientOptions.EnhancedStatusCodes);
                                    continue;
                                }
                                else if(string.Compare(line, "DSN", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    session.SetOptionSupported(SmtpClientOptions.DeliveryStatus);
                                    continue;
                                }
                                else if (line.StartsWith("SIZE ", StringComparison.OrdinalIgnoreCase))
                                {
                                    session.SetOptionSupported(SmtpClientOptions.MaxMessageSize);
                                    // The value after "SIZE " is parsed as the maximum message
                                    // size; for "SIZE 1000000", Substring(5) yields "1000000".
                                    session.OptionMaxMessageSize = TextProtocol.ParseInteger(line.Substring(5));
                                    continue;
                                }
                            }
                            // check Options
                            if (session.GetOptionSupported(SmtpClientOptions.StartTLS) && !session.Socket.IsEncrypted)
                            {
                                // send STARTTLS
                                TextProtocol.Write(session, "STARTTLS\r\n");
                                // expect STARTTLS-state
                                session.States.AddLast(SmtpClientState.STARTTLS);
                                // remove
                                session.States.RemoveFirst();
                            }
                            else
                            {
                                // Reached when STARTTLS is not offered or the socket is already
                                // encrypted, such as on the second EHLO after the handshake. The
                                // session goes on to authentication or straight to the first
                                // request.
                                _StartSessionProcessing(session);
                            }
                            session.MultiLineParser.Reset();
                            // Returning skips the shared RaiseError below; only 250 and 500 reach
                            // a return.
                            return;

                        }
                    case 500:
                        {
                            // A 500 reply means EHLO was not accepted, so HELO is sent with the
                            // same FQDN and the HELO case takes over. No capability list is read
                            // on this path.
                            TextProtocol.Write(session, string.Format("HELO {0}\r\n", session.FQDN));
                            // now expect HELO-state
                            session.States.AddLast(SmtpClientState.HELO);
                            // remove
                            session.States.RemoveFirst();
                            session.MultiLineParser.Reset();
                            return;
                        }
                    // 550, 504 and every code not listed fall through to the error below. The
                    // parser is not reset, and EHLO stays at the front of the queue.
                    case 550:
                    case 504:
                        {
                            break;
                        }
                }
                RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
                
            }
        }
        else
        {
            RaiseError(session, session.MultiLineParser.FirstLine, session.MultiLineParser.Code);
            session.IsClosing = true;
        }
    }
    
    /// <summary>
    /// Depending on the configuration ESMTP authentification is started or directly
    /// processed with the SMTP-transaction.
    /// </summary>
	private void _StartSessionProcessing(ISmtpClientSession session)
    {
        // if we have no authentification do requested Command
        if (Callback.GetUserAuthenticationType(session) == AuthenticationType.None)
        {
            // Without authentication, the first request is sent and the front entry, EHLO, is
            // removed.
            GetRequestAndSendCommand(session);
            // remove
            session.States.RemoveFirst();
        }
        else
        {
            // Otherwise BeginAuthentification runs and the callback is asked for the
            // authentication type a second time. Only if it now reports None is the first request
            // sent from here; in any other case this method writes nothing further itself.
            session.BeginAuthentification();
            if (Callback.GetUserAuthenticationType(session) == AuthenticationType.None)
            {
                GetRequestAndSendCommand(session);
                // remove
                session.States.RemoveFirst();
            }
        }
    }
    #endregion
}
}
