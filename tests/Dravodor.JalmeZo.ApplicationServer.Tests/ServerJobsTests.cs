using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ObjectPropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

// The application server's jobs, run against the server the harness starts on this machine's MariaDB.
public partial class ServerJobsTests : IClassFixture<ServerProcess>
{
	static ISession Login(string url, string login, string password)
	{
		return (ISession)Connector.Connect(ServerProcess.ConnectionString(url, login, password));
	}

	static DS.OID[] RootChildren(ISession session)
	{
		return session.ObjectDataManager.GetChildren(new[] { ObjectsSchema.Objects.RootObjectOID },
			new[] { ObjectsSchema.PropertyTags.ObjectHierarchy }, default(DS.TableRestriction), default(DS.SortOrderSet));
	}

	static string DisplayName(ISession session, DS.OID oid)
	{
		return session.ObjectDataManager.GetProperties(oid, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value.GetstrVal();
	}

	[Fact]
	public void HostStopsAtItsStartCheck()
	{
		string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo Application Server"));
		var start = new ProcessStartInfo("mono", "\"JalmeZo Application Server.exe\"")
		{
			WorkingDirectory = folder, UseShellExecute = false, RedirectStandardInput = true,
			RedirectStandardOutput = true, RedirectStandardError = true,
		};
		using (var host = Process.Start(start))
		{
			string output = host.StandardOutput.ReadToEnd() + host.StandardError.ReadToEnd();
			Assert.True(host.WaitForExit(120000));
			Assert.Equal(1, host.ExitCode);
			Assert.Contains("File(s) is damaged", output);
		}
	}

	[Theory]
	[InlineData("TCP")]
	[InlineData("IIOP")]
	public void AdministratorLogsInAndListsTheSystemFoldersOfTheRoot(string channel)
	{
		string url = channel == "TCP" ? ServerProcess.TcpUrl : ServerProcess.IiopUrl;
		var session = Login(url, ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword);
		var children = RootChildren(session);
		Assert.Contains(ObjectsSchema.Objects.SystemDictionariesOID, children, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
		Assert.Contains(ObjectsSchema.Objects.ServiceDictionariesOID, children, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
		Assert.All(children, oid => Assert.NotEmpty(DisplayName(session, oid)));
	}

	[Fact]
	public void UserMadeByTheAdministratorLogsInWithItsPasswordAndAWrongOneIsRefused()
	{
		var admin = Login(ServerProcess.TcpUrl, ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword);
		string login = "tester" + Guid.NewGuid().ToString("N").Substring(0, 8);
		var users = admin.AccessControlManager.UserManagment;
		DS.OID user = users.Create(new UserInfo { Login = login, FullName = "Test user " + login });
		using (var changer = users.ChangePassword(user))
		using (var rsa = new RSACryptoServiceProvider())
		{
			rsa.FromXmlString(changer.ScramblingKeyXmlString);
			changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-1"), false);
		}

		var session = Login(ServerProcess.TcpUrl, login, "Secret-1");
		Assert.True(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(user, session.AccessControlManager.RoleManager.ActAsUserOID));

		var refused = Assert.Throws<ApplicationException>(() => Login(ServerProcess.TcpUrl, login, "wrong"));
		Assert.Equal("Access denied: invalid user login or password.", refused.Message);
	}

	[Fact]
	public void FolderMadeUnderTheRootIsThereAfterANewLogin()
	{
		string name = "Folder made by the test " + Guid.NewGuid().ToString("N");
		var first = Login(ServerProcess.TcpUrl, ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword);
		DS.OID folder = first.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
			Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));

		var second = Login(ServerProcess.IiopUrl, ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword);
		Assert.Contains(folder, RootChildren(second), Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
		Assert.Equal(name, DisplayName(second, folder));
	}

	static DS.ObjectProperty Property(ISession session, DS.OID oid, DS.TPropertyTag tag)
	{
		return session.ObjectDataManager.GetProperties(oid, new[] { tag })[0];
	}

	/// <summary>
	/// A message submitted with no recipients comes back to its sender as a non-delivery report, which names the message's
	/// subject as its original subject (the message has no Bcc, Cc or To display list).
	/// </summary>
	[Fact]
	public void AMessageWithoutRecipientsComesBackAsAReportWithItsOriginalSubject()
	{
		var admin = Login(ServerProcess.TcpUrl, ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword);
		string subject = "No recipients " + Guid.NewGuid().ToString("N");
		DS.OID message = admin.ObjectDataManager.CreateObject(admin.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox),
			MessagesFolder.PR_CONTAINER_CONTENTS, ObjectPropertyBuilder.Create(OutboundMessage.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT));
		admin.MessagingManager.SubmitMessage(message);

		DS.OID inbox = admin.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
		DS.OID[] reports = new DS.OID[0];
		for (int i = 0; i < 120 && reports.Length == 0; i++, System.Threading.Thread.Sleep(500))
			reports = admin.ObjectDataManager.GetChildren(new[] { inbox }, new[] { MessagesFolder.PR_CONTAINER_CONTENTS }, default(DS.TableRestriction), default(DS.SortOrderSet))
				.Where(m => Property(admin, m, Message.PR_NORMALIZED_SUBJECT).PropertyTag.Type == Message.PR_NORMALIZED_SUBJECT.Type
					&& Property(admin, m, Message.PR_NORMALIZED_SUBJECT).Value.GetstrVal() == subject).ToArray();
		Assert.Single(reports);
		DS.ObjectProperty original = Property(admin, reports[0], Report.Attributes.PR_ORIGINAL_SUBJECT.Tag);
		Assert.Equal(Report.Attributes.PR_ORIGINAL_SUBJECT.Tag.Type, original.PropertyTag.Type);
		Assert.Equal(subject, original.Value.GetstrVal());
	}

	/// <summary>A received message that asks for a read receipt, marked unread by its owner, sends none and still asks for one.</summary>
	[Fact]
	public void AReceivedMessageMarkedUnreadStillAsksForItsReadReceipt()
	{
		var admin = Login(ServerProcess.TcpUrl, ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword);
		DS.OID message = admin.ObjectDataManager.CreateObject(admin.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox),
			MessagesFolder.PR_CONTAINER_CONTENTS, ObjectPropertyBuilder.Create(InboundMessage.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create("Receipt " + Guid.NewGuid().ToString("N"), Message.PR_SUBJECT),
			ObjectPropertyBuilder.Create(true, Message.PR_READ_RECEIPT_REQUESTED));

		admin.MessagingManager.SetReadFlag(new[] { message }, false);

		Assert.True(Property(admin, message, Message.PR_READ_RECEIPT_REQUESTED).Value.GetbVal());
	}

	sealed class Notifier : MarshalByRefObject, Dravodor.JalmeZo.ApplicationServer.Events.INotificatable
	{
		public void OnNewEvent() { }
	}

	/// <summary>
	/// A module's process that ended inside an event transaction (stopped or killed before it committed) leaves the transaction
	/// open on the server. The module started again registers for its subscription's notifications (003's Events.Manager) and
	/// then takes the subscription's events in a transaction of its own.
	/// </summary>
	[Fact]
	public void AModuleStartedAgainTakesTheSubscriptionItsEndedProcessLeftInATransaction()
	{
		var events = Login(ServerProcess.TcpUrl, ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword).EventsManager;
		string subscription = "Module " + Guid.NewGuid().ToString("N");
		events.SubscribeOnEvents(subscription, TimeSpan.MaxValue, TimeSpan.MaxValue, Dravodor.JalmeZo.ApplicationServer.Events.SubscriptionLifetimePolicy.Persistent);
		events.BeginTransaction(subscription);
		var notifier = new Notifier();
		events.NotifyOnNewEvents(subscription, notifier);
		try
		{
			using (ITransaction transaction = events.BeginTransaction(subscription))
				transaction.Commit();
		}
		finally
		{
			events.RemoveNotificationOnNewEvents(subscription, notifier);
			events.UnsubscribeFromEvents(subscription);
		}
	}
}
