namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{

	/// <summary>
	/// Contains constants used in seting icons for messages.
	/// Entries in this enumeration are enumerated and clauses.
	///
	/// All description is from the MAPI compiled help of Microsoft Exchange 2007.
	/// (types section)
	/// </summary>
	public enum MessageIconIndex
	{
		/// <summary>
		/// Used by clients when sending a new message and the client has not set any explicit values focused.
		/// </summary>
		NewMail = -1,

		/// <summary>
		/// Already received and whose PR_MESSAGE_FLAGS property has the MSGFLAG_READ bit set.
		/// </summary>
		ReadMail = 256,

		/// <summary>
		/// Received but whose PR_MESSAGE_FLAGS property does not have the MSGFLAG_READ bit set.
		/// </summary>
		UnreadMail = 257,

		/// <summary>
		/// Submitted to the transport and whose PR_MESSAGE_FLAGS property has the MSGFLAG_SUBMIT bit set.
		/// </summary>
		SubmittedMail = 258,

		/// <summary>
		/// Being created but are unsubmitted and have not been sent.
		/// </summary>
		UnsentMail = 259,

		/// <summary>
		/// Mail addressed to the user.
		/// </summary>
		RecipientMail = 260,

		/// <summary>
		/// Mail replied by the user.
		/// </summary>
		RepliedMail = 261,

		/// <summary>
		/// Mail forwarded by the user.
		/// </summary>
		ForwardedMail = 262,

		/// <summary>
		/// Mail received from another user who cannot be in the same address book as the user.
		/// </summary>
		RemoteMail = 263,

		/// <summary>
		/// Auto-generated delivery receipts.
		/// </summary>
		DeliveryRecipient = 264,

		/// <summary>
		/// Auto-generated read receipts.
		/// </summary>
		ReadRecipient = 265,

		/// <summary>
		/// Auto-generated non-delivery receipts.
		/// </summary>
		NonDeliveryRecipient = 266,

		/// <summary>
		/// Auto-generated non-read receipts.
		/// </summary>
		NonReadRecipient = 267,

		/// <summary>
		/// Recall status notification when recall is successful.
		/// </summary>
		Recall_SMail = 268,

		/// <summary>
		/// Recall status notification when recall fails.
		/// </summary>
		Recall_FMail = 269,

		/// <summary>
		///  Auto-generated delivery receipts.
		/// </summary>
		TrackingMail = 270
	}
}
