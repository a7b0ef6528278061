using System;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using MailSchema = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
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

	[Fact]
	public void ProgramStartsIsListedStartedAndStopsWhenItsInputEnds()
	{
		using (ModuleProcess module = _Server.Start(Project, "JalmeZo/InternetMail", Name))
		{
			Assert.Equal(ExternalModuleInformation.StatusEnum.Started, ModulesServer.Status(Name));
			Assert.Equal(0, module.Stop());
			Assert.Equal(ExternalModuleInformation.StatusEnum.Stopped, ModulesServer.Status(Name));
		}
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
		using (var smtp = new LocalSmtpServer())
		using (_Server.Start(Project, "JalmeZo/InternetMail", Name))
		{
			ISession admin = ModulesServer.Administrator();
			EnableMailServer(admin, smtp.Port);
			string subject = "Outbound check " + Guid.NewGuid().ToString("N");
			SendToInternetAddress(admin, "someone@example.test", subject, "Sent from the server.");

			LocalSmtpServer.Message received = smtp.WaitFor(subject, TimeSpan.FromSeconds(90));
			Assert.NotNull(received);
			Assert.Contains("someone@example.test", received.To);
		}
	}
}
