using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{
	/// <summary>
	/// Describes transport context states. These states
	/// can be flagged
	/// </summary>
	[Flags]
	public enum Status : int
	{
		/// <summary>
		/// Inbound is enabled
		/// </summary>
		InboundEnabled = 0x1,

		/// <summary>
		/// Inbound message transfer is in process
		/// </summary>
		InboundActive = 0x2,

		/// <summary>
		/// The session is the process of flushing its inbound queue
		/// </summary>
		InboundFlush = 0x4,

		/// <summary>
		/// Outbound is enabled
		/// </summary>
		OutboundEnabled = 0x8,

		/// <summary>
		/// Outbound message transfer is in process
		/// </summary>
		OutboundActive = 0x10,

		/// <summary>
		/// The session is the process of flusding its outbound queue
		/// </summary>
		OutboundFlush = 0x20,

		/// <summary>
		/// The transport is secure for using
		/// </summary>
		Available = 0x40,

		/// <summary>
		/// The transport is not available because the required permissions is not granted
		/// </summary>
		Offline = 0x80,

		/// <summary>
		/// The user acts as the other user and retreived some object
		/// prived objects should not be restored
		/// </summary>
		RemoteAccess = 0x100
	}

	/// <summary>
	/// Describes send options for the ITransportContext.SendMessage routine
	/// </summary>
	[Flags]
	public enum SubmitOptions : int
	{
		/// <summary>
		/// Normal (immediate) send
		/// </summary>
		None = 0x00000000,

		/// <summary>
		/// Deferred send; the Spooler needs to wake and send it. The client does not want
		/// the transport context to send fromh the SendMessage call.
		/// </summary>
		BeginDeffered = 0x00000001,
	}

	/// <summary>
	/// Describes reasons of spooler notification
	/// </summary>
	[Flags]
	public enum SpoolerNotificationFlags : int
	{
		/// <summary>
		/// Wakes the Spooler from inactivity
		/// </summary>
		ReadyToSend = 0x1,

		/// <summary>
		/// Lets the Spooler know that there are new messages in inbox and work needs to be done to get them sent through the recipient provider.
		/// </summary>
		NewMessages = 0x2,

		/// <summary>
		/// Spooler should recheck unsent messages and attempt to send them again.
		/// </summary>
		SendDefferedMessages = 0x4
	}

	/// <summary>
	/// Describes reasons of transport notification
	/// </summary>
	[Flags]
	public enum TransportNotificationFlags : int
	{
		/// <summary>
		/// Notifies the recipient provider that there is additional work it needs to perform before proceeding with the inbound queue.
		/// </summary>
		BeginInbound = 0x2,

		/// <summary>
		/// Notifies the recipient provider that additional work needs to be done before the inbound queue can be flushed.
		/// </summary>
		BeginInboundFlush = 0x4,

		/// <summary>
		/// Notifies the transport provider that it should prepare to sell a message and that there is outbound work to be done.
		/// </summary>
		BeginOutbound = 0x8,

		/// <summary>
		/// Notifies the transport provider that it needs to send all messages in the outbound queue.
		/// </summary>
		BeginOutboundFlush = 0x10,

		/// <summary>
		/// Notifies the recipient provider that it is time to wrap up inbound work.
		/// </summary>
		EndInbound = 0x40,

		/// <summary>
		/// Notifies the recipient provider to complete processing of the inbound queue.
		/// </summary>
		EndInboundFlush = 0x80,

		/// <summary>
		/// Notifies the transport provider to complete processing of the outbound queue.
		/// </summary>
		EndOutbound = 0x100,

		/// <summary>
		/// Notifies the transport provider to complete processing of the outbound queue.
		/// </summary>
		EndOutboundFlush = 0x200
	}

	/// <summary>
	/// The bits combine: 0x3 downloads inbound and uploads outbound, and adding FlushByUserRequest
	/// gives 0x7.
	/// </summary>
	[Flags]
	public enum QueueFlushOptions : int
	{
		/// <summary>
		/// Download inbound queue
		/// </summary>
		DownloadInboundMessages = 0x1,

		/// <summary>
		/// Sends all outbound messages
		/// </summary>
		UploadOutboundMessages = 0x2,

		/// <summary>
		/// Flush requested by user
		/// </summary>
		FlushByUserRequest = 0x4
	}

	/// <summary>
	/// Services the server gives a transport context: session, acting identities, status bits and
	/// spooler notifications.
	/// </summary>
	public interface ISite
	{
		ISession Session
		{
			get;
		}

		bool UserActsAsAnotherUser
		{
			get;
		}

		IUserIdentity ActAsUserIdentity
		{
			get;
		}

		IUserIdentity ActingUserIdentity
		{
			get;
		}

		Status TransportStatus
		{
			get;
			set;			
		}

		string TransportStatusDescription
		{
			get;
			set;
		}
		/// <summary>
		/// Use this instead of the two property setters when status and description must change
		/// together.
		/// </summary>
		void SetTransportStatusAndDescription(Status status, string description);

		/// <summary>
		/// Adds bits to TransportStatus and keeps the others. For example, Available (0x40) plus
		/// InboundActive (0x2) gives 0x42.
		/// </summary>
		void AddTransportStatusBits(Status status);

		/// <summary>
		/// For bits expected to be clear beforehand, such as InboundActive when a transfer starts.
		/// </summary>
		void EnsureNotSetAndAddTransportStatusBits(Status status);

		/// <summary>
		/// Clears only the given bits: removing InboundActive from 0x42 leaves 0x40.
		/// </summary>
		void RemoveTransportStatusBits(Status status);

		/// <summary>
		/// Notifies transport spooler thread that ther is a deffered outbound message
		/// to be processed.
		/// </summary>
		/// <param name="messageId">An id of the message to be processed</param>
		void SpoolerNotifySendDefferedMessage(DS.OID messageId);

		/// <summary>
		/// Notifies transport spooler thread that critical transport error happen.
		/// </summary>
		/// <param name="error">
		/// The system specific error information. On Windows platforms it is
		/// <code>Win32Exception</code> object.
		/// </param>
		void SpoolerNotifyCriticalError(object error);

		/// <summary>
		/// The flags combine, so ReadyToSend | NewMessages is 0x3.
		/// </summary>
		void SpoolerNotify(SpoolerNotificationFlags flags);

		void WriteDeliveryReportsAndResponsibility(DS.OID[] recipentOIDs, string[] ndr);

		/// <summary>
		/// Returns, through out parameters, the parent and the container tag under which new
		/// inbound messages are created.
		/// </summary>
		void GetInboundMessageDefaultContainer(out DS.OID messageParentOID, out DS.TPropertyTag messageTag);

		void PostProcessInboundMessage(DS.OID inboundMessageOID);

		/// <summary>
		/// Overload that runs the processing in the recipient's session instead of the site
		/// session.
		/// </summary>
		void PostProcessInboundMessage(ISession recipientSession, DS.OID inboundMessageOID);

		/// <summary>
		/// Recipient-session form of the inbound notification; the overload below takes the message
		/// object itself.
		/// </summary>
		void SpoolerNotifyInboundMessageReceived(ISession recipientSession, DS.OID messageId);

		DS.IObject CreateInboundMessageObject();

		void SpoolerNotifyInboundMessageReceived(DS.IObject inboundMessageObject);

		/// <summary>
		/// Default queue flushing that a transport's IContext.FlushQueues can hand the same
		/// QueueFlushOptions to.
		/// </summary>
		void DefaultFlushQueuesImplementation(QueueFlushOptions options);

		/// <summary>
		/// Default handling that a transport's IContext.TransportNotify can hand the same flags to.
		/// </summary>
		void DefaultTransportNotifyImplementation(TransportNotificationFlags flags);
	}
}
