using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.SMTP.Client;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	/// <summary>
	/// Information about SMTP message which has been received by SMTP server and was unpacked according RFC822
	/// </summary>
	internal class InboundMessageInformation : System.MarshalByRefObject
	{
		/// <summary>
		/// Carries one received message together with its recipient, sender and send outcome.
		/// </summary>
		public AddressDescription2 RecipientAddress {get;set;}
		public MailMessage Message {get;set;}
		public string SenderAddress {get;set;}
		public SendResult SendResult {get;set;}
	}
}
