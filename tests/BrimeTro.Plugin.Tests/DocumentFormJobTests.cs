using System;
using System.IO;
using System.Linq;
using System.Text;
using BrimeTro.ExternalModule;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace BrimeTro.Plugin.Tests
{
	/// <summary>
	/// A client whose server has the business-logic module (134) running beside it and the BrimeTro module registered under its name
	/// "BrimeTro" and started in the server's embedded loader (its schema gives the document extender the plug-in's document form is
	/// for), with the "EDMS" module (034), which the import asks for the user's department (it deploys the EDMS department extender with
	/// its registration folder and the registration folder's category, which the import takes); the EDMS module's caches take the business
	/// logic's event manager, which 134 hands only to a caller in its own process, so the business logic moves into the embedded loader
	/// beside them (as the web site's Oblero tests do). The test's outgoing-letter category takes that extender.
	/// </summary>
	public class BrimeTroClient : BusinessLogicClient
	{
		public BrimeTroClient()
		{
			_Start(ModuleName, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module");
			_Start(ExternalModule.ExternalModule.Name, "BrimeTro.ExternalModule");
			_Start("EDMS", "Dravodor.JalmeZo.ExternalModules.EDMS.Components");
			DeployCategories(typeof(BrimeTroClient).Assembly, "BrimeTroCategories.xml");
		}

		void _Start(string name, string project)
		{
			IManager modules = Session.Session.ExternalModulesManager;
			string url = PackageUrl(project);
			ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == name);
			if (information == null)
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = name, DisplayName = name, URL = url,
					UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			else if (information.URL != url)
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(information.ObjectID);
				information.URL = url;
				modules.ChangeExternalModule(information);
			}
			information = modules.GetExternalModules().First(m => m.UniqueName == name);
			if (information.Status != ExternalModuleInformation.StatusEnum.Started)
			{
				try { modules.StartExternalModule(information.ObjectID); }
				catch (Exception e) { throw new InvalidOperationException("The module did not start: " + (e.InnerException ?? e) + "; the server's output: " + Server.Output, e); }
			}
		}
	}

	// 224's document form (DocumentForm, on the module's document extender) in the window of an outgoing letter: its commands ask the
	// BrimeTro module for the document manager.
	public class DocumentFormJobTests : IClassFixture<BrimeTroClient>
	{
		static readonly DS.OID OutgoingLetter = OIDs.FromString("0000000452F0D0F5E36B4C0B9F3B7C6A2E1D8B01");
		static readonly DS.TPropertyTag Correspondents = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS;

		readonly BrimeTroClient _Client;
		readonly string _Folder = Path.Combine(Path.GetTempPath(), "BrimeTro.Plugin.Tests." + Guid.NewGuid().ToString("N"));

		public DocumentFormJobTests(BrimeTroClient client)
		{
			_Client = client;
			Assert.NotNull(Plugin.Assembly);
		}

		IObjectDataManager Data { get { return _Client.Session.Session.ObjectDataManager; } }

		DS.OID Letter(string content, params string[] files)
		{
			DS.OID correspondent = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create("Second bank", ObjectsSchema.PropertyTags.DisplayName));
			DS.OID letter = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(OutgoingLetter, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Letter " + content, ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(content, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT),
				ObjectPropertyBuilder.Create(new[] { correspondent }, Correspondents));
			foreach (string name in files)
			{
				DS.OID file = Data.CreateObject(letter, Message.PR_MESSAGE_ATTACHMENTS,
					ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create(name, Attachment.PR_ATTACH_LONG_FILENAME));
				byte[] body = Encoding.UTF8.GetBytes("body of " + name);
				using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
					stream.Write(body, 0, body.Length);
			}
			return letter;
		}

		IWindowForm Open(DS.OID document)
		{
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
			_Client.WaitForWindow(window);
			return window;
		}

		[Fact]
		public void SendingALetterWithoutFilesShowsTheNoFilesMessage()
		{
			IWindowForm window = Open(Letter("No files"));
			try
			{
				_Client.TakeShownMessages();
				// The form's page brought to the front, its Send command run as its button runs it (the form's ActionPerform).
				_Client.OnUi(() =>
				{
					var form = ShowDocumentForm(window);
					Plugin.Call(form, "ActionPerform", "BrimeTro.Plugin.DocumentForm.SendToOBTELIXPortal");
				});
				Assert.Empty(_Client.TakeShownErrors());
				Assert.Contains(_Client.TakeShownMessages(), m => m.Contains("The document has no files to send."));
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}

		[Fact]
		public void TheXmlOfALetterHoldsItsFields()
		{
			DS.OID letter = Letter("On the annual report", "report.txt");
			Directory.CreateDirectory(_Folder);
			try
			{
				string fileName;
				using (var manager = (IDocumentManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("BrimeTro", typeof(IDocumentManager).FullName))
					fileName = (string)Plugin.Call(Plugin.Create("BrimeTro.Plugin.XML.XMLCreator"), "CreateXMLFile", _Folder, letter, manager, "22222222", "DEP-2");

				var header = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header.Deserialize(fileName);
				Assert.Equal("22222222", header.to_org_id);
				Assert.Equal("DEP-2", header.to_department);
				Assert.Equal("MOREQ", header.standart);
				Assert.Equal("On the annual report", header.Document.annotation);
				Assert.Equal(DS.OIDExtensions.ToStringRepresentation(letter), header.Document.idnumber);
				Assert.Equal("report.txt", header.Document.DocTransfer.Single().description);
				Assert.Contains(header.msg_id, Path.GetFileName(fileName));
			}
			finally
			{
				Directory.Delete(_Folder, true);
			}
		}

		// The sent record that "send XML by mail" (MailingPhantomForm) has the module make once the mail carrying the letter's XML is
		// saved: a "document sent" acknowledgement in the letter for the message of the mail's XML attachment.
		[Fact]
		public void TheSentRecordOfAMailedXmlNamesItsMessage()
		{
			DS.OID letter = Letter("Mailed", "memo.txt");
			Directory.CreateDirectory(_Folder);
			try
			{
				using (var manager = (IDocumentManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("BrimeTro", typeof(IDocumentManager).FullName))
				{
					string fileName = (string)Plugin.Call(Plugin.Create("BrimeTro.Plugin.XML.XMLCreator"), "CreateXMLFile", _Folder, letter, manager, "55555555", "DEP-5");
					DS.OID mail = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
						ObjectPropertyBuilder.Create("Mail to the fifth bank", ObjectsSchema.PropertyTags.DisplayName));
					DS.OID file = Data.CreateObject(mail, Message.PR_MESSAGE_ATTACHMENTS,
						ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(Path.GetFileName(fileName), Attachment.PR_ATTACH_LONG_FILENAME));
					byte[] body = File.ReadAllBytes(fileName);
					using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
						stream.Write(body, 0, body.Length);

					DS.OID record = manager.CreateSentRecord(letter, mail);

					Assert.Equal(new[] { record }, Data.GetChildren(letter, ExternalModule.Schema.Document.Attributes.Acknowledgements.Tag));
					Assert.Equal(Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header.Deserialize(fileName).msg_id,
						Data.GetProperties(record, ExternalModule.Schema.Acknowledgement.Attributes.Msg_id.Tag)[0].Value.GetstrVal());
					Assert.Equal("55555555", Data.GetProperties(record, ExternalModule.Schema.Acknowledgement.Attributes.OrganizationID.Tag)[0].Value.GetstrVal());
				}
			}
			finally
			{
				Directory.Delete(_Folder, true);
			}
		}

		// The acknowledgement the document form's "export acknowledgements" writes for a document received from the portal: the module
		// addresses it back to the organisation and department the document came from, for the document's message.
		[Fact]
		public void TheDeliveryAcknowledgementOfAReceivedLetterAnswersItsMessage()
		{
			// The clerk's department, whose portal settings name the sender.
			DS.OID department = OIDs.NewOID();
			using (var businessLogic = (Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
				businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, "First bank " + Guid.NewGuid().ToString("N"));
			Data.SetProperties(department, new[] {
				ObjectPropertyBuilder.Create("11111111", ExternalModule.Schema.PortalSettings.Attributes.FromOrgId.Tag),
				ObjectPropertyBuilder.Create("DEP-1", ExternalModule.Schema.PortalSettings.Attributes.FromDepartment.Tag) });
			DS.OID clerk = _Client.Session.Session.AccessControlManager.CurrentUserOID;
			Data.SetProperties(clerk, new[] { ObjectPropertyBuilder.Create(department, BL.Employee.Attributes.Department.Tag) });
			try
			{
				DS.OID letter = Letter("Received");
				Data.SetProperties(letter, new[] {
					ObjectPropertyBuilder.Create("MSG-77", ExternalModule.Schema.Document.Attributes.msg_id.Tag),
					ObjectPropertyBuilder.Create("33333333", ExternalModule.Schema.Document.Attributes.to_org_id.Tag),
					ObjectPropertyBuilder.Create("Second bank", ExternalModule.Schema.Document.Attributes.to_org_name.Tag),
					ObjectPropertyBuilder.Create("DEP-3", ExternalModule.Schema.Document.Attributes.to_department_id.Tag) });

				string xml;
				using (var manager = (IDocumentManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("BrimeTro", typeof(IDocumentManager).FullName))
					xml = manager.GenerateAcknowledgementXML(letter, AcknowledgementTypes.Delivery, null);

				var ack = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
				Assert.Equal(Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Ack_type.Delivered, ack.Acknowledgement.ack_type);
				Assert.Equal("MSG-77", ack.Acknowledgement.msg_id);
				Assert.Equal("33333333", ack.to_org_id);
				Assert.Equal("DEP-3", ack.to_department);
				Assert.Equal("11111111", ack.from_org_id);
				Assert.Equal("DEP-1", ack.from_department);
			}
			finally
			{
				// The administrator is shared by the other tests on this database.
				Data.DeleteProperties(new[] { clerk }, new[] { new[] { BL.Employee.Attributes.Department.Tag } });
			}
		}

		// The clerk in a department whose portal settings name the OBTELIX portal's stand-in; undone by the returned action.
		Action ClerkOfPortalDepartment(OBTELIXPortal.PortalServer portal)
		{
			DS.OID department = OIDs.NewOID();
			using (var businessLogic = (Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
				businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, "Sending bank " + Guid.NewGuid().ToString("N"));
			Data.SetProperties(department, new[] {
				ObjectPropertyBuilder.Create(portal.Url, ExternalModule.Schema.PortalSettings.Attributes.URL.Tag),
				ObjectPropertyBuilder.Create("SYS-1", ExternalModule.Schema.PortalSettings.Attributes.SystemID.Tag),
				ObjectPropertyBuilder.Create("11111111", ExternalModule.Schema.PortalSettings.Attributes.FromOrgId.Tag),
				ObjectPropertyBuilder.Create("DEP-1", ExternalModule.Schema.PortalSettings.Attributes.FromDepartment.Tag) });
			DS.OID clerk = _Client.Session.Session.AccessControlManager.CurrentUserOID;
			Data.SetProperties(clerk, new[] { ObjectPropertyBuilder.Create(department, BL.Employee.Attributes.Department.Tag) });
			return () => Data.DeleteProperties(new[] { clerk }, new[] { new[] { BL.Employee.Attributes.Department.Tag } });
		}

		// The mail form (075's) of a mail's window, or null.
		static object MailForm(System.Windows.Forms.Form window)
		{
			var holder = window as IDefaultWindowForm;
			return holder == null ? null : holder.InplaceFormCollectionContainer.Cast<IInplaceFormView>().Select(view => view.InplaceForm)
				.OfType<Dravodor.JalmeZo.Messaging.Plugin.BaseMailForm>().FirstOrDefault();
		}

		// Brings 224's document form to the front (the window's other embedded container forms, such as the Mailing page, share its name).
		static System.Windows.Forms.Control ShowDocumentForm(IWindowForm window, string type = "BrimeTro.Plugin.DocumentForm")
		{
			var form = window.Form.Controls.Find("PreviewInplaseContainerForm", true).First(f => f.GetType().FullName == type);
			var page = form.Parent;
			while (!(page is System.Windows.Forms.TabPage)) page = page.Parent;
			((System.Windows.Forms.TabControl)page.Parent).SelectedTab = (System.Windows.Forms.TabPage)page;
			return form;
		}

		// Runs a command of the document form as its button does, and answers the dialog it shows (matched by its type's name).
		Func<Exception> PerformWithDialog(IWindowForm window, string action, string dialog, Action<System.Windows.Forms.Form> answer)
		{
			Func<Exception> failure = _Client.BeginOnUi(() => Plugin.Call(ShowDocumentForm(window), "ActionPerform", action));
			var form = _Client.WaitForForm(f => f.Visible && f.GetType().Name == dialog, 60, failure);
			_Client.OnUi(() => answer(form));
			return failure;
		}

		// Waits until the job is done and the form has told so in its message box; fails on the error the form showed.
		void WaitForJob(Func<Exception> failure, Func<bool> done)
		{
			var errors = new System.Collections.Generic.List<string>();
			var messages = new System.Collections.Generic.List<string>();
			PluginClient.WaitUntil(60, () =>
			{
				errors.AddRange(_Client.TakeShownErrors());
				messages.AddRange(_Client.TakeShownMessages());
				return errors.Count > 0 || failure() != null || done() && messages.Count > 0;
			});
			Assert.Null(failure());
			Assert.Empty(errors);
		}

		// Send: the contact chosen in the form's correspondents dialog gets the letter's XML through the department's OBTELIX portal,
		// and the letter gets a "document sent" acknowledgement (the sent record).
		[Fact]
		public void SendingALetterPutsItsXmlOnThePortalAndMakesASentRecord()
		{
			using (var portal = new OBTELIXPortal.PortalServer())
			{
				Action undo = ClerkOfPortalDepartment(portal);
				DS.OID letter = Letter("Sent through the portal", "order.txt");
				DS.OID correspondent = Data.GetProperties(letter, Correspondents)[0].Value.GetMVoidVal()[0];
				Data.SetProperties(correspondent, new[] { ObjectPropertyBuilder.Create("44444444", ExternalModule.Schema.CorrespondentOBTELIX.Attributes.IdHost.Tag) });
				Data.CreateObject(correspondent, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS,
					ObjectPropertyBuilder.Create("Office of the second bank", ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create("DEP-4", ExternalModule.Schema.ContactOBTELIX.Attributes.IdMailbox.Tag));
				IWindowForm window = Open(letter);
				try
				{
					_Client.TakeShownMessages();
					Func<Exception> failure = PerformWithDialog(window, "BrimeTro.Plugin.DocumentForm.SendToOBTELIXPortal", "SelectKorrespondentsForm", form =>
					{
						PluginClient.Find<System.Windows.Forms.ListView>(form, "_ListViewContacts").Items[0].Checked = true;
						form.DialogResult = System.Windows.Forms.DialogResult.OK;
					});
					WaitForJob(failure, () => portal.Messages("DEP-4").Length > 0);

					var sent = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(portal.Messages("DEP-4").Single().ToString())));
					Assert.Equal("44444444", sent.to_org_id);
					Assert.Equal("11111111", sent.from_org_id);
					Assert.Equal("Sent through the portal", sent.Document.annotation);
					DS.OID record = Data.GetChildren(letter, ExternalModule.Schema.Document.Attributes.Acknowledgements.Tag).Single();
					Assert.Equal(sent.msg_id, Data.GetProperties(record, ExternalModule.Schema.Acknowledgement.Attributes.Msg_id.Tag)[0].Value.GetstrVal());
					Assert.True(DS.OIDExtensions.IsEquals(ExternalModule.Schema.AcknowledgementDocumentSent.Category.ID,
						Data.GetProperties(record, ObjectsSchema.PropertyTags.ObjectCategoryOID)[0].Value.GetoidVal()));
				}
				finally
				{
					undo();
					_Client.OnUi(() => window.Form.Close());
				}
			}
		}

		// Reject: the comment given in the form's reject dialog goes back to the sender of a received letter through the portal, as
		// the rejection acknowledgement of its message.
		[Fact]
		public void RejectingAReceivedLetterSendsItsRejectionToThePortal()
		{
			using (var portal = new OBTELIXPortal.PortalServer())
			{
				Action undo = ClerkOfPortalDepartment(portal);
				DS.OID letter = Letter("Received to reject");
				Data.SetProperties(letter, new[] {
					ObjectPropertyBuilder.Create("MSG-88", ExternalModule.Schema.Document.Attributes.msg_id.Tag),
					ObjectPropertyBuilder.Create("33333333", ExternalModule.Schema.Document.Attributes.to_org_id.Tag),
					ObjectPropertyBuilder.Create("Third bank", ExternalModule.Schema.Document.Attributes.to_org_name.Tag),
					ObjectPropertyBuilder.Create("DEP-3", ExternalModule.Schema.Document.Attributes.to_department_id.Tag) });
				IWindowForm window = Open(letter);
				try
				{
					_Client.TakeShownMessages();
					Func<Exception> failure = PerformWithDialog(window, "BrimeTro.Plugin.DocumentForm.RejectOBTELIXPortal", "RejectDocumentForm", form =>
					{
						PluginClient.Find<System.Windows.Forms.TextBox>(form, "_TextBoxComment").Text = "Wrong addressee";
						form.DialogResult = System.Windows.Forms.DialogResult.OK;
					});
					WaitForJob(failure, () => portal.Messages("DEP-3").Length > 0);

					var ack = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(portal.Messages("DEP-3").Single().ToString())));
					Assert.Equal(Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Ack_type.Rejected, ack.Acknowledgement.ack_type);
					Assert.Equal("MSG-88", ack.Acknowledgement.msg_id);
					Assert.Equal("33333333", ack.to_org_id);
					Assert.Contains("Wrong addressee", portal.Messages("DEP-3").Single().ToString());
				}
				finally
				{
					undo();
					// The form closes itself once the rejection is sent.
					if (!_Client.OnUi(() => window.Form.IsDisposed))
						_Client.OnUi(() => window.Form.Close());
				}
			}
		}

		// The portal settings' password (PortalOBTELIXForm, FirstStartInitialization): scrambled with the module's public key and stored on
		// the department, encrypted by the server.
		[Fact]
		public void ThePortalPasswordSetIsStoredOnTheDepartment()
		{
			DS.OID department = OIDs.NewOID();
			using (var businessLogic = (Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
				businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, "Portal bank " + Guid.NewGuid().ToString("N"));
			byte[] password = Encoding.UTF8.GetBytes("portal-secret");

			using (var portal = (IPortal)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("BrimeTro", typeof(IPortal).ToString()))
			{
				using (var rsa = (System.Security.Cryptography.RSACryptoServiceProvider)System.Security.Cryptography.RSA.Create(portal.ScramblingAlgorithmName))
				{
					rsa.FromXmlString(portal.ScramblingKeyXmlString);
					portal.ScrambledPassword = rsa.Encrypt(password, false);
				}
				portal.ApplyPasswordToDepartment(department);
			}

			DS.ObjectProperty stored = Data.GetProperties(department, ExternalModule.Schema.PortalSettings.Attributes.SystemPassword.Tag)[0];
			Assert.True(DS.TPropertyTagExtensions.IsEquals(stored.PropertyTag, ExternalModule.Schema.PortalSettings.Attributes.SystemPassword.Tag));
			Assert.NotEmpty(stored.Value.GetbinVal());
			Assert.NotEqual(password, stored.Value.GetbinVal());
		}

		// The portal settings' "validate and connect" (PortalOBTELIXForm on the department's window): the module's connection check asks
		// the OBTELIX portal's stand-in for the department's messages and sets the address book's and documents' load dates with no error.
		[Fact]
		public void ValidateAndConnectChecksThePortalAndSetsTheLoadDates()
		{
			using (var portal = new OBTELIXPortal.PortalServer())
			{
				DS.OID department = OIDs.NewOID();
				using (var businessLogic = (Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
					businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, "Checked bank " + Guid.NewGuid().ToString("N"));
				Data.SetProperties(department, new[] {
					ObjectPropertyBuilder.Create(portal.Url, ExternalModule.Schema.PortalSettings.Attributes.URL.Tag),
					ObjectPropertyBuilder.Create("SYS-1", ExternalModule.Schema.PortalSettings.Attributes.SystemID.Tag),
					ObjectPropertyBuilder.Create("11111111", ExternalModule.Schema.PortalSettings.Attributes.FromOrgId.Tag),
					ObjectPropertyBuilder.Create("DEP-1", ExternalModule.Schema.PortalSettings.Attributes.FromDepartment.Tag),
					ObjectPropertyBuilder.Create(true, ExternalModule.Schema.PortalSettings.Attributes.IntegrationEnabled.Tag),
					ObjectPropertyBuilder.Create(new byte[] { 1 }, ExternalModule.Schema.PortalSettings.Attributes.SystemPassword.Tag) });
				IWindowForm window = Open(department);
				try
				{
					Func<Exception> failure = _Client.BeginOnUi(() => PluginClient.Find<System.Windows.Forms.Button>(
						PluginClient.ShowPage(window, "PortalOBTELIXForm"), "_ButtonValidateAndConnect").PerformClick());
					var tags = new[] { ExternalModule.Schema.PortalSettings.Attributes.LastAddressBookUpdateDate.Tag, ExternalModule.Schema.PortalSettings.Attributes.LastDocumentsLoadDate.Tag,
						ExternalModule.Schema.PortalSettings.Attributes.LastAddressBookUpdateStatus.Tag, ExternalModule.Schema.PortalSettings.Attributes.LastDocumentLoadStatus.Tag };
					PluginClient.WaitUntil(60, () => failure() != null || DS.TPropertyTagExtensions.IsEquals(Data.GetProperties(department, tags)[1].PropertyTag, tags[1]));
					Assert.Null(failure());
					Assert.Empty(_Client.TakeShownErrors());
					DS.ObjectProperty[] state = Data.GetProperties(department, tags);
					for (int i = 0; i < tags.Length; i++)
						Assert.Equal(i < 2, DS.TPropertyTagExtensions.IsEquals(state[i].PropertyTag, tags[i]));
				}
				finally
				{
					_Client.OnUi(() => window.Form.Close());
				}
			}
		}

		// "Send XML by mail" (MailingPhantomForm, on the Mailing page that 112's MessagesContainerForm holds): the user clicks the
		// command's button, chooses the contact, and saves the mail that opens; the mail carries the letter's XML for the contact, hangs
		// below the letter's Mailing, and the letter gets its sent record.
		[Fact]
		public void SendingTheXmlByMailMakesAMailWithItAndASentRecord()
		{
			using (var portal = new OBTELIXPortal.PortalServer())
			{
				Action undo = ClerkOfPortalDepartment(portal);
				DS.OID letter = Letter("Sent by mail", "order.txt");
				DS.OID correspondent = Data.GetProperties(letter, Correspondents)[0].Value.GetMVoidVal()[0];
				Data.SetProperties(correspondent, new[] { ObjectPropertyBuilder.Create("66666666", ExternalModule.Schema.CorrespondentOBTELIX.Attributes.IdHost.Tag) });
				Data.CreateObject(correspondent, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS,
					ObjectPropertyBuilder.Create("Office of the sixth bank", ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create("DEP-6", ExternalModule.Schema.ContactOBTELIX.Attributes.IdMailbox.Tag));
				IWindowForm window = Open(letter);
				IWindowForm mail = null;
				try
				{
					_Client.OnUi(() => ShowDocumentForm(window, "Dravodor.JalmeZo.EDMS.Plugins.Mailing.MessagesContainerForm"));
					Func<Exception> failure = _Client.BeginOnUi(() => PluginClient.FindItem(window.Form, "SEND_OBTELIX_XML_LETTER").PerformClick());
					var dialog = _Client.WaitForForm(f => f.Visible && f.GetType().Name == "SelectKorrespondentsForm", 60, failure);
					_Client.OnUi(() =>
					{
						PluginClient.Find<System.Windows.Forms.ListView>(dialog, "_ListViewContacts").Items[0].Checked = true;
						dialog.DialogResult = System.Windows.Forms.DialogResult.OK;
					});
					mail = (IWindowForm)_Client.WaitForForm(f => f.Visible && MailForm(f) != null, 60, failure);
					_Client.WaitForWindow(mail);
					// The user looks at the mail's page (its body loads as it shows), then saves the mail.
					var mailForm = (Dravodor.JalmeZo.Messaging.Plugin.BaseMailForm)_Client.OnUi(() => MailForm(mail.Form));
					_Client.OnUi(() =>
					{
						System.Windows.Forms.Control page = mailForm;
						while (!(page is System.Windows.Forms.TabPage)) page = page.Parent;
						((System.Windows.Forms.TabControl)page.Parent).SelectedTab = (System.Windows.Forms.TabPage)page;
					});
					PluginClient.WaitUntil(30, () => _Client.OnUi(() => mailForm.BodyControl.ReadyState == Dravodor.JalmeZo.Messaging.Plugin.Interfaces.ReadyState.Complete));
					_Client.PerformWhenEnabled(mail, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionSaveObject);
					PluginClient.WaitUntil(60, () => failure() != null || Data.GetChildren(letter, ExternalModule.Schema.Document.Attributes.Acknowledgements.Tag).Length > 0);
					Assert.Null(failure());
					Assert.Empty(_Client.TakeShownErrors());

					DS.OID sent = Data.GetChildren(letter, ObjectWithMailing.Attributes.Mailing.Tag).Single();
					DS.OID file = Data.GetChildren(sent, Message.PR_MESSAGE_ATTACHMENTS).Single();
					byte[] xml;
					using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read))
						xml = stream.ReadData((int)stream.Size);
					var header = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header.Deserialize(new MemoryStream(xml));
					Assert.Equal("66666666", header.to_org_id);
					Assert.Equal("DEP-6", header.to_department);
					Assert.Equal("Sent by mail", header.Document.annotation);
					DS.OID record = Data.GetChildren(letter, ExternalModule.Schema.Document.Attributes.Acknowledgements.Tag).Single();
					Assert.Equal(header.msg_id, Data.GetProperties(record, ExternalModule.Schema.Acknowledgement.Attributes.Msg_id.Tag)[0].Value.GetstrVal());
				}
				finally
				{
					undo();
					if (mail != null) _Client.OnUi(() => mail.Form.Close());
					_Client.OnUi(() => window.Form.Close());
				}
			}
		}

		// Import (224's XML/XMLImporter, which the registration folder's "import document from XML file" runs on the file the user
		// chooses): an XML the OBTELIX portal's stand-in holds for the clerk's department becomes a document in the department's
		// registration folder.
		[Fact]
		public void AnXmlFromThePortalBecomesADocumentOfTheRegistrationFolder()
		{
			using (var portal = new OBTELIXPortal.PortalServer())
			{
				Action undo = ClerkOfPortalDepartment(portal);
				DS.OID department = Data.GetProperties(_Client.Session.Session.AccessControlManager.CurrentUserOID, BL.Employee.Attributes.Department.Tag)[0].Value.GetoidVal();
				DS.OID folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.ToRegistrationFolder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("For registration", ObjectsSchema.PropertyTags.DisplayName));
				Data.SetProperties(department, new[] { ObjectPropertyBuilder.Create(folder, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.InboxFolderForRegistration) });
				Directory.CreateDirectory(_Folder);
				try
				{
					// Another organisation's letter to this department, left on the portal.
					using (var manager = (IDocumentManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("BrimeTro", typeof(IDocumentManager).FullName))
						portal.Leave(System.Xml.Linq.XElement.Load((string)Plugin.Call(Plugin.Create("BrimeTro.Plugin.XML.XMLCreator"), "CreateXMLFile", _Folder, Letter("From the portal", "scan.txt"), manager, "11111111", "DEP-1")));
					string file = Path.Combine(_Folder, "received.xml");
					portal.Messages("DEP-1").Single().Save(file);

					object importer = Plugin.Assembly.GetType("BrimeTro.Plugin.XML.XMLImporter", true).GetConstructor(
						System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new[] { typeof(Dravodor.JalmeZo.ApplicationServer.ISession) }, null)
						.Invoke(new object[] { _Client.Session.Session });
					Plugin.Call(importer, "ImportFromFile", file);

					DS.OID document = Data.GetChildren(folder, BL.Folder.Attributes.Documents.Tag).Single();
					Assert.Equal("From the portal", Data.GetProperties(document, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT)[0].Value.GetstrVal());
				}
				finally
				{
					undo();
					Directory.Delete(_Folder, true);
				}
			}
		}

		// The documents' loading task, run by the server's task manager (as the registration folder's "load documents from OBTELIX"
		// asks it): the letter the portal holds for a department with the integration on becomes a document of its registration folder
		// and leaves the portal; the department's load status tells no error.
		[Fact]
		public void TheDocumentsLoadingTaskTakesThePortalsLetterIntoTheRegistrationFolder()
		{
			using (var portal = new OBTELIXPortal.PortalServer())
			{
				Action undo = ClerkOfPortalDepartment(portal);
				DS.OID department = Data.GetProperties(_Client.Session.Session.AccessControlManager.CurrentUserOID, BL.Employee.Attributes.Department.Tag)[0].Value.GetoidVal();
				DS.OID folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.Schema.Folders.ToRegistrationFolder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("For registration", ObjectsSchema.PropertyTags.DisplayName));
				Data.SetProperties(department, new[] { ObjectPropertyBuilder.Create(folder, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.InboxFolderForRegistration),
					ObjectPropertyBuilder.Create(true, ExternalModule.Schema.PortalSettings.Attributes.IntegrationEnabled.Tag) });
				Directory.CreateDirectory(_Folder);
				try
				{
					using (var manager = (IDocumentManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("BrimeTro", typeof(IDocumentManager).FullName))
						portal.Leave(System.Xml.Linq.XElement.Load((string)Plugin.Call(Plugin.Create("BrimeTro.Plugin.XML.XMLCreator"), "CreateXMLFile", _Folder, Letter("Loaded from the portal", "scan.txt"), manager, "11111111", "DEP-1")));

					// Asked again until it has run for the department: the server lists a new department among all departments (which the
					// task goes through) only a while after it is made.
					var tags = new[] { ExternalModule.Schema.PortalSettings.Attributes.LastDocumentsLoadDate.Tag, ExternalModule.Schema.PortalSettings.Attributes.LastDocumentLoadStatus.Tag };
					var asked = DateTime.MinValue;
					PluginClient.WaitUntil(420, () =>
					{
						if (DS.TPropertyTagExtensions.IsEquals(Data.GetProperties(department, tags)[0].PropertyTag, tags[0])) return true;
						if (DateTime.UtcNow - asked > TimeSpan.FromSeconds(10))
						{
							_Client.Session.Session.TaskManager.ExecuteTask(ExternalModule.Schema.Tasks.DocumentLoadTask);
							asked = DateTime.UtcNow;
						}
						return false;
					}, () => _Client.Server.Output);

					DS.ObjectProperty status = Data.GetProperties(department, tags)[1];
					Assert.False(DS.TPropertyTagExtensions.IsEquals(status.PropertyTag, tags[1]), DS.TPropertyTagExtensions.IsEquals(status.PropertyTag, tags[1]) ? status.Value.GetstrVal() : null);
					DS.OID document = Data.GetChildren(folder, BL.Folder.Attributes.Documents.Tag).Single();
					Assert.Equal("Loaded from the portal", Data.GetProperties(document, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT)[0].Value.GetstrVal());
					Assert.Empty(portal.Messages("DEP-1"));
				}
				finally
				{
					Data.SetProperties(department, new[] { ObjectPropertyBuilder.Create(false, ExternalModule.Schema.PortalSettings.Attributes.IntegrationEnabled.Tag) });
					undo();
					Directory.Delete(_Folder, true);
				}
			}
		}

		// "Send XML by mail" rests on the letter's Mailing page: the mailing forms (075's, 112's, 224's phantom) attach to the "Mailing"
		// container of "Object with Mailing" (003's ObjectWithMailing), which the server's schema now gives that category; 112's form
		// takes the place of 075's (its form info overrides it).
		[Fact]
		public void ALetterWithMailingShowsItsMailingPage()
		{
			IWindowForm window = Open(Letter("Mailing", "order.txt"));
			try
			{
				Assert.Contains("Dravodor.JalmeZo.EDMS.Plugins.Mailing.MessagesContainerForm", _Client.OnUi(() =>
					window.Form.Controls.Find("PreviewInplaseContainerForm", true).Where(f => f.Parent.Text == "Mailing").Select(f => f.GetType().FullName).ToArray()));
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}
	}
}
