/*
 * Wraps another outbound site so that one message, given by its OID, can be sent through it. The
 * mail message is loaded on first use from that OID through the wrapped site's session and then
 * cached. Every ISite member and UpdateMessageRecipients pass straight to the wrapped site, so
 * status, notifications and recipient updates land on that site and not on this wrapper.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using MAS = Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.VelveLin
{
	class LocalOutboundSite : IOutboundSite, ISite
	{
		/// <summary>
		/// OID of the stored message that MailMessage loads.
		/// </summary>
		private DS.OID _MessageOID;
		/// <summary>
		/// Wrapped site that receives every forwarded call. It must also implement ISite: each
		/// forwarder casts with "as" and dereferences the result, so a site without ISite fails
		/// with NullReferenceException.
		/// </summary>
		private IOutboundSite _Other;
		/// <summary>
		/// Cache for the loaded message. It stays null until the first successful load.
		/// </summary>
		private ExtendedMailMessageInTransportContext _MailMessage;
		/// <summary>
		/// Keeps the references only. Nothing is loaded until MailMessage is first read.
		/// </summary>
		internal LocalOutboundSite(IOutboundSite other, DS.OID messageOID)
		{
			_Other = other;
			_MessageOID = messageOID;
		}

		#region IOutputSite Members

		/// <summary>
		/// Loads lazily. It opens the object through the wrapped site's session, builds a loader
		/// around it, keeps the result and destroys the opened object.
		/// </summary>
		public ExtendedMailMessageInTransportContext MailMessage
		{
			get
			{
				// If the load produced null, or a message that is not in transport context, the
				// field stays null and the next read loads again.
				if (_MailMessage != null) return _MailMessage;

				// Session comes from the wrapped site, and the cast throws InvalidCastException if
				// it is not an FD.IUserSession.
				FD.IUserSession session = (FD.IUserSession)Session;

				DS.IObject mailObject = session.OpenLoneObject(_MessageOID);
				try
				{
					MailMessageLoader loader = new MailMessageLoader(
						new MAS.MailMessageAdapting.MailMessageLoaderSite.DefaultMailMessageLoaderSite(mailObject, Session));

					// The "as" cast yields null when the loader returns another message type, so
					// callers must handle a null MailMessage.
					_MailMessage = loader.Load(ExtendedMailMessageFutures.None) as ExtendedMailMessageInTransportContext;
				}
				finally
				{
					// The finally block destroys the opened object even when Load throws. The
					// loaded message must therefore not depend on that object staying open.
					mailObject.Destroy();
				}
				return _MailMessage;
			}
		}

		#endregion

		#region ISite Members

		public Dravodor.JalmeZo.ApplicationServer.ISession Session
		{
			get { return (_Other as ISite).Session; }
		}

		public bool UserActsAsAnotherUser
		{
			get { return (_Other as ISite).UserActsAsAnotherUser; }
		}

		public IUserIdentity ActAsUserIdentity
		{
			get { return (_Other as ISite).ActAsUserIdentity; }
		}

		public IUserIdentity ActingUserIdentity
		{
			get { return (_Other as ISite).ActingUserIdentity; }
		}

		/// <summary>
		/// Reads and writes go to the wrapped site, so a status set here is the wrapped site's
		/// status.
		/// </summary>
		public Status TransportStatus
		{
			get { return (_Other as ISite).TransportStatus; }
			set { (_Other as ISite).TransportStatus = value; }
		}

		public string TransportStatusDescription
		{
			get { return (_Other as ISite).TransportStatusDescription; }
			set { (_Other as ISite).TransportStatusDescription = value; }
		}

		public void SetTransportStatusAndDescription(Status status, string description)
		{
			(_Other as ISite).SetTransportStatusAndDescription(status, description);
		}

		public void AddTransportStatusBits(Status status)
		{
			(_Other as ISite).AddTransportStatusBits(status);
		}

		public void EnsureNotSetAndAddTransportStatusBits(Status status)
		{
			(_Other as ISite).EnsureNotSetAndAddTransportStatusBits(status);
		}

		public void RemoveTransportStatusBits(Status status)
		{
			(_Other as ISite).RemoveTransportStatusBits(status);
		}

		public void SpoolerNotifySendDefferedMessage(DS.OID messageId)
		{
			(_Other as ISite).SpoolerNotifySendDefferedMessage(messageId);
		}

		public void SpoolerNotifyCriticalError(object error)
		{
			(_Other as ISite).SpoolerNotifyCriticalError(error);
		}

		public void SpoolerNotify(SpoolerNotificationFlags flags)
		{
			(_Other as ISite).SpoolerNotify(flags);
		}

		public void WriteDeliveryReportsAndResponsibility(DS.OID[] recipentOIDs, string[] ndr)
		{
			(_Other as ISite).WriteDeliveryReportsAndResponsibility(recipentOIDs, ndr);
		}

		public void GetInboundMessageDefaultContainer(out DS.OID messageParentOID, out DS.TPropertyTag messageTag)
		{
			(_Other as ISite).GetInboundMessageDefaultContainer(out messageParentOID, out messageTag);
		}

		public void PostProcessInboundMessage(DS.OID inboundMessageOID)
		{
			(_Other as ISite).PostProcessInboundMessage(inboundMessageOID);
		}

		public void PostProcessInboundMessage(Dravodor.JalmeZo.ApplicationServer.ISession recipientSession, DS.OID inboundMessageOID)
		{
			(_Other as ISite).PostProcessInboundMessage(recipientSession, inboundMessageOID);
		}

		public void SpoolerNotifyInboundMessageReceived(Dravodor.JalmeZo.ApplicationServer.ISession recipientSession, DS.OID messageId)
		{
			(_Other as ISite).SpoolerNotifyInboundMessageReceived(recipientSession, messageId);
		}

		public DS.IObject CreateInboundMessageObject()
		{
			return (_Other as ISite).CreateInboundMessageObject();
		}

		public void SpoolerNotifyInboundMessageReceived(DS.IObject inboundMessageObject)
		{
			(_Other as ISite).SpoolerNotifyInboundMessageReceived(inboundMessageObject);
		}

		public void DefaultFlushQueuesImplementation(QueueFlushOptions options)
		{
			(_Other as ISite).DefaultFlushQueuesImplementation(options);
		}

		public void DefaultTransportNotifyImplementation(TransportNotificationFlags flags)
		{
			(_Other as ISite).DefaultTransportNotifyImplementation(flags);
		}

		#endregion

		#region IOutboundSite Members

		/// <summary>
		/// This member is on IOutboundSite, so it is called without the ISite cast.
		/// </summary>
		public void UpdateMessageRecipients(RecipientAddressDescription[] recipients)
		{
			_Other.UpdateMessageRecipients(recipients);
		}

		#endregion
	}
}
