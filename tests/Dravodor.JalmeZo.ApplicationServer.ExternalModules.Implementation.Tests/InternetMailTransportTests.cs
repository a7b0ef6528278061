using System;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using MailSchema = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Pop3Account = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

// 182: the internet-mail transport module program: it delivers the server's messages to internet addresses through its
// outbound SMTP channel and brings the mail of a user's external POP3 mailbox into the server.
[Collection("Modules")]
public class InternetMailTransportTests
{
	const string Project = "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport";
	const string Name = "InternetMail transport";
	readonly ModulesServer _Server;

	public InternetMailTransportTests(ModulesServer server)
	{
		_Server = server;
	}

	/// <summary>
	/// The administrator's setup of the mail server the module makes at its first start: its own POP3 and SMTP channels
	/// on free ports, the outbound channel relaying through the given SMTP server, and the server enabled.
	/// </summary>
	internal static void EnableMailServer(ISession admin, int relayPort)
	{
		var data = admin.ObjectDataManager;
		data.SetProperties(MailSchema.POP3Channel.Channel.Objects.DefaultPOP3ChannelOID,
			new[] { ObjectPropertyBuilder.Create(ModuleProcess.FreePort(), Channel.Attributes.Port.Tag) });
		data.SetProperties(MailSchema.SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID,
			new[] { ObjectPropertyBuilder.Create(ModuleProcess.FreePort(), Channel.Attributes.Port.Tag) });
		data.SetProperties(MailSchema.SMTPOutboundChannel.Objects.DefaultOutboundChannelOID, new[] {
			ObjectPropertyBuilder.Create("127.0.0.1", MailSchema.SMTPOutboundChannel.Attributes.FrameRelayAddress.Tag),
			ObjectPropertyBuilder.Create(relayPort, Channel.Attributes.Port.Tag) });
		data.SetProperties(MailSchema.MailServer.Objects.MailServerRootOID,
			new[] { ObjectPropertyBuilder.Create(true, MailSchema.MailServer.Attributes.Enabled.Tag) });
	}

