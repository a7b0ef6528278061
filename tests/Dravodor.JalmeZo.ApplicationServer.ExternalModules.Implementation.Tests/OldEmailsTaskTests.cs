using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using MailLibrary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary.MailLibrary;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// 134's server task "deleting old e-mails with saving", run by its task executor (ServerTasks/TaskManager) as the server's task
// scheduler runs it: with the mail library's limit at 1, a user's Inbox keeps its newest message; the older one is saved as an EML
// file (the server's IImportExport.ExportToEML) in "DeletedEmails" beside the business logic (here the server's folder: it runs in
// the server's embedded loader) and removed from the Inbox.
public class OldEmailsTaskTests : IClassFixture<ModulesServer>
{
	readonly ModulesServer _Server;

	public OldEmailsTaskTests(ModulesServer server)
	{
		_Server = server;
	}

	static DS.OID _Receive(IObjectDataManager data, DS.OID inbox, string subject)
	{
		return data.CreateObject(inbox, MessagesFolder.PR_CONTAINER_CONTENTS,
			ObjectPropertyBuilder.Create(InboundMessage.CategoryOID, ObjectTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create("SMTP", Message.PR_SENDER_ADDRTYPE),
			ObjectPropertyBuilder.Create("sender@jalmezo.test", Message.PR_SENDER_EMAIL_ADDRESS),
			ObjectPropertyBuilder.Create("Sender", Message.PR_SENDER_NAME),
			ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT),
			ObjectPropertyBuilder.Create(Encoding.UTF8.GetBytes("Text of " + subject), Signature.Attributes.Body.Tag),
			ObjectPropertyBuilder.Create(Encoding.UTF8.CodePage, Message.PR_INTERNET_CPID));
	}

	[Fact]
	public void TheInboxKeepsItsNewestMessageAndTheOlderIsSavedAsEml()
	{
		_Server.Requires("Business logic");
		ISession admin = ModulesServer.Administrator();
		var data = admin.ObjectDataManager;
		DS.OID inbox = admin.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
		string subject = "Old mail " + Guid.NewGuid().ToString("N");
		DS.OID older = _Receive(data, inbox, subject);
		Thread.Sleep(1100);
		DS.OID newer = _Receive(data, inbox, "New mail");
		data.SetProperties(MailLibrary.Objects.LibraryOID,
			new[] { ObjectPropertyBuilder.Create(1, MailLibrary.Attributes.NumberOfEmailsThatCanBeStoredInUsersFolders.Tag) });
		try
		{
			using (var tasks = (ITaskExecutor)admin.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(ITaskExecutor).FullName))
				tasks.Execute(MailLibrary.Objects.DeletingOldEmailsWithSavingTaskOID);
		}
		finally
		{
			data.SetProperties(MailLibrary.Objects.LibraryOID,
				new[] { ObjectPropertyBuilder.Create(0, MailLibrary.Attributes.NumberOfEmailsThatCanBeStoredInUsersFolders.Tag) });
		}

		DS.OID[] left = data.GetChildren(inbox, MessagesFolder.PR_CONTAINER_CONTENTS);
		Assert.Equal(new[] { OIDs.ToString(newer) }, left.Select(OIDs.ToString).ToArray());
		string file = Path.Combine(Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS")
			?? Path.Combine(ModuleProcess.TestFolder, "..", "JalmeZo.ServerHarness"), "DeletedEmails", OIDs.ToString(older) + ".eml");
		Assert.True(File.Exists(file), file);
		Assert.Contains(subject, File.ReadAllText(file));
	}
}
