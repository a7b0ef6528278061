/*
 * Sends one acknowledgement header by mail. SendDocument writes the header to an XML file in the
 * given temp directory, picks a subject from the acknowledgement type and builds the recipient
 * description. It passes all of this to _Send, which creates the message through MailSend and then
 * submits it to the session's messaging manager.
 */
using System;
using System.Linq;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace BrimeTro.XMLByMail
{
	public class AckSendByEmail
	{
		public const string _FMAIL_ADDR_TYPE = "FMAIL";
		public const string _SMTP_ADDR_TYPE = "SMTP";

		public AckSendByEmail()
		{
        }
        
        protected void _Send(ISession session, string xmlFileName, AddressDescription addrTo, string subject)
        {
            MailSend mailSend = new MailSend(session);
            Attach attach = new Attach(xmlFileName);
            
            DS.OID messageID = mailSend.CreateEmail(subject, Resources.DocumentNotificationByMailBody, 
                new AddressDescription[] { addrTo }, attach);

			session.MessagingManager.SubmitMessage(messageID);
		}

		/// <summary>
		/// An address that contains a colon is treated as FMAIL and anything else as SMTP; for
		/// example "box:unit" gives FMAIL and "user@host" gives SMTP.
		/// </summary>
		protected string _GetAddressType(string mailAddress)
		{
			if (!mailAddress.Contains(":"))
				return _SMTP_ADDR_TYPE;

			return _FMAIL_ADDR_TYPE;
		}

		public void SendDocument(ISession session, Header msg, string tempDir, string recipientAddress, string subjectInformation)
		{
			Acknowledgement informationObj = msg.Acknowledgement;
			// Only headers that carry an Acknowledgement are accepted; any other header raises
			// ArgumentException before a file is written.
			if (informationObj == null)
			{
				throw new ArgumentException("This method supports only Acknowledgement sending, but msg.Acknowledgement == null");
			}

			var attachWithoutSignatureFullFilePath = Path.Combine(tempDir, $"ack.document.{msg.msg_id}.xml");
			msg.Serialize(attachWithoutSignatureFullFilePath);

			string subject;
			// Delivered, Accepted, Registered and Rejected each use their resource string as a
			// format with subjectInformation as argument 0; any other type sends
			// subjectInformation unchanged.
			switch (informationObj.ack_type)
			{
				case Ack_type.Delivered:
					subject = string.Format(Resources.AckDelivered, subjectInformation);
					break;
				case Ack_type.Accepted:
					subject = string.Format(Resources.AckAccepted, subjectInformation);
					break;
				case Ack_type.Registered:
					subject = string.Format(Resources.AckRegistered, subjectInformation);
					break;
				case Ack_type.Rejected:
					subject = string.Format(Resources.AckRejected, subjectInformation);
					break;
				default:
					subject = subjectInformation;
					break;
			}

			var addressType = _GetAddressType(recipientAddress);
			// The raw address is used as both the address and the display name.
			var recipientOption = new AddressDescription(recipientAddress, addressType, recipientAddress);

            _Send(session, attachWithoutSignatureFullFilePath, recipientOption, subject);
		}
    }


}
