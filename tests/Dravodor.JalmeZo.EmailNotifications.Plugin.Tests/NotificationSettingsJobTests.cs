using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Record = Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.TemplateMessageOfNotificationsForDocumentType;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EmailNotifications.Plugin.Tests
{
	/// <summary>
	/// The e-mail notifications module program (087) running beside the server, registered and started by the administrator as the
	/// administration console does (licensed by the licence's "NotificationsRouting" entry), after the modules it asks for as it starts:
	/// the document routing module (040, "EDMS.RoutingDocuments") with 134 and 034 in the server's embedded loader (RoutingClient).
	/// Its SchemaLoader deploys its schema as it starts.
	/// </summary>
	public sealed class EmailNotificationsClient : Dravodor.JalmeZo.EDMS.Plugins.Tests.RoutingClient
	{
		const string Name = "Email notifications";

		static EmailNotificationsClient()
		{
			Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "NotificationsRouting=True");
			ModuleProcess.TestFolder = TestFolder;
		}

		readonly string _ModulesRoot = Path.Combine(Path.GetTempPath(), "JalmeZo-notifications-" + Guid.NewGuid().ToString("N"));
		readonly ModuleProcess _Module;

		public EmailNotificationsClient() : base("Dravodor.JalmeZo.EmailNotifications.Plugin")
		{
			_Module = new ModuleProcess(_ModulesRoot, "Dravodor.JalmeZo.ExternalModules.EmailNotifications", "JalmeZo/EmailNotifications");
			var modules = Session.Session.ExternalModulesManager;
			ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == Name);
			if (information == null)
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = Name, DisplayName = Name, URL = _Module.Url,
					UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			else
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(information.ObjectID);
				information.URL = _Module.Url;
				modules.ChangeExternalModule(information);
			}
			try { modules.StartExternalModule(modules.GetExternalModules().First(m => m.UniqueName == Name).ObjectID); }
			catch (Exception e) { throw new InvalidOperationException("The module did not start: " + e.Message + "; its output: " + _Module.Output, e); }
		}

		public override void Dispose()
		{
			_Module.Dispose();
			base.Dispose();
			try { Directory.Delete(_ModulesRoot, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}

	// The e-mail notification settings form (192), loaded by the client from its Plugins folder, on a server with the e-mail
	// notifications module (087) running beside it, which deploys its schema as it starts: a record of the notification dictionary
	// written in the form (document type, message template, event, "use by default") is stored, and the form shows it again when the
	// record is opened; a second default template for the same document type and event is refused.
	public class NotificationSettingsJobTests : IClassFixture<EmailNotificationsClient>
	{
		const string Form = "TemplateMessageOfNotificationsForDocumentTypeForm";
		// The event "as the due date approaches" (the form's second item, stored as 2).
		const int DueDateApproaches = 2;

		readonly PluginClient _Client;

		public NotificationSettingsJobTests(EmailNotificationsClient client)
		{
			_Client = client;
		}

		/// <summary>A document type as the administrator defines one: a category of documents (the module matches a document's category).</summary>
		DS.OID NewDocumentType()
		{
			string name = "Invoice " + Guid.NewGuid().ToString("N");
			return _Client.Session.Session.ObjectDataManager.CategoriesManager.CreateCategory(
				new CategoryDescription { Name = name, DisplayName = name }, CategoryDescription.Fields.Name | CategoryDescription.Fields.DisplayName,
				AttributeDescription.Fields.All);
		}

		/// <summary>A message written as the notification's template (the form shows templates by their subject).</summary>
		DS.OID NewTemplate()
		{
			var session = _Client.Session;
			return session.Session.ObjectDataManager.CreateObject(session.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts),
				Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS,
				ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Due date of [[FOLDER_NAME]]", Message.PR_SUBJECT));
		}

		/// <summary>The user creates a record in the notification dictionary: its window opens on the plug-in's form.</summary>
		IWindowForm NewRecordWindow()
		{
			IWindowForm window = _Client.OnUi(() =>
			{
				var session = _Client.Session;
				using (IObjectHolder dictionary = session.OpenObject(NotificationDictionary.Objects.NotificationDictionaryOID))
				{
					IObjectHolder record;
					var created = session.ViewSite.CreateFormManager().CreateNewForm(dictionary, dictionary.Category[NotificationDictionary.Attributes.Records.Tag],
						session.CategoriesManager.GetCategories(new[] { Record.Category.OID })[0], null, false, out record);
					created.Show();
					return created;
				}
			});
			_Client.WaitForWindow(window);
			return window;
		}

		/// <summary>Fills the form as the user does: picks the document type and the template, the event, and ticks "use by default".</summary>
		void Fill(IWindowForm window, DS.OID documentType, DS.OID template)
		{
			_Client.OnUi(() =>
			{
				Control form = PluginClient.ShowPage(window, Form);
				PluginClient.Find<ObjectReferenceValueEditorControl>(form, "_DocumentType").Value = documentType;
				PluginClient.Find<ObjectReferenceValueEditorControl>(form, "_MessageTemplate").Value = template;
				var events = PluginClient.Find<ComboBox>(form, "_TypeNotificationComboBox");
				events.SelectedIndex = DueDateApproaches - 1;
				PluginClient.Find<CheckBox>(form, "_UseDefaultCheckBox").Checked = true;
			});
		}

		static DS.OID[] Records(PluginClient client, DS.OID documentType)
		{
			return client.Session.Session.ObjectDataManager.GetChildren(new[] { NotificationDictionary.Objects.NotificationDictionaryOID },
				new[] { NotificationDictionary.Attributes.Records.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet))
				.Where(record =>
				{
					var stored = client.Session.Session.ObjectDataManager.GetProperties(record, new[] { Record.Attributes.DocumentType.Tag });
					return Tags.Equals(stored[0].PropertyTag, Record.Attributes.DocumentType.Tag) && OIDs.Equals(stored[0].Value.GetoidVal(), documentType);
				}).ToArray();
		}

		[Fact]
		public void SettingsWrittenInTheFormAreStoredAndShownAgain()
		{
			DS.OID documentType = NewDocumentType(), template = NewTemplate();
			IWindowForm window = NewRecordWindow();
			try
			{
				Fill(window, documentType, template);
				_Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
				Assert.Empty(_Client.TakeShownErrors());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}

			DS.OID record = Assert.Single(Records(_Client, documentType));
			var stored = _Client.Session.Session.ObjectDataManager.GetProperties(record, new[] { Record.Attributes.MessageTemplateForNotification.Tag,
				Record.Attributes.TypeOfNotification.Tag, Record.Attributes.UseDefaultForSending.Tag, ObjectsSchema.PropertyTags.DisplayName });
			Assert.True(OIDs.Equals(stored[0].Value.GetoidVal(), template));
			Assert.Equal(DueDateApproaches, stored[1].Value.GetlVal());
			Assert.True(stored[2].Value.GetbVal());
			// The form names the record after the document type and the event.
			Assert.StartsWith(_Client.Session.GetObjectDisplayName(documentType) + " - ", stored[3].Value.GetstrVal());

			// Opened again, the record shows what was stored.
			IWindowForm opened = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, record, null, true));
			_Client.WaitForWindow(opened);
			try
			{
				_Client.OnUi(() =>
				{
					Control form = PluginClient.ShowPage(opened, Form);
					Assert.True(OIDs.Equals((DS.OID)PluginClient.Find<ObjectReferenceValueEditorControl>(form, "_DocumentType").Value, documentType));
					Assert.True(OIDs.Equals((DS.OID)PluginClient.Find<ObjectReferenceValueEditorControl>(form, "_MessageTemplate").Value, template));
					Assert.Equal(DueDateApproaches - 1, PluginClient.Find<ComboBox>(form, "_TypeNotificationComboBox").SelectedIndex);
					Assert.True(PluginClient.Find<CheckBox>(form, "_UseDefaultCheckBox").Checked);
				});
			}
			finally
			{
				_Client.OnUi(() => opened.Form.Close());
			}
		}

		[Fact]
		public void ASecondDefaultTemplateForTheSameDocumentTypeAndEventIsRefused()
		{
			DS.OID documentType = NewDocumentType(), template = NewTemplate();
			Exception refused = null;
			for (int attempt = 0; attempt < 2; attempt++)
			{
				IWindowForm window = NewRecordWindow();
				try
				{
					Fill(window, documentType, template);
					Exception error = Xunit.Record.Exception(() => _Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject));
					if (attempt == 0) Assert.Null(error); else refused = error;
				}
				finally
				{
					_Client.OnUi(() => window.Form.Dispose());
				}
			}
			// The first is saved; the second is not, and the form names the record that already holds the default.
			Assert.NotNull(refused);
			Assert.Contains(DS.OIDExtensions.ToStringRepresentation(Assert.Single(Records(_Client, documentType))), refused.Message);
		}
	}
}
