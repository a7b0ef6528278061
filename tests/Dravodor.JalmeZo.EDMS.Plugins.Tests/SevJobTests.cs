using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using SevExchange;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using MessagingSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Signatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EDMSTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using SEVSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using ACLRights = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    // SEV, the government exchange of documents, through 112's SEV cards and the "EDMS" module (034, with 135's packets), its stand-in
    // (stubs/SevExchange) at the URL of the department's SEV settings: a registrar's outgoing letter sent from its SEV page, a letter
    // SEV holds for the department taken in by the module's SEV task and rejected on its card, the department's SEV password set on its
    // card, and an NPA document's card. 134, 040 and 034 run in the server's embedded loader (RoutingClient).
    public class SevJobTests : IClassFixture<RoutingClient>
    {
        const string SevPage = "Dravodor.JalmeZo.EDMS.Plugins.SEV.SEVForm";
        static readonly DS.OID Registers = OIDs.FromString("000000006A5CC072C96A4B689929D3D956180E82");
        static readonly DS.OID RegistrationFolder = OIDs.FromString("00000004560C59E39AD44546826A9F75922AE794");

        readonly RoutingClient _Client;

        public SevJobTests(RoutingClient client)
        {
            _Client = client;
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        DS.OID Create(DS.OID category, string name)
        {
            return Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
        }

        /// <summary>A department connected to SEV at the stand-in's URL as the given organisation, with its registration folder.</summary>
        DS.OID MakeSevDepartment(SevService sev, string orgID, out DS.OID registrationFolder)
        {
            DS.OID department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(Unique("Chancellery"), ObjectsSchema.PropertyTags.DisplayName));
            registrationFolder = Create(RegistrationFolder, Unique("For registration"));
            Data.SetProperties(department, ObjectPropertyBuilder.Create(true, SEVSchema.Integration.IntegrationEnabled.Tag),
                ObjectPropertyBuilder.Create(sev.Url, SEVSchema.Integration.URL.Tag), ObjectPropertyBuilder.Create(orgID, SEVSchema.Integration.FromOrgId.Tag),
                ObjectPropertyBuilder.Create("Our ministry", SEVSchema.Integration.FromOrgName.Tag), ObjectPropertyBuilder.Create("SYS-" + orgID, SEVSchema.Integration.SystemID.Tag),
                ObjectPropertyBuilder.Create(registrationFolder, EDMSTags.Department_EDMS.InboxFolderForRegistration));
            return department;
        }

        /// <summary>An employee of the department, in the Registers group, who logs in with the given password.</summary>
        string MakeRegistrar(DS.OID department, out DS.OID user)
        {
            string login = "registrar" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var users = _Client.Session.Session.AccessControlManager.UserManagment;
            user = users.Create(new UserInfo { Login = login, FullName = "Registrar " + login });
            using (var changer = users.ChangePassword(user))
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(changer.ScramblingKeyXmlString);
                changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-3"), false);
            }
            Data.SetProperties(user, ObjectPropertyBuilder.Create(BL.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
            Data.AddChild(user, BL.Employee.Attributes.Department.Tag, department);
            _Client.Session.Session.AccessControlManager.GroupManagment.AddUsers(Registers, user);
            return login;
        }

        /// <summary>An outgoing letter to a correspondent whose SEV code is the given organisation, with a file, signed by the author where asked.</summary>
        DS.OID MakeLetter(DS.OID author, string toOrgID, bool signed)
        {
            DS.OID correspondent = Create(BL.Folder.Category.OID, "Ministry " + toOrgID);
            Data.SetProperties(correspondent, ObjectPropertyBuilder.Create(toOrgID, SEVSchema.Correspondent.OrganizationId.Tag));
            DS.OID letter = Create(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_OutgoingLetter.CategoryId, Unique("On the supply of paper"));
            Data.AddChild(letter, EDMSTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS, correspondent);
            DS.OID file = Data.CreateObject(letter, MessagingSchema.Message.PR_MESSAGE_ATTACHMENTS,
                ObjectPropertyBuilder.Create(MessagingSchema.Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("letter.txt", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("letter.txt", MessagingSchema.Attachment.PR_ATTACH_LONG_FILENAME));
            using (Stream body = Data.UpdateBinaryStream(file, MessagingSchema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
                body.Write(Encoding.UTF8.GetBytes("Please supply the paper."), 0, 24);
            if (signed)
                Data.CreateObject(file, Signatures.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag,
                    ObjectPropertyBuilder.Create(Signatures.DigitalSignature.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create(new byte[] { 48, 3, 2, 1, 1 }, Signatures.DigitalSignature.Attributes.Signature.Tag),
                    ObjectPropertyBuilder.Create(author, Signatures.DigitalSignature.Attributes.SignatureAuthor.Tag));
            Data.AccessControlManager.SetACL(letter, author, ACLRights.AllAllowed, ACLRights.Fields.All);
            return letter;
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control control in Descendants(child)) yield return control;
            }
        }

        /// <summary>A text of the plug-in's resources (as its forms show it).</summary>
        static string PluginText(string resources, string name)
        {
            var plugin = AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == "Dravodor.JalmeZo.EDMS.Plugins");
            return new System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins." + resources, plugin).GetString(name);
        }

        /// <summary>Opens the object's window for the user and runs the test's part on it, closing both afterwards.</summary>
        void InWindow(string login, DS.OID objectOID, Action<JalmeZoSession, IWindowForm> job)
        {
            JalmeZoSession session = login == null ? _Client.Session : _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, "Secret-3")));
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => session.ViewSite.CreateFormManager().OpenForm(session, null, objectOID, null, true));
                _Client.WaitForWindow(window);
                job(session, window);
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (window != null) window.Form.Close();
                    if (login != null) session.Dispose();
                });
            }
        }

        /// <summary>Brings the window's inplace form of the given unique name to the front (its tab), as the user clicks it, until the
        /// window has activated it. A tab's form is activated as the tab is first shown or painted; on a loaded machine the first tab's
        /// late paint can activate that tab's form after ours, and clicking the selected tab again does nothing, so, as the user does,
        /// another tab is clicked and then ours again.</summary>
        object Page(IWindowForm window, string formUniqueName)
        {
            var container = ((IDefaultWindowForm)window).InplaceFormCollectionContainer;
            var view = _Client.OnUi(() => container.Cast<IInplaceFormView>().Single(v => v.FormUniqueName == formUniqueName));
            Func<bool> active = () => container.ActiveFormViews != null && container.ActiveFormViews.Any(v => v.FormUniqueName == formUniqueName);
            PluginClient.WaitUntil(30, () => _Client.OnUi(() =>
            {
                Control tab = view.InplaceForm.Control;
                while (tab != null && !(tab is TabPage)) tab = tab.Parent;
                if (active() || tab == null || tab.Parent == null) return true;
                var tabs = (TabControl)tab.Parent;
                if (tabs.SelectedTab == tab) tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => p != tab);
                tabs.SelectedTab = (TabPage)tab;
                tab.Refresh();
                return active();
            }), () => _Client.OnUi(() => string.Join(", ", (container.ActiveFormViews ?? new IInplaceFormView[0]).Select(v => v.FormUniqueName))));
            return _Client.OnUi(() => (object)view.InplaceForm);
        }

        /// <summary>Runs the command as its button does (it shows modal dialogs: it runs on without waiting), until it ends.</summary>
        void Run(IActionManager actions, string action, Action<Func<Exception>> dialogs)
        {
            PluginClient.WaitUntil(60, () => _Client.OnUi(() => actions.FindFUISAction(action) != null && actions.FindFUISAction(action).Enabled),
                () => _Client.OnUi(() => string.Join(", ", actions.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
            var done = false;
            var failure = _Client.BeginOnUi(() => { actions.FindFUISAction(action).Do(); done = true; });
            dialogs(failure);
            PluginClient.WaitUntil(120, () => done || failure() != null, () => string.Join("\n", _Client.TakeShownErrors()));
            Assert.Null(failure());
            string[] errors = _Client.TakeShownErrors();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        /// <summary>The commands of a page: its own where it has them, else its window's.</summary>
        static IActionManager Commands(IWindowForm window, object page)
        {
            var host = page as IActionManagerHost;
            return host != null && host.ActionManager != null ? host.ActionManager : PluginClient.CommandsOf(window).ActionManager;
        }

        /// <summary>Waits for the plug-in's dialog (of the given type name), does what the user does in it and clicks its OK.</summary>
        void Answer(Func<Exception> failure, string type, Action<Form> fill)
        {
            Form dialog = _Client.WaitForForm(f => f.Visible && f.GetType().Name == type, 60, failure);
            _Client.OnUi(() =>
            {
                fill(dialog);
                var ok = dialog.Controls.Find("_ButtonOK", true).OfType<Button>().FirstOrDefault() ?? (Button)dialog.AcceptButton;
                ok.PerformClick();
            });
        }

        [Fact]
        public void AReadyLetterIsSentToSevWhichKeepsItsPacketAndTheLetterShowsItsReceipt()
        {
            using (var sev = new SevService())
            {
                DS.OID folder, user;
                string login = MakeRegistrar(MakeSevDepartment(sev, "ORG-1", out folder), out user);
                DS.OID letter = MakeLetter(user, "ORG-2", true);

                InWindow(login, letter, (session, window) =>
                {
                    var page = Page(window, SevPage);
                    // Send to SEV: the registrar sends it at once (not through the queue) with the signature offered.
                    Run(((IActionManagerHost)page).ActionManager, "SendToSEV", failure => Answer(failure, "SendToSEVForm2", dialog =>
                    {
                        Assert.Single(PluginClient.Find<ListView>(dialog, "_ListViewSignatures").CheckedItems.Cast<ListViewItem>());
                        PluginClient.Find<CheckBox>(dialog, "_CheckBoxSendWithQueue").Checked = false;
                    }));
                    Assert.Contains(_Client.TakeShownMessages(), m => m.Contains(PluginText("Mailing.Resources", "SendToSEVServiceDone")));

                    // SEV keeps the letter's packet, from our organisation to the correspondent's, with its file and signature.
                    var packet = Assert.Single(sev.Packets).Header;
                    Assert.Equal("ORG-1", packet.from_org_id);
                    Assert.Equal("ORG-2", packet.to_org_id);
                    Assert.Equal("letter.txt", Assert.Single(packet.Document.DocTransfer).description);
                    Assert.Equal("Please supply the paper.", Encoding.UTF8.GetString(packet.Document.DocTransfer[0].Value));
                    Assert.Single(packet.Expansion.StaticExpansion.DigitalSignatures);
                    // The letter's record of the packet took SEV's receipt: delivered, which its SEV page lists.
                    DS.OID record = Assert.Single(Data.GetChildren(letter, SEVSchema.OutgoingLetterExt.Attributes.Acknowledgements.Tag));
                    Assert.True(OIDs.Equals(SEVSchema.AcknowledgementDelivered.Category.ID, Data.CategoriesManager.GetObjectCategory(record)));
                    Assert.Equal(packet.msg_id, Data.GetProperties(record, SEVSchema.Acknowledgement.Attributes.Msg_id.Tag)[0].Value.GetstrVal());
                    // Refreshed as a user refreshes it again: a load the page began on its own (the letter's save, the receipt's
                    // change) may end after the refresh's and show the list as it was before the receipt.
                    Func<string> rows = () => _Client.OnUi(() => string.Join("\n", Descendants(((IObjectContainerInplaceForm)page).ObjectContainerView.Control).OfType<DataGridView>().First()
                        .Rows.Cast<DataGridViewRow>().Select(r => string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value))))));
                    int polls = 0;
                    PluginClient.WaitUntil(30, () =>
                    {
                        if (polls++ % 25 == 0) _Client.OnUi(() => ((IObjectContainerInplaceForm)page).Reload());
                        return rows().Contains(Data.GetObjectDisplayName(record));
                    }, rows);
                });
            }
        }

        [Fact]
        public void ALetterWithAnUnsignedFileIsNotSentAndItsSevPageSaysWhy()
        {
            using (var sev = new SevService())
            {
                DS.OID folder, user;
                string login = MakeRegistrar(MakeSevDepartment(sev, "ORG-3", out folder), out user);
                DS.OID letter = MakeLetter(user, "ORG-4", false);

                InWindow(login, letter, (session, window) =>
                {
                    Run(((IActionManagerHost)Page(window, SevPage)).ActionManager, "SendToSEV", failure => { });
                    Assert.Contains(_Client.TakeShownMessages(), m => m.Contains("These files of the document carry no digital signature: letter.txt"));
                    Assert.DoesNotContain(_Client.OpenForms(), f => f.GetType().Name == "SendToSEVForm2");
                });
                Assert.Empty(sev.Packets);
                Assert.Empty(Data.GetChildren(letter, SEVSchema.OutgoingLetterExt.Attributes.Acknowledgements.Tag) ?? new DS.OID[0]);
            }
        }
            [Fact]
        public void ALetterSevHoldsForTheDepartmentIsTakenInByItsTaskAndItsRejectionIsSentBack()
        {
            using (var sev = new SevService())
            {
                DS.OID folder, user;
                string login = MakeRegistrar(MakeSevDepartment(sev, "ORG-5", out folder), out user);
                Data.AccessControlManager.SetACL(folder, user, ACLRights.AllAllowed, ACLRights.Fields.All);
                // Another organisation's letter, with its file, which SEV holds for ours.
                var sent = new Header("ORG-6", "Their ministry", "SYS-6") { to_org_id = "ORG-5", to_organization = "Our ministry" };
                new DocumentPreparer(sent).PrepareDocument("1.0");
                sent.Document.type = DocType.Outgoing;
                sent.Document.annotation = "On the supply of paper";
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(file, "Please supply the paper.");
                sent.Document.AddFiles(new[] { file });
                File.Delete(file);
                using (var xml = new MemoryStream())
                {
                    using (var writer = new StreamWriter(xml, new UTF8Encoding(false)))
                        sent.Serialize(writer);
                    sev.HandIn(Encoding.UTF8.GetString(xml.ToArray()));
                }

                // The module's SEV task (as the client's task command runs it) takes the letter in, in the department's registration
                // folder, and tells SEV it was delivered.
                _Client.Session.Session.TaskManager.ExecuteTask(SEVSchema.Task.TaskID);
                PluginClient.WaitUntil(60, () => sev.Packets.Any(p => p.Header.Acknowledgement != null), () => _Client.Server.Output);
                DS.OID letter = Assert.Single(Data.GetChildren(folder, BL.Folder.Attributes.Documents.Tag));
                Assert.True(OIDs.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_IncomingLetter.CategoryId, Data.CategoriesManager.GetObjectCategory(letter)));
                Assert.Equal(sent.msg_id, Data.GetProperties(letter, SEVSchema.IncomingLetterExt.Attributes.msg_id.Tag)[0].Value.GetstrVal());
                Assert.Single(Data.GetChildren(letter, MessagingSchema.Message.PR_MESSAGE_ATTACHMENTS));
                var delivered = Assert.Single(sev.Packets, p => p.Header.Acknowledgement != null).Header;
                Assert.Equal("ORG-6", delivered.to_org_id);
                Assert.Equal(Ack_type.Delivered, delivered.Acknowledgement.ack_type);

                // The registrar rejects it on its SEV page, giving the reason.
                InWindow(login, letter, (session, window) =>
                {
                    object page = Page(window, "Dravodor.JalmeZo.EDMS.Plugins.SEV.SEVIncomingForm");
                    Run(Commands(window, page), "RejectSEV", failure => Answer(failure, "RejectDocumentForm",
                        dialog => PluginClient.Find<TextBox>(dialog, "_TextBoxComment").Text = "Not ours"));
                });
                var rejection = sev.Packets.Select(p => p.Header).Last();
                Assert.Equal(Ack_type.Rejected, rejection.Acknowledgement.ack_type);
                Assert.Equal(sent.msg_id, rejection.Acknowledgement.msg_id);
                Assert.Equal("Not ours", rejection.Acknowledgement.AckResult[0].errortext);
                Assert.Equal("ORG-6", rejection.to_org_id);
            }
        }

        [Fact]
        public void TheSevPasswordSetOnTheDepartmentsCardIsTheOneTheModuleGivesSev()
        {
            using (var sev = new SevService())
            {
                DS.OID folder;
                DS.OID department = MakeSevDepartment(sev, "ORG-7", out folder);
                // The administrator types the department's SEV password on its SEV page and saves the department.
                InWindow(null, department, (session, window) =>
                {
                    var page = _Client.OnUi(() => PluginClient.ShowPage(window, "SEVDepartmentForm"));
                    _Client.OnUi(() => PluginClient.Find<TextBox>(page, "_TextBoxPass").Text = "Pa55-word");
                    _Client.PerformWhenEnabled(window, "ActionSaveObject");
                    PluginClient.WaitUntil(30, () => Tags.Equals(Data.GetProperties(department, SEVSchema.Integration.SystemPassword.Tag)[0].PropertyTag, SEVSchema.Integration.SystemPassword.Tag));
                });
                // The password is kept encrypted, and the module's SEV task gives it to SEV as it asks for the department's letters.
                Assert.NotEqual(Encoding.UTF8.GetBytes("Pa55-word"), Data.GetProperties(department, SEVSchema.Integration.SystemPassword.Tag)[0].Value.GetbinVal());
                _Client.Session.Session.TaskManager.ExecuteTask(SEVSchema.Task.TaskID);
                PluginClient.WaitUntil(60, () => sev.Requests.Length > 0, () => _Client.Server.Output);
                Assert.Contains("GET /receive?org=ORG-7 system=SYS-ORG-7 password=Pa55-word", sev.Requests);
            }
        }

        [Fact]
        public void TheChildModeTickedSavedAndUntickedAgainOnTheDepartmentsSevPageIsSavedUnticked()
        {
            using (var sev = new SevService())
            {
                DS.OID folder;
                DS.OID department = MakeSevDepartment(sev, "ORG-9", out folder);
                Func<bool?> stored = () =>
                {
                    var value = Data.GetProperties(department, SEVSchema.Integration.Child_NPA_Organization.Tag)[0];
                    return Tags.Equals(value.PropertyTag, SEVSchema.Integration.Child_NPA_Organization.Tag) ? value.Value.GetbVal() : (bool?)null;
                };
                // The administrator ticks the child organisation mode on the department's SEV page and saves, then unticks it and saves again.
                InWindow(null, department, (session, window) =>
                {
                    var page = _Client.OnUi(() => PluginClient.ShowPage(window, "SEVDepartmentForm"));
                    var childMode = _Client.OnUi(() => PluginClient.Find<CheckBox>(page, "_CheckBoxChildOrgMode"));
                    _Client.OnUi(() => childMode.Checked = true);
                    _Client.PerformWhenEnabled(window, "ActionSaveObject");
                    PluginClient.WaitUntil(30, () => stored() == true);
                    _Client.OnUi(() => childMode.Checked = false);
                    _Client.PerformWhenEnabled(window, "ActionSaveObject");
                    PluginClient.WaitUntil(30, () => stored() == false, () => "stored: " + stored());
                });
            }
        }

        [Fact]
        public void AnNpaDocumentsCardClosesItsStageExtendsItsTermAndRevokesIt()
        {
            using (var sev = new SevService())
            {
                DS.OID folder, user;
                string login = MakeRegistrar(MakeSevDepartment(sev, "ORG-8", out folder), out user);
                DS.OID type = Create(BL.Folder.Category.OID, "Resolution");
                Data.SetProperties(type, ObjectPropertyBuilder.Create("RES", SEVSchema.Correspondent.OrganizationId.Tag));
                // A project in its approval stage, activated (its URN given) as SEV's NPA service registered it.
                DS.OID npa = Create(SEVSchema.NPADocument.Category.ID, Unique("On the paper standards"));
                string guid = Guid.NewGuid().ToString().ToUpper();
                Data.SetProperties(npa, ObjectPropertyBuilder.Create(guid, SEVSchema.NPADocument.Attributes.NPAGuid.Tag),
                    ObjectPropertyBuilder.Create(1, SEVSchema.NPADocument.Attributes.NPAStage.Tag), ObjectPropertyBuilder.Create("URN-8", SEVSchema.NPADocument.Attributes.URN.Tag),
                    ObjectPropertyBuilder.Create("Paper standards", SEVSchema.NPADocument.Attributes.DocumentName.Tag), ObjectPropertyBuilder.Create(type, SEVSchema.NPADocument.Attributes.ProjectType.Tag));
                Data.AccessControlManager.SetACL(npa, user, ACLRights.AllAllowed, ACLRights.Fields.All);
                Func<LegalActApproval> told = () => sev.Packets.Last().Header.Expansion.LegalAct;

                InWindow(login, npa, (session, window) =>
                {
                    var actions = Commands(window, Page(window, "Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA.NPADocumentForm"));
                    Run(actions, "NPA.Action.CloseStage", failure => Answer(failure, "CloseStageForm", dialog => { }));
                    Assert.Equal("1", told().IsCloseStage);
                    Assert.Equal("1", told().Stage);
                    Assert.Equal(guid, told().GUID);
                    Assert.Equal(2, Data.GetProperties(npa, SEVSchema.NPADocument.Attributes.NPAStage.Tag)[0].Value.GetlVal());

                    Run(actions, "NPA.Action.AddMoreTime", failure => Answer(failure, "SetNewDueDateForm", dialog => { }));
                    Assert.Equal("1", told().IsExtension);
                    Assert.InRange(System.Xml.XmlConvert.ToDateTime(told().ExtensionDate, System.Xml.XmlDateTimeSerializationMode.Local), DateTime.Now.AddHours(23), DateTime.Now.AddHours(25));

                    Run(actions, "NPA.Action.RevokeProject", failure => Answer(failure, "RevokeForm",
                        dialog => PluginClient.Find<TextBox>(dialog, "_TextBoxComment").Text = "Withdrawn"));
                    Assert.Equal("1", told().IsRevoke);
                    Assert.Equal("Withdrawn", told().RevokePurpose);
                    Assert.True(Tags.Equals(Data.GetProperties(npa, SEVSchema.NPADocument.Attributes.RevokeDate.Tag)[0].PropertyTag, SEVSchema.NPADocument.Attributes.RevokeDate.Tag));
                    // The revoked project's card offers its steps no more.
                    PluginClient.WaitUntil(30, () => _Client.OnUi(() => !actions.FindFUISAction("NPA.Action.CloseStage").Enabled));
                });
                Assert.Equal(3, sev.Packets.Length);
                Assert.Equal(3, _Client.TakeShownMessages().Length);
            }
        }
    }
}
