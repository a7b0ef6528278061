/*
 * Drives a POP3 client session: it supplies host, credentials and the authentication choice from
 * account settings, steers the command sequence through a small state machine, records the
 * server's UID list and collects retrieved message data. OnRequest moves from UIDL to RETR or QUIT
 * depending on MessagesToDownload, which is set from outside this class between the UIDL reply and
 * the next request. OnUidl fills MessagesOnServer, and OnRetrive appends each segment to one
 * stream and hands it to the Retrive event. ResetState starts the sequence again from UIDL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.POP3;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.InternetMail.POP3.Client;
using Dravodor.InternetMail.Settings;
using Dravodor.TemplateLibrary;
using Dravodor.InternetMail.Mail;
using System.IO;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.AutodetectSystem
{
	class Pop3ClientCallback : IPop3ClientCallback
	{
		/// <summary>
		/// Supplies the POP3 host, login, password and configured authentication type.
		/// </summary>
		private MailServerAccountSettings _Settings;
		private String _WaitedMessageSubj;
		/// <summary>
		/// Last command chosen by OnRequest; it decides which command comes next.
		/// </summary>
		private Pop3ClientRequestType _Request;
		/// <summary>
		/// Created on the first retrieved segment and never reset, so data from several retrievals
		/// accumulates in one stream.
		/// </summary>
		private TemporaryStorageService _MessageStream;

		public Pop3ClientCallback(MailServerAccountSettings settings, String waitedMessageSubj)
		{
			this._Settings = settings;
			this._WaitedMessageSubj = waitedMessageSubj;
		}

		public String LastError { get; set; }


		/// <summary>
		/// Only errors in the Default state are handled: the first text is kept in LastError, later
		/// ones do not replace it, and the session is disconnected. Errors in other states are
		/// ignored.
		/// </summary>
		public void OnError(IPop3ClientSession session, Pop3ClientState state, String text)
		{
			switch (state)
			{
				case Pop3ClientState.Default:
					if (String.IsNullOrEmpty(this.LastError))
						this.LastError = text;

					session.Disconnect();

					break;
			}
		}

		public void OnCreateSession(IPop3ClientSession session, out String hostname)
		{
			hostname = this._Settings.POP3.Address;
		}

		public String GetUserLogin(IPop3ClientSession session)
		{
			return this._Settings.POP3Login;
		}

		public String GetUserPassword(IPop3ClientSession session)
		{
			return this._Settings.POP3Password;
		}

		public AuthenticationType GetUserAuthenticationType(IPop3ClientSession session)
		{
			AuthenticationType result = this._Settings.POP3.AuthenticationType;
			// With no configured type, the first mechanism the server advertises wins, in the
			// order CRAM-MD5, External, Plain, Login, Anonymous, APOP; a server offering only
			// Login and APOP gets Login. If none is advertised the result stays None.
			if (result == AuthenticationType.None)
			{
                if (session.GetOptionSupported(Pop3ClientOptions.CRAM_MD5) == true)
                {
                    result = AuthenticationType.CRAM_MD5;
                }
                else if(session.GetOptionSupported(Pop3ClientOptions.ExternalAuthenticationMechanism) == true)
                {
                    result = AuthenticationType.External;
                }
                else if (session.GetOptionSupported(Pop3ClientOptions.AUTH_PLAIN) == true)
                {
                    result = AuthenticationType.Plain;
                }
                else if (session.GetOptionSupported(Pop3ClientOptions.AUTH_LOGIN) == true)
                {
                    result = AuthenticationType.Login;
                }
                else if (session.GetOptionSupported(Pop3ClientOptions.AnonymousAuthenticationMechanism) == true)
                {
                    result = AuthenticationType.Anonymous;
                }
                else if (session.GetOptionSupported(Pop3ClientOptions.APOP) == true)
                {
                    result = AuthenticationType.Apop;
                }
                else
                {
                    result = AuthenticationType.None;
                }
			}

			return result;
		}

		public POP3Message[] MessagesToDownload { get; set; }
		public POP3Message[] MessagesOnServer { get; set; }

		public void ResetState()
		{
			this._Request = Pop3ClientRequestType.NONE;
		}

		/// <summary>
		/// Sequence: NONE issues UIDL. After UIDL comes RETR of the first message in
		/// MessagesToDownload, or QUIT if there is none. After RETR comes another RETR while
		/// MessagesToDownload is non-empty, otherwise QUIT. The other states repeat their own
		/// command.
		/// </summary>
		public void OnRequest(IPop3ClientSession session, out Pop3ClientRequest request)
		{
			request = null;

			switch (this._Request)
			{
				case Pop3ClientRequestType.NONE:
					this._Request = Pop3ClientRequestType.Uidl;
					break;
				case Pop3ClientRequestType.Uidl:
					if ((this.MessagesToDownload == null) || (this.MessagesToDownload.Length == 0))
					{
						this._Request = Pop3ClientRequestType.Quit;
					}
					else
					{
						this._Request = Pop3ClientRequestType.Retr;
						request = new Pop3ClientRequest(this._Request) { MessageIndex = this.MessagesToDownload[0].MessageNr };
						// Clearing the list after the first RETR means the next call sends QUIT
						// unless MessagesToDownload is set again, so one message is fetched per
						// pass.
						this.MessagesToDownload = null;
					}
					break;
				case Pop3ClientRequestType.Retr:
					if ((this.MessagesToDownload != null) && (this.MessagesToDownload.Length != 0))
					{
						this._Request = Pop3ClientRequestType.Retr;
						request = new Pop3ClientRequest(this._Request) { MessageIndex = this.MessagesToDownload[0].MessageNr };
					}
					else
						this._Request = Pop3ClientRequestType.Quit;
					break;
				case Pop3ClientRequestType.Top:
					break;
				case Pop3ClientRequestType.Dele:
					break;
				case Pop3ClientRequestType.Rset:
					break;
				case Pop3ClientRequestType.Quit:
					break;
			}

			// Any state that built no request gets a plain request of the current type, so the out
			// value is never null.
			if (request == null)
				request = new Pop3ClientRequest(this._Request);
		}

		public void OnStat(IPop3ClientSession session, Int32 messageTotalCount, Int32 messageTotalSize)
		{
		}

		public void OnList(IPop3ClientSession session, System.Collections.Generic.IDictionary<Int32, Int32> messageSizes)
		{
		}

		public void OnUidl(IPop3ClientSession session, System.Collections.Generic.IDictionary<Int32, String> messageUIDs)
		{
			// A null or empty UID list leaves MessagesOnServer unchanged instead of clearing it.
			if ((messageUIDs == null) || (messageUIDs.Count == 0))
				return;

			List<POP3Message> resultSet = new List<POP3Message>();

			// Keys are message numbers and values are UIDs, stored as MessageNr and MessageID.
			foreach (KeyValuePair<Int32, String> handle in messageUIDs)
				resultSet.Add(new POP3Message { MessageID = handle.Value, MessageNr = handle.Key });

			this.MessagesOnServer = resultSet.ToArray();
		}

		public void OnTop(IPop3ClientSession session, Byte[] segment)
		{
		}

		public void OnRetrive(IPop3ClientSession session, Byte[] segment, Boolean isLastSegment)
		{
			if (segment == null)
				return;

			if (this._MessageStream == null)
				this._MessageStream = MemoryOrFileTemporaryStorageService.CreateStream();

			this._MessageStream.Write(segment, 0, segment.Length);

			// The handler fires after every segment with the whole accumulated stream, not only
			// after the last segment.
			if (this.Retrive != null)
				this.Retrive(this._MessageStream);
		}

		public delegate void RetriveEventHandler(Stream messStream);

		public event RetriveEventHandler Retrive;


		#region ITcpNodeCallback<IPop3ClientSession> Members

		public TimeSpan SessionTimeout
		{
			// The session timeout is fixed at three seconds.
			get { return new TimeSpan(0, 0, 3); }
		}

		public void OnOpenSession(IPop3ClientSession session)
		{
		}

		public void OnCloseSession(IPop3ClientSession session)
		{
		}

		public void OnSslAuthenticate(IPop3ClientSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols, out Boolean mutualAuthenticationRequired, out Boolean checkCertificateRevocation)
		{
			// No client certificates are offered; TLS 1.0 to 1.2 are enabled, mutual
			// authentication is requested and certificate revocation is not checked.
			certificates = new X509CertificateCollection();
			enabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
			mutualAuthenticationRequired = true;
			checkCertificateRevocation = false;
		}

		public Boolean OnSslValidateCertificate(IPop3ClientSession session, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			// The server certificate is accepted only when the platform reports no SSL policy
			// errors.
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		public X509Certificate OnSslSelectCertificate(IPop3ClientSession session, String targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, String[] acceptableIssuers)
		{
			return new X509Certificate();
		}

		#endregion
	}
}
