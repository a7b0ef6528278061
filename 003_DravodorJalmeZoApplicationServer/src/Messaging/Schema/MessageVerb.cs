namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// Describes the action to be carried out when calling IMessage::DoVerb.
	///
	/// All description is from the MAPI compiled help of Microsoft Exchange 2007.
	/// (types section)
	/// </summary>
	public enum MessageVerb
	{
		/// <summary>
		/// The OPEN verb indicates that the user has requested the object to
		/// open for editing. An object can respond to an OPEN verb by
		/// displaying a dialog box of editable fields for the object's current
		/// data or by launching another process that can provide more detail.
		///
		/// Entries with this verb type are MAPI_MESSAGE type messages.
		/// </summary>
		NOTEIVERB_OPEN = 0,

		/// <summary>
		/// Replies to the sender
		/// Entries with this verb type are MAPI_MESSAGE type messages
		/// </summary>
		NOTEIVERB_REPLYTOSENDER = 102,

		/// <summary>
		/// Replies to all recipients
		/// Entries with this verb type are MAPI_MESSAGE type messages
		/// </summary>
		NOTEIVERB_REPLYTOALL = 103,

		/// <summary>
		/// Forwards a message
		/// Entries with this verb type are MAPI_MESSAGE type messages
		/// </summary>
		NOTEIVERB_FORWARD = 104,

		/// <summary>
		/// Prints the object.
		/// Entries with this verb type are MAPI_MESSAGE type messages
		/// </summary>
		NOTEIVERB_PRINT = 105,

		/// <summary>
		/// Saves the object to a file
		/// Entries with this verb type are MAPI_MESSAGE type messages
		/// </summary>
		NOTEIVERB_SAVEAS = 106
	}
}
