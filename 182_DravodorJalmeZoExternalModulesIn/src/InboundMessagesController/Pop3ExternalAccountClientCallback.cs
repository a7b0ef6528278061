/*
 * Runs one POP3 check for an external mail account, acting as the callback that the POP3 client
 * consults at each protocol step. BeginCheckMail opens the session. The client then asks this
 * object for credentials, the authentication method and each next request, and hands it the UIDL
 * list and message data. OnUidl filters the server's messages against the downloaded-messages
 * registry into a list indexed from 0. Each retrieved message is buffered, prefixed with an
 * X-Pop3MessId header, delivered into the user's mailbox and recorded in the registry, then
 * deleted on the server when allowed. OnCloseSession releases resources and completes the async
 * operation, which is why BeginCheckMail may be called only once per instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.POP3;
using Dravodor.InternetMail.POP3.Client;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.TCP;
using Dravodor.InternetMail.Protocols.TCP.Client;
using Dravodor.InternetMail.Protocols.TCP.Node;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.DisposableHelpers;
using Dravodor.TemplateLibrary.IO;


namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InboundMessagesController
{
	internal class Pop3ExternalAccountClientCallback : IPop3ClientCallback, ITcpNodeCallback<IPop3ClientSession>
	{
		/// <summary>
		/// Supplies the timeout, the downloaded-messages registry and the server session used for
		/// delivery.
		/// </summary>
		ExternalAccountInbountMessagesController _Controller = null;
		internal Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings MailAccount = null;
		/// <summary>
		/// Only the exhausted authentication fallback in OnError sets this to false.
		/// </summary>
		internal bool IsSuccessful = true;

		Pop3Client _Pop3Client = null;
		ILoggerSite _LoggerSite = null;
		AsyncResult _AsyncResult = null;
		/// <summary>
		/// When true, the per-session download cap is lifted.
		/// </summary>
		bool _ReciveAllMessages;
		/// <summary>
		/// Keyed by consecutive positions 0..n-1; each value holds the server message number and
		/// its UID. It stays null when nothing new was found.
		/// </summary>
		Dictionary<int, POP3Message> _MessageToDownload = null;
		/// <summary>
		/// Positions whose header line has already been written, because OnRetrive is called once
		/// per segment of the same message.
		/// </summary>
		List<int> _ProcessedIdes = new List<int>();
		TemporaryStorageService _MessageStream = null;
		/// <summary>
		/// Current position in _MessageToDownload, shared by OnRequest, _ContinueToRetrive and
		/// OnRetrive.
		/// </summary>
		int _MessageId = 0;
		/// <summary>
		/// Set by OnRetrive after the last segment and read by OnRequest to decide whether to send
		/// DELE.
		/// </summary>
		bool _DeliveryFailed = false;
		TimeSpan _SessionTimeout;
		/// <summary>
		/// The last request type issued, which drives the state machine in OnRequest.
		/// </summary>
		Pop3ClientRequestType _Request = Pop3ClientRequestType.NONE;
		/// <summary>
		/// Stays None until GetUserAuthenticationType picks a method; OnError then steps it down.
		/// </summary>
		AuthenticationType _AuthenticationType = AuthenticationType.None;
		private const int _MAX_DOWNLOAD_MESSAGES_COUNT_PER_SESSION = 50;

		public Pop3ExternalAccountClientCallback(ExternalAccountInbountMessagesController externalAccountInbountMessagesController, Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings mailAccount, bool reciveAllMessages)
		{
			_Controller = externalAccountInbountMessagesController;
			MailAccount = mailAccount;
			_SessionTimeout = _Controller.ConnectionTimeout;
			IsSuccessful = true;
			_ReciveAllMessages = reciveAllMessages;
		}

		#region IPop3ClientCallback Members

		public IAsyncResult BeginCheckMail(AsyncCallback callback, object state)
		{
			lock (this)
			{
				// A second call on the same instance throws, since all the session state here
				// serves a single check.
				if (_AsyncResult != null)
					throw new InvalidOperationException();

				_AsyncResult = new AsyncResult(state, callback);
			}

			_Pop3Client = new Pop3Client(this);

			try
			{
				// SSL wrapping is used only when the account's channel type is Ssl.
				_LoggerSite = _Pop3Client.OpenSession(MailAccount.POP3.Address, MailAccount.POP3.Port, MailAccount.POP3.ChannelType == ChannelType.Ssl ? TcpConnectionWrapper.Ssl : TcpConnectionWrapper.None) as ILoggerSite;

				Transport.Logger.TransportLoggerFactory.Logger.WriteInformation(_LoggerSite, "BeginCheckMail: Pop3Client.OpenSession done");
			}
			catch (Exception ex)
			{
				Transport.Logger.TransportLoggerFactory.Logger.WriteInformation(_LoggerSite, "BeginCheckMail: Pop3Client.OpenSession " + ex.ToString());

				// If the session cannot be opened, the exception is stored and the callback runs
				// on a pool thread, so the caller's callback does not run inside this call. Any
				// exception the callback throws is swallowed.
				_AsyncResult.Exception = ex;
				ThreadManagement.MonitoredThreadPoolLocalized.QueueUserWorkItem((a) =>
				{
					try
					{
						_AsyncResult.CallCallback();
					}
					catch { }
				}, "BeginCheckMail.Exception thread");
			}

			// On success, the operation completes only later, through OnCloseSession.
			return _AsyncResult;
		}

		public void EndCheckMail(IAsyncResult ar)
		{
			try
			{
				AsyncResult result = ar as AsyncResult;

				// The stored exception is rethrown only so that it can be logged as a warning.
				// EndCheckMail never passes it on to its caller.
				if (result.Exception != null)
					throw result.Exception;
			}
			catch (Exception ex)
			{
				Transport.Logger.TransportLoggerFactory.Logger.WriteWarning(_LoggerSite, "EndCheckMail: " + ex.ToString());
			}
		}

		public void OnError(IPop3ClientSession session, Pop3ClientState state, string text)
		{
			switch (state)
			{
				// An authentication failure falls back one step: CRAM-MD5 goes to NTLMv2 if the
				// server offers it, otherwise to Plain; NTLMv2 goes to Plain; any other method
				// ends the session as unsuccessful.
				case Pop3ClientState.Auth:
					{
						if (_AuthenticationType == AuthenticationType.CRAM_MD5)
							if (session.GetOptionSupported(Pop3ClientOptions.XNtlm))
								_AuthenticationType = AuthenticationType.NTLM;
							else
								_AuthenticationType = AuthenticationType.Plain;
						else if (_AuthenticationType == AuthenticationType.NTLM)
							_AuthenticationType = AuthenticationType.Plain;
						else
						{
							IsSuccessful = false;

							session.IsClosing = true;

							return;
						}

						// Authentication is restarted with the newly chosen method, and the
						// single-line parser is reset along with it.
						session.BeginAuthentification();

						session.SingleLineParser.Reset();

						break;
					}

				default:
					// Every error outside authentication closes the session.
					session.IsClosing = true;

					break;
			}
		}

		public void OnCreateSession(IPop3ClientSession session, out string hostname)
		{
			hostname = MailAccount.POP3.Address;
		}

		public string GetUserLogin(IPop3ClientSession session)
		{
			return MailAccount.POP3Login;
		}

		public string GetUserPassword(IPop3ClientSession session)
		{
			return MailAccount.POP3Password;
		}

		public AuthenticationType GetUserAuthenticationType(IPop3ClientSession session)
		{
			// A method is chosen once. The account's own setting wins; otherwise the first option
			// the server supports is taken, in the order CRAM-MD5, NTLM, Plain, Kerberos5, GSSAPI,
			// APOP. If none match, it stays None and the choice is retried on the next call.
			if (_AuthenticationType == AuthenticationType.None)
				if (MailAccount.POP3.AuthenticationType != AuthenticationType.None)
					_AuthenticationType = MailAccount.POP3.AuthenticationType;
				else if (session.GetOptionSupported(Pop3ClientOptions.CRAM_MD5))
					_AuthenticationType = AuthenticationType.CRAM_MD5;
				else if (session.GetOptionSupported(Pop3ClientOptions.XNtlm))
					_AuthenticationType = AuthenticationType.NTLM;
				else if (session.GetOptionSupported(Pop3ClientOptions.AUTH_PLAIN))
					_AuthenticationType = AuthenticationType.Plain;
				else if (session.GetOptionSupported(Pop3ClientOptions.AuthenticationKerberosV5))
					_AuthenticationType = AuthenticationType.Kerberos5;
				else if (session.GetOptionSupported(Pop3ClientOptions.AuthenticationGSSAPI))
					_AuthenticationType = AuthenticationType.GSSAPI;
				else if (session.GetOptionSupported(Pop3ClientOptions.APOP))
					_AuthenticationType = AuthenticationType.APOP;

			return _AuthenticationType;
		}

		/// <summary>
		/// Request state machine: Start sends UIDL; after UIDL it either quits, when there is
		/// nothing new, or retrieves entry 0; after each retrieve it deletes that message if
		/// deletion is allowed and delivery succeeded, then moves on to the next one.
		/// </summary>
		public void OnRequest(IPop3ClientSession session, out Pop3ClientRequest request)
		{
			request = null;

			switch (_Request)
			{
				case Pop3ClientRequestType.NONE:
					{
						// The first call issues UIDL; the generic request is built at the bottom.
						_Request = Pop3ClientRequestType.Uidl;

						break;
					}

				case Pop3ClientRequestType.Uidl:
					{
						// Null here means OnUidl found nothing new, so the session quits at once.
						if (_MessageToDownload == null)
						{
							_Request = Pop3ClientRequestType.Quit;

							break;
						}

						_Request = Pop3ClientRequestType.Retr;

						// The first retrieve uses position 0, the initial value of _MessageId.
						request = new Pop3ClientRequest(_Request) { MessageIndex = _MessageToDownload[_MessageId].MessageNr };

						break;
					}

				case Pop3ClientRequestType.Retr:
					{
						// DELE is sent only when the account allows deletion and the message was
						// delivered. Otherwise the message stays on the server and the next one is
						// requested.
						if (this.MailAccount.AllowMessageDeletionViaPOP3 && !_DeliveryFailed)
						{
							_Request = Pop3ClientRequestType.Dele;

							request = new Pop3ClientRequest(_Request) { MessageIndex = _MessageToDownload[_MessageId].MessageNr };
						}
						else
						{
							request = _ContinueToRetrive();
						}
						break;
					}

				case Pop3ClientRequestType.Dele:
					{
						request = _ContinueToRetrive();

						break;
					}

				// Top, Noop and Quit leave _Request unchanged, so the same type is issued again by
				// the fallback below.
				case Pop3ClientRequestType.Top:
					break;

				case Pop3ClientRequestType.Noop:
					break;

				case Pop3ClientRequestType.Quit:
					break;
			}


			// When no indexed request was built, a request of the current type is created, for
			// example UIDL or QUIT.
			if (request == null)
				request = new Pop3ClientRequest(_Request);
		}

		private Pop3ClientRequest _ContinueToRetrive()
		{
			Pop3ClientRequest result = null;

			_MessageId++;

			// The list must not be exhausted and, unless all messages are wanted, the cap must not
			// be exceeded. Position 0 is retrieved from the Uidl state without this check, then
			// positions 1 through 50 pass here, so at most 51 messages are retrieved per session.
			if (_MessageId < _MessageToDownload.Count && (_ReciveAllMessages || _MessageId <= _MAX_DOWNLOAD_MESSAGES_COUNT_PER_SESSION))
			{
				_Request = Pop3ClientRequestType.Retr;

				result = new Pop3ClientRequest(_Request) { MessageIndex = _MessageToDownload[_MessageId].MessageNr };
			}
			else
			{
				// Returning null lets OnRequest build the QUIT request.
				_Request = Pop3ClientRequestType.Quit;
			}

			return result;
		}

		public void OnUidl(IPop3ClientSession session, IDictionary<int, string> messageUIDs)
		{
			// An empty listing leaves _MessageToDownload null, which leads OnRequest to QUIT.
			if (messageUIDs == null || messageUIDs.Count == 0)
				return;

			// The flags are matched to the pairs by position i in the loop below.
			bool[] mesageDownloaded = this._Controller.DownloadedMessagesRegistry.IsMessagesDonwloaded(
				OID.FromString(this.MailAccount.AccountID),
				messageUIDs.GetValueArray()
				);

			int i = 0;
			int j = 0;
			int skip = 0;

			// A maximum of 0 means no limit. For example, with 10 UIDs and a maximum of 3, skip is
			// 7.
			if (MailAccount.MaximumMessagesCountToDownload != 0 && messageUIDs.Count > MailAccount.MaximumMessagesCountToDownload)
			{
				skip = (messageUIDs.Count - MailAccount.MaximumMessagesCountToDownload);
			}


			foreach (KeyValuePair<int, string> pair in messageUIDs)
			{
				if (!mesageDownloaded[i++])
					if (skip == 0 || skip < (i))
					{
						if (_MessageToDownload == null)
							_MessageToDownload = new Dictionary<int, POP3Message>();

						// j packs the kept messages into keys 0..n-1, so that _MessageId can index
						// them directly.
						_MessageToDownload[j] = new POP3Message
						{
							MessageID = pair.Value,
							MessageNr = pair.Key
						};

						j++;
					}
			}
		}

		public void OnRetrive(IPop3ClientSession session, byte[] segment, bool isLastSegment)
		{
			if (_MessageStream == null)
				_MessageStream = MemoryOrFileTemporaryStorageService.CreateStream();

			// The UID header is written once per message, ahead of its first segment's bytes.
			if (!string.IsNullOrEmpty(_MessageToDownload[_MessageId].MessageID) && !_ProcessedIdes.Contains(_MessageId))
			{
				_ProcessedIdes.Add(_MessageId);

				byte[] bmsgid = Encoding.ASCII.GetBytes("X-Pop3MessId: " + _MessageToDownload[_MessageId].MessageID + "\r\n");

				_MessageStream.Write(bmsgid, 0, bmsgid.Length);
			}

			// A null segment is accepted only on the last call for a message.
			if (segment == null && !isLastSegment)
				throw new InvalidOperationException("segment == null");

			if (segment != null)
				_MessageStream.Write(segment, 0, segment.Length);

			if (isLastSegment)
			{
				_DeliveryFailed = false;
				// The buffer is rewound so the loader parses it from the start.
				_MessageStream.Position = 0;
				try
				{
					MailMessageStreamLoader mailMessageStreamLoader = new MailMessageStreamLoader(_MessageStream);
					// Parse errors are logged along with the path of a saved copy, but delivery
					// still goes ahead if a message object was produced.
					if (mailMessageStreamLoader.LoadExceptions != null && mailMessageStreamLoader.LoadExceptions.Any())
					{
						Transport.Logger.TransportLoggerFactory.Logger.WriteError(_LoggerSite, string.Format("Error in retriving message. Message stored in {0}. Reason: {1}",
							mailMessageStreamLoader.SaveToFile(this._Controller.ServerSession.PathHelper.BadMessagesPath),
							mailMessageStreamLoader.LoadExceptionsStringRepresentation));
					}

					// Throwing here lands in the catch below, which marks the delivery as failed.
					if (mailMessageStreamLoader.Message == null)
						throw new ArgumentNullException("mailMessageStreamLoader.Message is null");

					using (MailMessage message = mailMessageStreamLoader.Message)
					{
						DS.OID user = OID.FromString(MailAccount.UserID);

						AddressDescription2 rcptAddrDesc = this._Controller.ServerSession.UsersAddresses.GetExternalAddressDescriptionByAddress(MailAccount.MailAddress);

						var messagePageFacade = new InboundMessageInformation
						{
							RecipientAddress = rcptAddrDesc,
							Message = message
						};

						// The sender is taken from From, then from Sender, and is left unset when
						// both are null.
						if (message.From != null)
						{
							messagePageFacade.SenderAddress = message.From.Address;
						}
						else if (message.Sender != null)
						{
							messagePageFacade.SenderAddress = message.Sender.Address;
						}

						// Delivery runs in a cloned session acting as the account's user, through
						// the first provider of the transport supplier.
						using (var userSession = _Controller.ServerSession.Session.Clone())
						{
							userSession.AccessControlManager.RoleManager.BeginActAs(user);

							ApplicationServer.Messaging.Transport.IProvidersSupplier supplier = _Controller.ServerSession.GetInterface((FD.IUserSession)(object)userSession, "Dravodor.JalmeZo.InternetMail.TransportSupplier") as ApplicationServer.Messaging.Transport.IProvidersSupplier;

							userSession.MessagingManager.StartInboundMessageReception(supplier.Providers[0], messagePageFacade);
						}

						// The UID is recorded only after reception started without an exception. A
						// failed message is therefore neither deleted nor marked downloaded, and a
						// later session tries it again.
						this._Controller.DownloadedMessagesRegistry.UpdateDonwloadedMessageIDs(
							OID.FromString(this.MailAccount.AccountID),
							new string[] { this._MessageToDownload[this._MessageId].MessageID }
						);
					}
				}
				catch (Exception ex)
				{
					Transport.Logger.TransportLoggerFactory.Logger.WriteError(_LoggerSite, ex.ToString());
					// This flag makes OnRequest skip DELE for this message.
					_DeliveryFailed = true;
				}
				finally
				{
					// The buffer is disposed after every message, so the next message starts with
					// a fresh stream.
					if (_MessageStream != null)
					{
						_MessageStream.Dispose();

						_MessageStream = null;
					}
				}
			}
		}

		public void OnTop(IPop3ClientSession session, byte[] segment)
		{
			// OnRequest never sets the request to Top or Stat, so these callbacks are not
			// expected.
			throw new NotSupportedException();
		}

		public void OnStat(IPop3ClientSession session, int messageTotalCount, int messageTotalSize)
		{
			throw new NotSupportedException();
		}

		public void OnList(IPop3ClientSession session, IDictionary<int, int> messageSizes)
		{
		}

		public void OnOpenSession(IPop3ClientSession session)
		{
		}

		/// <summary>
		/// Each cleanup step has its own try, so a failure in one does not stop the async callback
		/// from being invoked.
		/// </summary>
		public void OnCloseSession(IPop3ClientSession session)
		{
			try
			{
				_Pop3Client.Dispose();
			}
			catch { }

			try
			{
				if (_MessageStream != null)
				{
					_MessageStream.Dispose();

					_MessageStream = null;
				}
			}
			catch { }


			try
			{
				_AsyncResult.CallCallback();
			}
			catch { }

			session.IsClosing = true;
		}

		/// <summary>
		/// The session offers TLS 1.0 to 1.2 and an empty client certificate collection, requests
		/// mutual authentication, and skips revocation checking.
		/// </summary>
		public void OnSslAuthenticate(IPop3ClientSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols, out bool mutualAuthenticationRequired, out bool checkCertificateRevocation)
		{
			certificates = new X509CertificateCollection();
			enabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
			mutualAuthenticationRequired = true;
			checkCertificateRevocation = false;
		}

		public bool OnSslValidateCertificate(IPop3ClientSession session, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// A server certificate is accepted only when there are no policy errors.
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		public X509Certificate OnSslSelectCertificate(IPop3ClientSession session, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
		{
			// Returns a new, empty certificate object as the selected local certificate.
			return new X509Certificate();
		}
		#endregion

		#region ITcpNodeCallback<IPop3ClientSession> Members

		/// <summary>
		/// Fixed at construction from the controller's connection timeout.
		/// </summary>
		public TimeSpan SessionTimeout
		{
			get { return _SessionTimeout; }
		}
		#endregion
	}
}
