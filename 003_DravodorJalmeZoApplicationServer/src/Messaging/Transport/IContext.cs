using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Ch.Elca.Iiop.Idl;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{
	/// <summary>
	/// Describes the result of the end operation
	/// </summary>
	public enum EndMessageResult
	{
		/// <summary>
		/// The Spooler is not to expect further activity by the transport with respect to 
        /// the message, and the Spooler is free to move the message into either the sent 
        /// items folder or waste basket, depending on its disposition.
		/// </summary>
		Done = 0,

		/// <summary>
		/// The Spooler should abandon this message and not include it in any future transport activity.
		/// </summary>
		DontResend = 1,

		/// <summary>
		/// The Spooler should leave the message in the Outbox (perhaps set a flag of some kind) and have the transport retry the send later 
		/// (when triggered by another transport notify, for example).
		/// </summary>
		ResendLater = 2,

		/// <summary>
		/// The Spooler should leave the message in the Outbox and have the transport retry the send immediately.
		/// </summary>
		ResendNow = 3
	}

	/// <summary>
	/// Represents the transport interface to which IMAPISpoolerSession passes control.
    /// The session's SendMessage method passes control to the transport's		
    /// <see cref="SubmitMessage" /> method and its EndMessage method passes control to 
    /// the transport's <see cref="EndOutboundMessage" /> method.
	/// </summary>
	public interface IContext : FD.XInterface
	{
		/// <summary>
		/// Relevant to transports declaring ProviderRequirements.PollInbound, since the enum states
		/// they do not support event-driven inbound processing.
		/// </summary>
		bool PollInbound();

		void FlushQueues(QueueFlushOptions options);

		/// <summary>
		/// Notifies the transport provider of certain status changes.
		///
		/// Not all transports need the notification, but all must implement the method. (Depending on the platform. Windows client 'conditions' conventions).
		///
		/// The notification can carry several actions. The flags argument indicates
		/// what activity the notification refers to. One or more bits can be set
		/// at the same time. 
		/// </summary>
		/// <param name="flags">Set of flags</param>
		void TransportNotify(TransportNotificationFlags flags);

		/// <summary>
		/// With SubmitOptions.BeginDeffered the transport must not send within this call; the
		/// spooler sends the message later.
		/// </summary>
		void SubmitMessage(DS.OID messageId, SubmitOptions options);

		/// <summary>
		/// The result tells the spooler whether the message is finished (Done), dropped
		/// (DontResend) or retried later or at once (ResendLater, ResendNow).
		/// </summary>
		EndMessageResult EndOutboundMessage(DS.OID messageId);

		void StartInboundMessageReception();

		void CancelOutboundMessage(DS.OID messageId);
	}

    /// <summary>
    /// Extends IContext interface with <see cref="SetContext" /> routine.
    /// </summary>
	public interface IContext2 : IContext
	{
		/// <summary>
		/// Receives the context object given to IManager.StartInboundMessageReception together with
		/// the provider.
		/// </summary>
		void SetContext(object context);
	}
}
