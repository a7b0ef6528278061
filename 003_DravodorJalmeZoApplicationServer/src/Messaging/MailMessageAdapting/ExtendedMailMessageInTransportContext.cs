using DS;

using Dravodor.InternetMail.Mail;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	/// <summary>
	/// A mail message carrying extra sending details while it is in transport: which recipients
	/// need notifications, who the message is sent as, the account it goes through, and whether it
	/// is deleted after sending.
	/// </summary>
	[System.Serializable]
	public class ExtendedMailMessageInTransportContext : MailMessage
	{
		/**********************************************************/
		/* Fields                                                 */
		/**********************************************************/
		private RecipientAddressDescription[] _Recipients;//When the originator asks for delivery log or read requests we mut fill the recipient dialog
		/// <summary>
		/// A null value means no sent-representing user was set.
		/// </summary>
		private OID? _SentRepresentingUserOID;
		private AddressDescription2 _SentRepresentingAddress;
		private AddressDescription2 _SenderAddress;
		/// <summary>
		/// When a value is present, the message carries a delivery status report back to the
		/// sender.
		/// </summary>
		private OID? _IpmSentSentMailOID;
		/// <summary>
		/// True only for messages created on the server side, such as report messages, which are
		/// removed after they are sent.
		/// </summary>
		private bool _DeleteAfterSubmit;
		private AddressDescription2 _SentThroughAccountAddress;
		/// <summary>
		/// SentThroughAccountAddress and SentThroughAccountOID are set separately, so either one
		/// can be null without the other.
		/// </summary>
		private OID? _SentThroughAccountOID;
		
		/**********************************************************/
		/* Properties                                             */
		/**********************************************************/
		/// <summary>
		/// If Disposition-NotificationTo is setted and the originator indecates that he needs read messages
		/// or if the message controller indicates that delevery messages are needed we must collect them
		/// </summary>
		public RecipientAddressDescription[] Recipients{get{return _Recipients;}set{_Recipients = value;}}

		/// <summary>
		/// My sender name and message owner name.May be a delegate user
		/// </summary>
		public OID? SentRepresentingUserOID {get{return _SentRepresentingUserOID;}set{_SentRepresentingUserOID = value;}}
		/// <summary>
		/// My sender name and message owner email address May be a delegate user address
		/// </summary>
		public AddressDescription2 SentRepresentingAddress{get{return _SentRepresentingAddress;}set{_SentRepresentingAddress = value;}}
		/// <summary>
		/// The sender name and message owner name
		/// </summary>
		public AddressDescription2 SenderAddress{get{return _SenderAddress;}set{_SenderAddress = value;}}
		/// <summary>
		/// If not null this message is for special packing of delivery status message to sender
		/// </summary>
		public OID? IpmSentSentMailOID{get{return _IpmSentSentMailOID;}set{_IpmSentSentMailOID = value;}}
		/// <summary>
		/// Only used to provide the information that the mail was created on server side and must be deleted
		/// </summary>
		public bool DeleteAfterSubmit{get{return _DeleteAfterSubmit;}set{_DeleteAfterSubmit = value;}}
		/// <summary>
		/// if the client uses send as this gets the account this message is send through
		/// </summary>
		public AddressDescription2 SentThroughAccountAddress{get {return _SentThroughAccountAddress;}set {_SentThroughAccountAddress = value;}}
		/// <summary>
		/// if the client uses send as this gets the account this message is send through
		/// </summary>
		public OID? SentThroughAccountOID{get {return _SentThroughAccountOID;}set {_SentThroughAccountOID = value;}}
	}
}
