using Dravodor.InternetMail.Mail;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	/// <summary>
	/// Extension of MailMessage class to include all properties requiered for MailMessage to be converted between
	/// repositery and SMTP or other involved protocols.
	/// </summary>
	public class ExtendedMailMessageInTransportContext: MailMessage
	{
		/// <summary>
		/// Gets or sets list of recipients. 
		/// </summary>
		public Transport.RecipientAddressDescription[] Recipients
		{
			// Each entry carries its own recipient type, report text and responsibility flag,
			// beyond what the base message holds.
			get;
			set;
		}


		/// <summary>
		/// Gets or sets reference to user object on behalf of this message was sent.
		/// </summary>
		public DS.OID? SentRepresentingUserOID 
		{ 
			// Nullable so "not sent on behalf of anyone" differs from a real OID.
			get;
			set;
		}


		/// <summary>
		/// Gets or sets sent representing address.
		/// </summary>
		public AddressDescription2 SentRepresentingAddress 
		{ 
			get;
			set;
		}


		/// <summary>
		/// Gets or sets sender address.
		/// </summary>
		public AddressDescription2 SenderAddress 
		{ 
			get;
			set;
		}


		/// <summary>
		/// Gets or sets identifier of IPM.Sent.SentMail mesage to which this message will be saved. It is used to be able set "In reply to" property of message.
		/// </summary>
		public DS.OID? IpmSentSentMailOID 
		{ 
			// Null when the message has no sent-mail copy to link a reply to.
			get;
			set;
		}


		/// <summary>
		/// Gets or sets if the message is sent and can be deleted.
		/// </summary>
		public bool DeleteAfterSubmit 
		{ 
			// Plain flag; nothing in this class deletes anything.
			get;
			set;
		}


		/// <summary>
		/// Gets or sets address of sender account through which this message is sent. 
		/// </summary>
		public AddressDescription2 SentThroughAccountAddress 
		{ 
			get;
			set;
		}


		/// <summary>
		/// Gets or sets OID of sender account through which this message is sent. 
		/// </summary>
		public DS.OID? SentThroughAccountOID 
		{ 
			// Nullable so an unset account differs from any OID value.
			get;
			set;
		}

	}
}
