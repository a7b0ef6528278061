using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.GalviNor.Provider;
using Dravodor.GalviNor.Provider.FPKProcessor.Tests;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using FMAddress = Dravodor.JalmeZo.VelveLin.FMSchema.Address;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

// 230: the GalviNor transport module program (VelveLin) keeps a user's GalviNor (FMAIL) addresses named after the user: when
// the administrator renames the user, the module's UserNameChange controller gives each of the user's FMAIL addresses the
// user's new name. With GalviNor installed (its servers' stand-ins), the module's account manager refuses a second box of a name
// and adds route items, as the address-book folder form asks (the account page's jobs: the GalviNor plug-in's AccountJobTests).
// The server hands a user's message to an FMAIL address to the module's transport, which packs it and sends it from the user's
// box; the router queues the package in the box of the recipient's address, and the recipient's receiving takes it from there
// into the recipient's inbox.
[Collection("Modules")]
public class VelveLinTests
{
	const string Name = "GalviNor transport";
	readonly ModulesServer _Server;

	public VelveLinTests(ModulesServer server)
	{
		_Server = server;
	}

	[Fact]
	public void RenamedUsersGalviNorAddressTakesTheNewName()
	{
		_Server.Release(Name);
		using (ModuleProcess module = _Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
		{
			ISession admin = ModulesServer.Administrator();
			string login = "fmail" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user = admin.AccessControlManager.UserManagment.Create(new UserInfo { Login = login, FullName = "Clerk " + login });
			DS.OID address = admin.ObjectDataManager.CreateObject(user, ObjectWithAddresses.AddressHierarchyTag,
				ObjectPropertyBuilder.Create(FMAddress.Category.OID, ObjectTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("BOX01:" + login, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("FMAIL", Address.PR_ADDR_TYPE),
				ObjectPropertyBuilder.Create("Clerk " + login, ObjectTags.DisplayName));

			string renamed = "Head clerk " + login;
			admin.AccessControlManager.UserManagment.ChangeInfo(new UserInfo { UserOID = user, FullName = renamed }, ChangeUserInfo.FullName);

			// The server skips a module's new-event notification while another remote notification is in flight (Events.Controller),
			// and the module then takes the rename at the next event: the rename is made again every 20 s.
			string name = null;
			for (int second = 1; second <= 120 && name != renamed; second++, Thread.Sleep(1000))
			{
				if (second % 20 == 0)
					admin.AccessControlManager.UserManagment.ChangeInfo(new UserInfo { UserOID = user, FullName = renamed }, ChangeUserInfo.FullName);
				name = admin.ObjectDataManager.GetObjectDisplayName(address);
			}
			// On failure: whether an event transaction holds the module's subscription (5 probes, 1 s apart) and what waits on it.
			string subscription = "";
			for (int probe = 0; probe < 5 && name != renamed; probe++, Thread.Sleep(1000))
				try
				{
					using (admin.EventsManager.BeginTransaction(Name))
						subscription += " free (" + (admin.EventsManager.ReceiveEvents(Name, 10000) ?? new DS.Events._Event[0]).Length + " queued);";
				}
				catch (InvalidOperationException)
				{
					subscription += " in a transaction;";
				}
			Assert.True(renamed == name, "The address is named '" + name + "'; the module's subscription:" + subscription + " the module is " +
				ModulesServer.Status(Name) + ". The module's output:\n" + module.Output);
		}
	}
	[Fact]
	public void TheModulesAccountManagerRefusesASecondBoxOfTheSameNameAndAddsARouteItem()
	{
		_Server.Release(Name);
		using (new GalviNorInstallation())
		using (ModuleProcess module = _Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
		{
			ISession admin = ModulesServer.Administrator();
			var accounts = (IAccountManager)admin.ExternalModulesManager.GetExternalModuleInterface(Name, typeof(IAccountManager).FullName);
			string box = "BOX" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
			accounts.CreateAccount(new AccountInformation { Name = box, DisplayName = "Clerk" }, AccountInformation.Fields.Name | AccountInformation.Fields.DisplayName);

			Exception twice = Assert.ThrowsAny<Exception>(() => accounts.CreateAccount(new AccountInformation { Name = box }, AccountInformation.Fields.Name));
			Assert.Contains("account already exists", twice.Message);

			accounts.AddRouteItem("BRANCH", RouteLevel.OU);
			Assert.Contains("BRANCH", accounts.GetRoutList(RouteLevel.OU, false));
		}
	}

	/// <summary>A user's GalviNor (FMAIL) address of its box, as the module's account manager writes it (UseBox).</summary>
	static DS.OID AddBoxAddress(ISession admin, DS.OID user, IAccountManager accounts, string box)
	{
		accounts.CreateAccount(new AccountInformation { Name = box, DisplayName = box }, AccountInformation.Fields.Name | AccountInformation.Fields.DisplayName);
		string address = accounts.GetAccountInformation(new[] { box }, AccountInformation.Fields.Address)[0].Address;
		return admin.ObjectDataManager.CreateObject(user, ObjectWithAddresses.AddressHierarchyTag,
			ObjectPropertyBuilder.Create(FMAddress.Category.OID, ObjectTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create(address, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("FMAIL", Address.PR_ADDR_TYPE),
			ObjectPropertyBuilder.Create(box, FMAddress.Attributes.BoxName.Tag), ObjectPropertyBuilder.Create(box, ObjectTags.DisplayName));
	}

	[Fact]
	public void AMessageFromOneUsersBoxArrivesInTheOtherUsersInbox()
	{
		_Server.Release(Name);
		using (GalviNorInstallation galviNor = new GalviNorInstallation())
		using (ModuleProcess module = _Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
		{
			ISession admin = ModulesServer.Administrator();
			var accounts = (IAccountManager)admin.ExternalModulesManager.GetExternalModuleInterface(Name, typeof(IAccountManager).FullName);
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
			// Two users, each with the address of a box of its own; the sender is no administrator (the server picks a transport's
			// own sender address only for other users).
			DS.OID[] users = new DS.OID[2];
			string[] logins = { "from" + suffix.ToLowerInvariant(), "to" + suffix.ToLowerInvariant() };
			for (int i = 0; i < 2; i++)
			{
				users[i] = admin.AccessControlManager.UserManagment.Create(new UserInfo { Login = logins[i], FullName = "Clerk " + logins[i] });
				AddBoxAddress(admin, users[i], accounts, logins[i].ToUpperInvariant());
				using (var changer = admin.AccessControlManager.UserManagment.ChangePassword(users[i]))
				using (var rsa = new RSACryptoServiceProvider())
				{
					rsa.FromXmlString(changer.ScramblingKeyXmlString);
					changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-3"), false);
				}
			}
			ISession session = ModulesServer.Login(logins[0], "Secret-3");
			string from = accounts.GetAccountInformation(new[] { logins[0].ToUpperInvariant() }, AccountInformation.Fields.Address)[0].Address;
			string to = accounts.GetAccountInformation(new[] { logins[1].ToUpperInvariant() }, AccountInformation.Fields.Address)[0].Address;
			string subject = "Package " + suffix;
			DS.OID message = session.ObjectDataManager.CreateObject(session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox), MessagesFolder.PR_CONTAINER_CONTENTS,
				ObjectPropertyBuilder.Create(OutboundMessage.CategoryOID, ObjectTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("FMAIL", Message.PR_SENDER_ADDRTYPE),
				ObjectPropertyBuilder.Create(from, Message.PR_SENDER_EMAIL_ADDRESS),
				ObjectPropertyBuilder.Create("Clerk " + logins[0], Message.PR_SENDER_NAME),
				ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT),
				ObjectPropertyBuilder.Create(Encoding.UTF8.GetBytes("Sent through GalviNor."), Signature.Attributes.Body.Tag),
				ObjectPropertyBuilder.Create(Encoding.UTF8.CodePage, Message.PR_INTERNET_CPID));
			session.ObjectDataManager.CreateObject(message, Message.PR_MESSAGE_RECIPIENTS,
				ObjectPropertyBuilder.Create(Recipient.CategoryOID, ObjectTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(to, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("FMAIL", Address.PR_ADDR_TYPE),
				ObjectPropertyBuilder.Create("Clerk", ObjectTags.DisplayName), ObjectPropertyBuilder.Create("Clerk", Recipient.PR_RECIPIENT_DISPLAY_NAME),
				ObjectPropertyBuilder.Create(1 /*MAPI_TO*/, Recipient.PR_RECIPIENT_TYPE));
			session.MessagingManager.SubmitMessage(message);

			// The module packs the message and the router queues the package in the recipient's box.
			string box = Path.Combine(galviNor.Folder, "BOX", logins[1].ToUpperInvariant());
			bool queued = false;
			for (DateTime until = DateTime.Now.AddSeconds(90); !queued && DateTime.Now < until; Thread.Sleep(1000))
				queued = Directory.Exists(box) && Directory.GetFiles(box).Length > 0;
			Assert.True(queued, "No package in the recipient's box; the module's output:\n" + module.Output);

			// The recipient receives (as the client's Send/Receive asks the server): the module takes the package out of the
			// recipient's box and delivers it as a message in the recipient's inbox.
			ISession recipient = ModulesServer.Login(logins[1], "Secret-3");
			DS.OID inbox = recipient.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
			DS.OID? received = null;
			for (DateTime until = DateTime.Now.AddSeconds(90); received == null && DateTime.Now < until; Thread.Sleep(2000))
			{
				recipient.MessagingManager.FlushInboundQueues(users[1]);
				DS.OID[] messages = recipient.ObjectDataManager.GetChildren(inbox, MessagesFolder.PR_CONTAINER_CONTENTS);
				DS.ObjectProperty[][] subjects = recipient.ObjectDataManager.GetProperties(messages, new[] { Message.PR_SUBJECT });
				for (int i = 0; i < messages.Length; i++)
					if (subjects[i][0].Value.Discriminator == DS.ptString8.ConstVal && subjects[i][0].Value.GetstrVal() == subject)
						received = messages[i];
			}
			Assert.True(received != null, "No message with the subject in the recipient's inbox; the module's output:\n" + module.Output);
			Assert.Equal(from, recipient.ObjectDataManager.GetProperties(received.Value, new[] { Message.PR_SENDER_EMAIL_ADDRESS })[0].Value.GetstrVal());
		}
	}
}
