using System.Linq;
using Dravodor.InternetMail.Mail;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting
{
	/// <summary>
	/// Tells what kind of message a mail message is from its report parts.
	/// </summary>
	public static class ExtendedMailMessage
	{
		/// <summary>
		/// A disposition notification makes a read report (displayed) or a non-read report (any
		/// other disposition); a delivery status makes a delivery report, or a non-delivery report
		/// when any recipient is not marked delivered; anything else is a plain message.
		/// </summary>
		public static MessageType GetMessageType(MailMessage mailMessage)
		{
			if (mailMessage.DispositionNotification != null)
			{
				return mailMessage.DispositionNotification.Disposition != null
					&& mailMessage.DispositionNotification.Disposition.DispositionType == DispositionTypeEnum.Displayed
					? MessageType.ReadReport
					: MessageType.NonReadReport;
			}
			if (mailMessage.DeliveryStatus != null)
			{
				return mailMessage.DeliveryStatus.FinalRecipients.Any(recipient => recipient.Action != ActionEnum.Delivered)
					? MessageType.NonDeliveryReport
					: MessageType.DeliveryReport;
			}
			return MessageType.Message;
		}
	}
}
