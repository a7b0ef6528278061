using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BrimeTro.XMLByMail;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Header = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

// 225: BrimeTro's receipts by mail: a delivery receipt of a letter (135's SEV acknowledgement) is written as XML and sent from
// the user's mailbox to the sender's internet address as a mail with the XML attached; the internet-mail transport (182)
// carries it out through SMTP.
[Collection("Modules")]
public class AckByMailTests
{
	const string Transport = "InternetMail transport";
	readonly ModulesServer _Server;

	public AckByMailTests(ModulesServer server)
	{
		_Server = server;
	}

	[Fact]
	public void DeliveryReceiptLeavesAsAMailWithItsXml()
	{
		string folder = Path.Combine(Path.GetTempPath(), "JalmeZo-ack-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		using (var smtp = new LocalSmtpServer())
		using (_Server.Start(ModulesServer.Programs[Transport][0], ModulesServer.Programs[Transport][1], Transport))
		try
		{
			ISession admin = ModulesServer.Administrator();
			InternetMailTransportTests.EnableMailServer(admin, smtp.Port);
			// A clerk whose mailbox has an internet address (the sender of the receipt).
			string login = "clerk" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID clerk = admin.AccessControlManager.UserManagment.Create(new UserInfo { Login = login, FullName = "Clerk " + login });
			using (var changer = admin.AccessControlManager.UserManagment.ChangePassword(clerk))
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(changer.ScramblingKeyXmlString);
				changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-3"), false);
			}
			// The administrator reads it back as the user's card does (the first read defines the addresses' named properties).
			DS.OID address = admin.ObjectDataManager.CreateObject(clerk, ObjectWithAddresses.AddressHierarchyTag,
				ObjectPropertyBuilder.Create(MailUser.CategoryOID, ObjectTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(login + "@example.test", Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("SMTP", Address.PR_ADDR_TYPE),
				ObjectPropertyBuilder.Create("Clerk " + login, ObjectTags.DisplayName));
			Assert.Equal("SMTP", admin.MessagingManager.GetAddressDescriptions(new[] { address })[0].Type);
			ISession session = ModulesServer.Login(login, "Secret-3");

			string letter = "Letter " + Guid.NewGuid().ToString("N");
			Header receipt = new AckManager("5.0", session.ObjectDataManager, "ORG-1", "First", "Dept A", "SYS-1", "ORG-2", "Second", "Dept B").PrepareDelivered("MSG-9");
			new AckSendByEmail().SendDocument(session, receipt, folder, "registry@example.test", letter);

			LocalSmtpServer.Message mail = smtp.WaitFor(letter, TimeSpan.FromSeconds(90));
			Assert.NotNull(mail);
			Assert.Contains("registry@example.test", mail.To);
			Assert.Contains(login + "@example.test", mail.From);
			Assert.Contains("ack.document." + receipt.msg_id + ".xml", mail.Text);
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}
}
