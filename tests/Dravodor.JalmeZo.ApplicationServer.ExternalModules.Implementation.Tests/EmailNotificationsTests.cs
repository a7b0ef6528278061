using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using MailSchema = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

// 087: the e-mail notifications module program: when a task comes into a folder a user has notifications on (040's
// notifications controller tells it), it mails the task to the user's notification address, through the server's
// messaging and the internet-mail transport's (182) outbound SMTP channel.
[Collection("Modules")]
public class EmailNotificationsTests
{
	const string Name = "Email notifications";
	// 015's BusinessLogic.Schema.Folder and Routes.Schema.RoutePoint, 015's NotificationManager.Schema.Notification.Attributes.Settings
	// (a "folder OID;unique name;display name;user OID" line each, 015 NotificationFolder), 102's SubsystemMailingNotifications
	// EmailAddressToReceiveNotifications.
	static readonly DS.OID FolderCategoryOID = OIDs.FromString("0000000416E4BD378BFB423EB95870DA3DB2BB51");
	static readonly DS.TPropertyTag FolderDocuments = Tags.FromInt32(906960640);
	static readonly DS.OID RoutePointCategoryOID = OIDs.FromString("00000004CE48CCA256B84A0E9857B836D26AAD12");
	static readonly DS.TPropertyTag RoutePointContent = Tags.FromString("0x8065001E");
	static readonly DS.TPropertyTag RoutePointAuthor = Tags.FromString("0x50870F00");
	static readonly DS.TPropertyTag RoutePointLinkedDocument = Tags.FromString("0x81D80F00");
	static readonly DS.TPropertyTag NotificationSettings = Tags.FromString("0xC700101E");
	static readonly DS.TPropertyTag EmailForNotifications = Tags.FromString("0x9010001E");

	readonly ModulesServer _Server;

	public EmailNotificationsTests(ModulesServer server)
	{
		_Server = server;
	}

	[Fact]
	public void ANewTaskInAWatchedFolderIsMailedToTheUsersNotificationAddress()
	{
		using (var smtp = new LocalSmtpServer())
		{
			_Server.Requires("Business logic", "EDMS.RoutingDocuments", "InternetMail transport");
			ISession admin = ModulesServer.Administrator();
			InternetMailTransportTests.EnableMailServer(admin, smtp.Port);
			_Server.Release(Name);
			using (_Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
			{
				var data = admin.ObjectDataManager;
				DS.OID user = admin.AccessControlManager.RoleManager.ActingUserOID;
				DS.OID folder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(FolderCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Tasks " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName));
				// The user's notification settings: the address and the folder watched (040 takes them up as they change).
				string address = "user-" + Guid.NewGuid().ToString("N") + "@example.test";
				data.SetProperties(user, new[] {
					ObjectPropertyBuilder.Create(address, EmailForNotifications),
					ObjectPropertyBuilder.Create(new[] { OIDs.ToString(folder) + ";;;" + OIDs.ToString(user) }, NotificationSettings) });
				// The administrator gives the module's sending account (087's registration record user) a mailbox of the mail
				// server (an internal account, sent through its outbound channel).
				DS.OID sender = OIDs.FromString("0000000463ADE87E760042F2B200986A87A106E8");
				if (admin.MessagingManager.GetUserDefaultAddressDescription(sender) == null)
				{
					data.SetProperties(sender, new[] { ObjectPropertyBuilder.Create(data.CreateObject(sender, ObjectWithAddresses.AddressHierarchyTag,
						ObjectPropertyBuilder.Create(MailSchema.Addreess.InternalAccount.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(MailSchema.SMTPOutboundChannel.Objects.DefaultOutboundChannelOID, MailSchema.Addreess.InternalAccount.Attributes.SMTPServer.Tag),
						ObjectPropertyBuilder.Create("notifications@jalmezo.test", Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("SMTP", Address.PR_ADDR_TYPE),
						ObjectPropertyBuilder.Create("Notifications", ObjectsSchema.PropertyTags.DisplayName)), ObjectWithAddresses.DefaultAddressTag) });
					// The administrator looks at it once: reading an address description first creates the mail address's named
					// properties (133 MAPIMessaging.GetIDsFromNames, with the caller's rights), which the module's account may not.
					Assert.Equal("notifications@jalmezo.test", admin.MessagingManager.GetUserDefaultAddressDescription(sender).Address);
				}
				// 040 takes the settings' change up from its event queue on a thread of its own, apart from the containers'
				// events: the task comes a moment later (as a user's would), not in the same instant.
				System.Threading.Thread.Sleep(3000);
				// The task: about a document, from the user (its author).
				string document = "Report " + Guid.NewGuid().ToString("N");
				DS.OID linked = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(FolderCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(document, ObjectsSchema.PropertyTags.DisplayName));
				data.CreateObject(folder, FolderDocuments,
					ObjectPropertyBuilder.Create(RoutePointCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Task", ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create("Check the figures", RoutePointContent),
					ObjectPropertyBuilder.Create(user, RoutePointAuthor),
					ObjectPropertyBuilder.Create(linked, RoutePointLinkedDocument));

				LocalSmtpServer.Message mailed = smtp.WaitFor(address, TimeSpan.FromSeconds(90));
				Assert.NotNull(mailed);
				Assert.Contains(address, mailed.To);
				// The mail names the task's document and has its text (encoded: read as a mail reader does).
				using (var message = new Dravodor.InternetMail.Mail.MailMessage())
				{
					message.FromStream(new System.IO.MemoryStream(mailed.Data));
					Assert.Contains(document, message.Subject);
					Assert.False(string.IsNullOrWhiteSpace(message.Body.Replace('\0', ' ')), "the mail's body is empty");
				}
			}
		}
	}
}
