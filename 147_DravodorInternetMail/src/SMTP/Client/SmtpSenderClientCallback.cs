using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.IO;
using Dravodor.InternetMail.Network;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Settings;

namespace Dravodor.InternetMail.SMTP.Client
{
	#region Class SmtpSenderClientCallback
	/// <summary>
	/// Callback for use in Sending Smtp Messages
	/// </summary>
	internal class SmtpSenderClientCallback:
		ISmtpClientCallback
	{
		#region Private Const Fields

		protected const int _BufferSize = 32768;

		#endregion


		#region Private Fields

		private readonly string _Hostname;
		private AsyncResult _AsyncResult;
		protected readonly string _From;
		protected readonly string[] _To;
		protected readonly Stream _Stream;
		private AuthenticationType[] _AuthenticationTypes;
		private string[] _Logins;
		private ExternalMailServerAccountSettings _ExternalMailServerAccountSettings;
		private bool _IsConnected;
		private SmtpClientRequestType _Request = SmtpClientRequestType.None;
		private int _AuthenticationTypesPos = 0;
		private int _LoginsPos = 0;

		//used for  secure communication
		private TimeSpan _SessionTimeout;
		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SmtpSenderClientCallback"/> class.
		/// </summary>
		/// <param name="hostname">The hostname.</param>
		/// <param name="from">From.</param>
		/// <param name="to">To.</param>
		/// <param name="stream">The stream.</param>
		/// <param name="externalMailServerAccountSettings">The external mail server account settings.</param>
		/// <param name="authenticationTypes">The authentication types.</param>
		/// <param name="logins">The logins.</param>
		/// <param name="asyncResult">The async result.</param>
		public SmtpSenderClientCallback(string hostname, string from, string[] to, Stream stream, ExternalMailServerAccountSettings externalMailServerAccountSettings, AuthenticationType[] authenticationTypes, string[] logins, AsyncResult asyncResult)
		{
			// save potential lock time by using _fields for readonly
			_Hostname = hostname;
			_From = from;
			_To = to;
			_Stream = stream;
			_AuthenticationTypes = authenticationTypes;
			_Logins = logins;
			_ExternalMailServerAccountSettings = externalMailServerAccountSettings;
			//remember asynresult to update asyncstate
			_AsyncResult = asyncResult;
			// use 30 seconds as default TimeOut
			_SessionTimeout = TimeSpan.FromSeconds(30);
		}
		#endregion


		#region ISmtpClientCallback Members

		/// <summary>
		/// Called when [RCPT response].can have error responses
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="text">The text.</param>
		/// <param name="code">The code.</param>
		public void OnRcptResponse(ISmtpClientSession session, string text, int code)
		{
			// do not close because close will result in 421 error response
		}

		/// <summary>
		/// Called when [error].
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="state">The state.</param>
		/// <param name="text">The text.</param>
		/// <param name="code">The code.</param>
		public void OnError(ISmtpClientSession session, SmtpClientState state, string text, int code)
		{
			// The retry walk below covers every authentication type for one login before moving to
			// the next login, so with 2 types and 2 logins the order is (L0,T0), (L0,T1), (L1,T0),
			// (L1,T1), and a fourth failure closes the session.
			switch (state)
			{
				case SmtpClientState.WaitForHelloResponse:
				case SmtpClientState.WaitForAuthResponse:
				case SmtpClientState.WaitForAuthContinueResponse:
				case SmtpClientState.WaitForMailResponse:
					//I try to authenticate with another authentication type or another user
					{
						//try other authentication types
						if (_AuthenticationTypesPos < _AuthenticationTypes.Length - 1)
						{
							// The position stops at the last type; a failure with that type moves
							// straight on to the next login.
							_AuthenticationTypesPos++;
						}
						else
						//try other logins
						{
							if (_LoginsPos < _Logins.Length)
							{
								// Once _LoginsPos reaches _Logins.Length, both positions stay at
								// their end and every later failure in these states closes the
								// session.
								_LoginsPos++;
								//restart with first authentication type
								if (_LoginsPos < _Logins.Length)
									_AuthenticationTypesPos = 0;
							}
						}

						//check if there are other authentication types or logins to try
						if (_AuthenticationTypesPos < _AuthenticationTypes.Length && _LoginsPos < _Logins.Length)
						{
							// The retry is only started when both positions still index into their
							// arrays, because GetUserLogin and GetUserAuthenticationType read them
							// without a bounds check.
							if (_AuthenticationTypes[_AuthenticationTypesPos] != AuthenticationType.None)
							{
								//Restart authentification
								session.BeginAuthentification();
								session.MultiLineParser.Reset();
							}
							else // no authentication is tried again
							{
								session.IsClosing = false;
							}

							// Clearing IsClosing keeps the session open; without the early return
							// below, the IsClosing = true at the end of the method would close it.
							session.IsClosing = false;
							return;//must return here, in order to avoid that connection is closed
						}
						break;
					}
				default:
					break;
			}
			//close session in any other case
			session.IsClosing = true;
		}

		/// <summary>
		/// Called when [create session].
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="hostname">The hostname.</param>
		/// <param name="fqdn">The fqdn.</param>
		public void OnCreateSession(ISmtpClientSession session, out string hostname, out string fqdn)
		{
			// fqdn : identification of you server or sender
			fqdn = NetworkService.HostName;
			// hostname : identification of the recipient
			hostname = _Hostname;
		}

		/// <summary>
		/// Called when [get user login].
		/// </summary>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public string GetUserLogin(ISmtpClientSession session)
		{
			//in anonymous mode, no login is possible
			if (_AuthenticationTypes[_AuthenticationTypesPos] == AuthenticationType.Anonymous)
				return String.Empty;
			// The password is not indexed by _LoginsPos, so every login is tried with the same
			// SMTPPassword.
			return _Logins[_LoginsPos];
		}

		/// <summary>
		/// Called when [get user password].
		/// </summary>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public string GetUserPassword(ISmtpClientSession session)
		{
			return _ExternalMailServerAccountSettings.SMTPPassword;
		}

		/// <summary>
		/// Called when [get user authentication type].
		/// </summary>
		/// <param name="session">The session.</param>
		/// <returns></returns>
		public AuthenticationType GetUserAuthenticationType(ISmtpClientSession session)
		{
			return _AuthenticationTypes[_AuthenticationTypesPos];
		}

		/// <summary>
		/// Clients the request.
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="request">The request.</param>
		public void OnRequest(ISmtpClientSession session, out SmtpClientRequest request)
		{
			string sender = null;
			IEnumerable<string> recipients = null;

			// Each call moves _Request forward one step: None gives Sender with the envelope,
			// Sender gives Data, and later calls keep asking for Data with no sender or
			// recipients.
			switch (_Request)
			{
				case SmtpClientRequestType.None:
					//move on with mail from
					_Request = SmtpClientRequestType.Sender;
					sender = _From;
					recipients = _To;
					break;
				case SmtpClientRequestType.Sender:
					//move on with mail data through the callbacks
					//remember login and authenticationtype in order to get it back after async call
					SubmittingStateObject stateObject = _AsyncResult.AsyncState as SubmittingStateObject;
					// At this point the login and type have been accepted, so they are recorded on
					// the caller's state object, which the caller reads back after the async call
					// ends. Any other AsyncState type is left as it is.
					if (stateObject != null)
					{
						stateObject.Login = _Logins[_LoginsPos];
						stateObject.AuthenticationType = _AuthenticationTypes[_AuthenticationTypesPos];
					}
					_Request = SmtpClientRequestType.Data;
					break;
				default:
					break;
			}

			request = new SmtpClientRequest(_Request, sender, recipients);
		}

		/// <summary>
		/// Called when [message].
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="messageData">The message data.</param>
		public virtual void OnMessage(ISmtpClientSession session, Stream messageData)
		{
			// add tracking stream
			EndLineTrackingStream endLineTrackingStream = new EndLineTrackingStream(messageData);

			byte[] buffer = new byte[_BufferSize];
			while (true)
			{
				// _Stream is read until it returns 0 bytes, so it must be positioned at the start
				// of the message and is left at its end; a second send would copy nothing.
				int size = _Stream.Read(buffer, 0, buffer.Length);
				if (size == 0)
				{
					break;
				}

				endLineTrackingStream.Write(buffer, 0, size);
			}

			// add . to close datatransfer if not already there
			if (!endLineTrackingStream.IsEndLineInEndOfStream)
				endLineTrackingStream.WriteEndLine();
			// The end line is written before the dot, so the terminating dot always starts a line
			// of its own.
			if (!endLineTrackingStream.IsDotInEndOfStream)
				endLineTrackingStream.WriteDot();
		}

		/// <summary>
		/// Called when [verify].
		/// for SMTP there is no guarantee that an answer is send here
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="isValid">if set to <c>true</c> [is valid].</param>
		/// <param name="isLocal">if set to <c>true</c> [is local].</param>
		public void OnVerify(ISmtpClientSession session, bool isValid, bool isLocal)
		{
		}

		/// <summary>
		/// Called when [expand].
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="addresses">The addresses.</param>
		public void OnExpand(ISmtpClientSession session, IEnumerable<string> addresses)
		{
		}

		/// <summary>
		/// Called when [open session].
		/// </summary>
		/// <param name="session">The session.</param>
        public void OnOpenSession(ISmtpClientSession session)
        {
            _IsConnected = true;
        }

		/// <summary>
		/// Called when [close session].
		/// </summary>
		/// <param name="session">The session.</param>
		public void OnCloseSession(ISmtpClientSession session)
		{
		}

		/// <summary>
		/// Called when Ssl authenticate
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="certificates">The certificates.</param>
		/// <param name="enabledSslProtocols">The enabled SSL protocols.</param>
		/// <param name="mutualAuthenticationRequired">if set to <c>true</c> [mutual authentication required].</param>
		/// <param name="checkCertificateRevocation">if set to <c>true</c> [check certificate revocation].</param>
		public void OnSslAuthenticate(ISmtpClientSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols, out bool mutualAuthenticationRequired, out bool checkCertificateRevocation)
		{
			//to authenticate without client certificates
			certificates = null;

			mutualAuthenticationRequired = false;

			// With no client certificates, mutual authentication and revocation checking turned
			// off, the server certificate is judged only by OnSslValidateCertificate.
			enabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;

			checkCertificateRevocation = false;
		}
		/// <summary>
		/// Raises the <see cref="E:SslValidateCertificate"/> event.
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="certificate">The certificate.</param>
		/// <param name="chain">The chain.</param>
		/// <param name="sslPolicyErrors">The SSL policy errors.</param>
		/// <returns>SslValidateCertificateResult</returns>
		public bool OnSslValidateCertificate(ISmtpClientSession session, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			//accept only valid certificates
			return sslPolicyErrors == SslPolicyErrors.None;
		}
		/// <summary>
		/// Raises the <see cref="E:SslSelectCertificate"/> event.
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="targetHost">The target host.</param>
		/// <param name="localCertificates">The local certificates.</param>
		/// <param name="remoteCertificate">The remote certificate.</param>
		/// <param name="acceptableIssuers">The acceptable issuers.</param>
		/// <returns>Selected local certificate</returns>
		public X509Certificate OnSslSelectCertificate(ISmtpClientSession session, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
		{
			//no client certificate
			return null;
		}
		#endregion


		#region ITcpNodeCallback members

		/// <summary>
		/// This is the fixed 30 seconds set in the constructor, since nothing else writes
		/// _SessionTimeout.
		/// </summary>
		public TimeSpan SessionTimeout
		{
			get
			{
				return _SessionTimeout;
			}
		}
		
		#endregion
	}
	#endregion
}