	/// <summary>A message to an internet address, written and submitted in the user's outbox as 087's EmailSender does.</summary>
	internal static DS.OID SendToInternetAddress(ISession session, string address, string subject, string body)
	{
		var messaging = session.MessagingManager;
		DS.OID outbox = messaging.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
		var data = session.ObjectDataManager;
		DS.OID message = data.CreateObject(outbox, MessagesFolder.PR_CONTAINER_CONTENTS,
			ObjectPropertyBuilder.Create(OutboundMessage.CategoryOID, ObjectTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create("SMTP", Message.PR_SENDER_ADDRTYPE),
			ObjectPropertyBuilder.Create("sender@jalmezo.test", Message.PR_SENDER_EMAIL_ADDRESS),
			ObjectPropertyBuilder.Create("Sender", Message.PR_SENDER_NAME),
			ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT),
			ObjectPropertyBuilder.Create(Encoding.UTF8.GetBytes(body), Signature.Attributes.Body.Tag),
			ObjectPropertyBuilder.Create(Encoding.UTF8.CodePage, Message.PR_INTERNET_CPID));
		data.CreateObject(message, Message.PR_MESSAGE_RECIPIENTS,
			ObjectPropertyBuilder.Create(Recipient.CategoryOID, ObjectTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create(address, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("SMTP", Address.PR_ADDR_TYPE),
			ObjectPropertyBuilder.Create(address, ObjectTags.DisplayName), ObjectPropertyBuilder.Create(address, Recipient.PR_RECIPIENT_DISPLAY_NAME),
			ObjectPropertyBuilder.Create(1 /*MAPI_TO*/, Recipient.PR_RECIPIENT_TYPE));
		messaging.SubmitMessage(message);
		return message;
	}

	[Fact]
	public void MessageSentFromTheServerLeavesThroughSmtp()
	{
		_Server.Release(Name);
		using (var smtp = new LocalSmtpServer())
		using (_Server.Start(Project, "JalmeZo/InternetMail", Name))
		{
			ISession admin = ModulesServer.Administrator();
			EnableMailServer(admin, smtp.Port);
			string subject = "Outbound check " + Guid.NewGuid().ToString("N");
			// The module takes the submitted message at the server's notification. The server skips a remote module's
			// notification while another one is in flight (the mail server's settings have just changed), and the module then
			// takes the message only at the next event: the message is submitted again every 20 s, for up to 120 s.
			LocalSmtpServer.Message received = null;
			for (int attempt = 0; attempt < 6 && received == null; attempt++)
			{
				SendToInternetAddress(admin, "someone@example.test", subject, "Sent from the server.");
				received = smtp.WaitFor(subject, TimeSpan.FromSeconds(20));
			}
			Assert.NotNull(received);
			Assert.Contains("someone@example.test", received.To);
			// With its body (read as a mail reader does).
			using (var mail = new Dravodor.InternetMail.Mail.MailMessage())
			{
				mail.FromStream(new System.IO.MemoryStream(received.Data));
				Assert.Contains("Sent from the server.", mail.Body);
			}
		}
	}

	/// <summary>
	/// The user's external POP3 account as the client's account card makes it: an SMTP address of the account category under
	/// the user's addresses with its POP3 server and login. No password is stored: the module's password changer encrypts it
	/// through the server's internal AccessControl Manager.Encrypt by reflection, which a module in its own process cannot
	/// reach (NullReferenceException in ExternalAccountPasswordChanger.Encrypt), so the mailbox takes the empty password.
	/// </summary>
	internal static DS.OID AddExternalPop3Account(ISession session, DS.OID user, string address, int port, string login)
	{
		return session.ObjectDataManager.CreateObject(user, ObjectWithAddresses.AddressHierarchyTag,
			ObjectPropertyBuilder.Create(Pop3Account.Category.OID, ObjectTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create(address, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("SMTP", Address.PR_ADDR_TYPE),
			ObjectPropertyBuilder.Create(address, ObjectTags.DisplayName),
			ObjectPropertyBuilder.Create("127.0.0.1", Pop3Account.Attributes.Pop3ServerAddress.Tag),
			ObjectPropertyBuilder.Create(port, Pop3Account.Attributes.Pop3Port.Tag),
			ObjectPropertyBuilder.Create(login, Pop3Account.Attributes.Pop3Login.Tag));
	}

	[Fact]
	public void MailInAnExternalPop3MailboxBecomesAMessageInTheServer()
	{
		_Server.Release(Name);
		string subject = "Inbound check " + Guid.NewGuid().ToString("N");
		using (var mailbox = new LocalPop3Mailbox("", "Date: " + DateTime.UtcNow.ToString("r") +
			"\r\nFrom: someone@example.test\r\nTo: mailbox@example.test\r\n" +
			"Subject: " + subject + "\r\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@example.test>\r\n\r\nSent to the external mailbox\r\n"))
		using (_Server.Start(Project, "JalmeZo/InternetMail", Name))
		{
			ISession admin = ModulesServer.Administrator();
			DS.OID user = admin.AccessControlManager.RoleManager.ActingUserOID;
			DS.OID account = AddExternalPop3Account(admin, user, "mailbox@example.test", mailbox.Port, "mailbox");
			// The administrator's check interval of the external mailboxes (seconds; 10 minutes by default): the module's
			// timer checks them first 30 s after its start, then at this interval.
			admin.ObjectDataManager.SetProperties(MailSchema.MailServer.Objects.MailServerRootOID,
				new[] { ObjectPropertyBuilder.Create(5, MailSchema.MailServer.Attributes.CheckInterval.Tag) });
			try
			{
				DS.OID inbox = admin.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
				DS.OID? received = null;
				for (DateTime until = DateTime.Now.AddSeconds(80); received == null && DateTime.Now < until; System.Threading.Thread.Sleep(2000))
				{
					DS.OID[] messages = admin.ObjectDataManager.GetChildren(inbox, MessagesFolder.PR_CONTAINER_CONTENTS);
					DS.ObjectProperty[][] subjects = admin.ObjectDataManager.GetProperties(messages, new[] { Message.PR_SUBJECT });
					for (int i = 0; i < messages.Length; i++)
						if (subjects[i][0].Value.Discriminator == DS.ptString8.ConstVal && subjects[i][0].Value.GetstrVal() == subject)
							received = messages[i];
				}
				Assert.True(received != null, "No message with the mailbox's subject came into the user's inbox.");
				// The whole mail was saved (its body after its recipients), not only the message the site created.
				using (var body = admin.ObjectDataManager.UpdateBinaryStream(received.Value, Message.PR_BODY,
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read))
					Assert.Contains("Sent to the external mailbox", Encoding.UTF8.GetString(body.ReadData(65536)));
			}
			finally
			{
				admin.ObjectDataManager.RemoveChild(user, ObjectWithAddresses.AddressHierarchyTag, account);
			}
		}
	}
}
