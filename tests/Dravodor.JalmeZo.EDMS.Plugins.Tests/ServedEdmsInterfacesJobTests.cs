using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Dravodor.JalmeZo.ObjectModel.Data;
using Xunit;
using ObjectContainerControl = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.User;
using EDMSTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using ControlFolder = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl;
using Assistants = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    // The "EDMS" module's (034) documents, assistants, control, rights and XML interfaces, through 112's cards as a user works them;
    // 134, 040 and 034 run in the server's embedded loader (RoutingClient).
    public class ServedEdmsInterfacesJobTests : IClassFixture<RoutingClient>
    {
        // 040's executor template (Schemas.Templates.Objects.Employee.Executor.Minimal: the employee's task folders) and base point.
        static readonly DS.OID ExecutorTemplate = OIDs.FromString("000000040D69CE6A31DB4090982779BA914A66E3");
        static readonly DS.OID BasePoint = OIDs.FromString("00000004938A81D2898E46C28B2F65CDBDAD47F6");
        // 134's "JalmeZo.EDMS.Document which can be send for registration".
        static readonly DS.OID CanSendForRegistration = OIDs.FromString("00000004941A6D5701E045C89986CD3EBB9B0F6D");
        // The server's "JalmeZo.System.Messaging.Object with Mailing".
        static readonly DS.OID ObjectWithMailing = OIDs.FromString("000000043804FEA6AD0643DAA735C83E5FA69CA3");
        // 134's "JalmeZo.Business logic.Published folder".
        static readonly DS.OID PublishedFolder = OIDs.FromString("00000004726FB5D585F14D7DB36F3AA2775CF94A");

        readonly RoutingClient _Client;

        public ServedEdmsInterfacesJobTests(RoutingClient client)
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

        DS.OID MakeDepartment()
        {
            return Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(Unique("Office"), ObjectsSchema.PropertyTags.DisplayName));
        }

        /// <summary>An employee of the department, as the program makes them (with the executor's task folders).</summary>
        DS.OID MakeEmployee(DS.OID department, out string login)
        {
            DS.OID user = OIDs.NewOID(0);
            login = "employee" + Guid.NewGuid().ToString("N").Substring(0, 8);
            new Employee(_Client.Session.Session, "Employee " + login, login, "Secret-4", user, department, ExecutorTemplate)
            { CategoryID = BL.Employee.Category.OID, UserOptions = AccountOptions.None }.Validate();
            return user;
        }

        /// <summary>A document or folder type, as the administrator designs it, of the given parents.</summary>
        DS.OID MakeCategory(string name, params DS.OID[] parents)
        {
            return Data.CategoriesManager.CreateCategory(new CategoryDescription
            {
                Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
                CategoryCategoryOID = OIDs.Unspecified, ParentCategoryOIDs = parents,
                Attributes = new[]
                {
                    new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)AttributeFormat.String,
                        OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
                }
            }, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
        }

        DS.OID Folder(DS.OID employee, DS.TPropertyTag folder)
        {
            return Data.GetProperties(employee, new[] { folder })[0].Value.GetoidVal();
        }

        /// <summary>Opens the object's window for the user (the administrator where none is given), runs the job on it and closes it.</summary>
        void InWindow(DS.OID objectOID, Action<IWindowForm> job, string login = null)
        {
            JalmeZoSession session = login == null ? _Client.Session : _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, "Secret-4")));
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => session.ViewSite.CreateFormManager().OpenForm(session, null, objectOID, null, true));
                _Client.WaitForWindow(window);
                job(window);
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

        /// <summary>Brings the window's page of the given form type to the front (its tab), as the user clicks it; its commands.</summary>
        IActionManager Page(IWindowForm window, string formType, bool select = true)
        {
            PluginClient.WaitUntil(30, () => _Client.OnUi(() => ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>().Any(v => v.InplaceForm.GetType().Name == formType)),
                () => _Client.OnUi(() => string.Join(", ", ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>().Select(v => v.InplaceForm.GetType().Name))));
            return _Client.OnUi(() =>
            {
                var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>().First(v => v.InplaceForm.GetType().Name == formType);
                Control tab = view.InplaceForm.Control;
                while (tab != null && !(tab is TabPage)) tab = tab.Parent;
                if (select && tab != null && tab.Parent != null) ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
                var host = view.InplaceForm as IActionManagerHost;
                return host != null && host.ActionManager != null ? host.ActionManager : PluginClient.CommandsOf(window).ActionManager;
            });
        }

        /// <summary>Runs the command, which shows the plug-in's dialog (of the given type name), and clicks the dialog's OK.</summary>
        void PerformInDialog(IActionManager actions, string action, string dialog)
        {
            PluginClient.WaitUntil(30, () => _Client.OnUi(() => actions.FindFUISAction(action) != null && actions.FindFUISAction(action).Enabled),
                () => _Client.OnUi(() => string.Join(", ", actions.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
            bool done = false;
            var failure = _Client.BeginOnUi(() => { actions.FindFUISAction(action).Do(); done = true; });
            Form shown = _Client.WaitForForm(f => f.Visible && f.GetType().Name == dialog, 60, failure);
            _Client.OnUi(() => PluginClient.Find<Button>(shown, "_ButtonOK").PerformClick());
            PluginClient.WaitUntil(60, () => done || failure() != null);
            Assert.Null(failure());
            string[] errors = _Client.TakeShownErrors();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        /// <summary>A text of the plug-in's resources (as its forms show it).</summary>
        static string PluginText(string resources, string name)
        {
            var plugin = AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == "Dravodor.JalmeZo.EDMS.Plugins");
            return new System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins." + resources, plugin).GetString(name);
        }

        /// <summary>Runs the page's command, answering OK to its question (as the user clicks OK in the message box that asks it; the
        /// other boxes, of the jobs run beside it, are left to the fixture). The fixture's watcher answers it: a timer of the test's own
        /// raced the watcher, which closed the box with Cancel first when the machine was loaded, and the command then did nothing.</summary>
        void PerformConfirmed(IActionManager actions, string action, string question)
        {
            _Client.Answer(question, DialogResult.OK);
            try
            {
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => actions.FindFUISAction(action) != null && actions.FindFUISAction(action).Enabled),
                    () => _Client.OnUi(() => string.Join(", ", actions.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
                _Client.OnUi(() => actions.FindFUISAction(action).Do());
            }
            finally
            {
                _Client.Answer(question, null);
            }
            string[] errors = _Client.TakeShownErrors();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        [Fact]
        public void AControlFolderReloadsTheTasksOfItsExecutors()
        {
            string login;
            DS.OID executor = MakeEmployee(MakeDepartment(), out login);
            DS.OID task = Data.CreateObject(Folder(executor, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskInbox),
                BL.Folder.Attributes.Documents.Tag, ObjectPropertyBuilder.Create(BasePoint, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Check the contract"), ObjectsSchema.PropertyTags.DisplayName));
            DS.OID folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(ControlFolder.Category.ID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("On control"), ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(new[] { executor }, ControlFolder.Attributes.Executors.Tag));

            InWindow(folder, window => PerformConfirmed(Page(window, "TaskControlFolderForm"), "TaskControlFolder.Action.ReloadTasks",
                PluginText("Controllable.Resources", "AskReloadTasks")));

            Assert.Equal(new[] { task }, Data.GetChildren(folder, BL.Folder.Attributes.Documents.Tag), OIDs.EqualityComparer.Instance);
        }
    
        [Fact]
        public void StandardRightsAppliedToAFolderReachItsDocumentForTheUsersItIsOpenedTo()
        {
            string login;
            DS.OID reader = MakeEmployee(MakeDepartment(), out login);
            // A kind of shared folder, as the administrator designs it: a published folder with its access list.
            string name = Unique("Shared folder");
            DS.OID type = MakeCategory(name, PublishedFolder, BL.Publication.BasePublication.Category.OID);
            DS.OID folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(new[] { reader }, BL.Publication.BasePublication.Attributes.Access.Tag));
            DS.OID document = Data.CreateObject(folder, BL.Folder.Attributes.Documents.Tag,
                ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("On the supply of paper"), ObjectsSchema.PropertyTags.DisplayName));

            // On the folder's access page the administrator gives the typical permissions to work with documents.
            InWindow(folder, window =>
            {
                Page(window, "FolderAccessForm");
                PerformInDialog(Page(window, "SharingForm", false), "ApplyEDMSRights", "ApplyRightsForm");
            });

            ACL rights = Data.AccessControlManager.GetACL(document, reader);
            Assert.Equal(PermissionState.Allowed, rights.Read);
            Assert.Equal(PermissionState.Allowed, rights.Modify);
            Assert.Equal(PermissionState.Allowed, Data.AccessControlManager.GetACL(folder, reader).CreateChildren);
        }
    
        /// <summary>Clicks the window's Send > (the item), as the user does; what the click shows is the test's.</summary>
        Func<Exception> Send(IWindowForm window, string item)
        {
            // The window's pages looked through (activating a page installs the window's commands for its object).
            _Client.OnUi(() =>
            {
                var tabs = Descendants(window.Form).OfType<TabControl>().First();
                int was = tabs.SelectedIndex;
                tabs.SelectedIndex = tabs.TabCount - 1;
                Application.DoEvents();
                tabs.SelectedIndex = was;
                Application.DoEvents();
            });
            Func<ToolStripItem> menu = () =>
            {
                var send = Descendants(window.Form).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).OfType<ToolStripDropDownItem>().FirstOrDefault(i => i.Name == "SendDocument");
                return send == null ? null : send.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Name == item);
            };
            PluginClient.WaitUntil(30, () => _Client.OnUi(() => menu() != null && menu().Available && menu().Enabled), () => _Client.OnUi(() => string.Join(", ",
                Descendants(window.Form).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).Select(i => i.Name + ((i as ToolStripDropDownItem) == null ? "" :
                    "[" + string.Join(" ", ((ToolStripDropDownItem)i).DropDownItems.Cast<ToolStripItem>().Select(d => d.Name + (d.Available ? "" : "(hidden)") + (d.Enabled ? "" : "(disabled)"))) + "]")))));
            return _Client.BeginOnUi(() => menu().PerformClick());
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control control in Descendants(child)) yield return control;
            }
        }

        [Fact]
        public void AnUnregisteredDocumentSentForRegistrationIsRefusedWithTheCardsMessage()
        {
            string login;
            DS.OID author = MakeEmployee(MakeDepartment(), out login);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(MakeCategory(Unique("Contract"), Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Category.OID, CanSendForRegistration),
                    ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Contract"), ObjectsSchema.PropertyTags.DisplayName));
            string refused = new System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.RouteSendExtension.Resource",
                AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == "Dravodor.JalmeZo.EDMS.Plugins")).GetString("NotSendUnregistration");
            Data.AccessControlManager.SetACL(document, author, ACL.AllAllowed, ACL.Fields.All);
            InWindow(document, window =>
            {
                // Send > For registration: the document is not registered, the card says so and goes no further.
                var sent = Send(window, "SendDocumentForRegistration");
                var shown = new System.Collections.Generic.List<string>();
                PluginClient.WaitUntil(30, () => { shown.AddRange(_Client.TakeShownMessages()); return sent() != null || shown.Any(m => m.Contains(refused)); },
                    () => string.Join("\n", shown.Concat(_Client.TakeShownErrors())));
                Assert.Null(sent());
                Assert.DoesNotContain(_Client.OpenForms(), f => f is Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard.RouteWizard);
                Assert.Empty(_Client.TakeShownErrors());
            }, login);
        }
    
        [Fact]
        public void AnExaminationPointAgreedByItsExecutorReachesHisFinishedTasks()
        {
            string authorLogin, executorLogin;
            DS.OID department = MakeDepartment();
            DS.OID author = MakeEmployee(department, out authorLogin), executor = MakeEmployee(department, out executorLogin);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(RoutesSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Order"), ObjectsSchema.PropertyTags.DisplayName));
            foreach (DS.OID user in new[] { author, executor })
                Data.AccessControlManager.SetACL(document, user, ACL.AllAllowed, ACL.Fields.All);
            // The author sends the document to the executor for examination; the point is among his incoming tasks.
            var point = new RoutePoint { OID = OIDs.NewOID(0), CategoryOID = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category.OID, ExecutorOID = executor, DisplayName = Unique("Examine") };
            JalmeZoSession authorSession = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, authorLogin, "Secret-4")));
            try
            {
                using (var manager = (IRouteManager)authorSession.Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
                {
                    var route = new Route { OID = OIDs.NewOID(0), DisplayName = Unique("Route"), Points = new[] { point } };
                    manager.CreateRoute(document, route);
                    authorSession.Session.ObjectDataManager.SetProperties(point.OID,
                        ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Examination, EDMSTags.CA_Task.EDMS_FIELD_DOC_TYPE));
                    manager.StartRoutes(route.OID);
                }
            }
            finally
            {
                _Client.OnUi(() => authorSession.Dispose());
            }
            DS.OID inbox = Folder(executor, EDMSTags.User_TaskSubsystem.TaskInbox), finished = Folder(executor, EDMSTags.User_TaskSubsystem.TaskInboxFinished);
            PluginClient.WaitUntil(30, () => (Data.GetChildren(inbox, BL.Folder.Attributes.Documents.Tag) ?? new DS.OID[0]).Contains(point.OID, OIDs.EqualityComparer.Instance),
                () => _Client.Server.Output.Substring(Math.Max(0, _Client.Server.Output.Length - 3000)));

            // The executor agrees on the point's card.
            InWindow(point.OID, window =>
            {
                var card = (IActionManagerHost)_Client.OnUi(() => PluginClient.ShowPage(window, "ExecutionExecutorForm"));
                PluginClient.WaitUntil(60, () => _Client.OnUi(() => card.ActionManager.FindFUISAction("RoutePointManagmentInplaceForm.ActionAgree") != null
                    && card.ActionManager.FindFUISAction("RoutePointManagmentInplaceForm.ActionAgree").Enabled),
                    () => _Client.OnUi(() => string.Join(", ", card.ActionManager.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
                _Client.OnUi(() => card.ActionManager.FindFUISAction("RoutePointManagmentInplaceForm.ActionAgree").Do());
                PluginClient.WaitUntil(60, () => (Data.GetChildren(finished, BL.Folder.Attributes.Documents.Tag) ?? new DS.OID[0]).Contains(point.OID, OIDs.EqualityComparer.Instance),
                    () => string.Join("\n", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())));
            }, executorLogin);
            Assert.DoesNotContain(point.OID, Data.GetChildren(inbox, BL.Folder.Attributes.Documents.Tag) ?? new DS.OID[0], OIDs.EqualityComparer.Instance);
            Assert.Empty(_Client.TakeShownErrors());
        }
    
        [Fact]
        public void ADocumentsXmlIsAttachedToANewMailWithItsMessageId()
        {
            DS.OID letter = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(MakeCategory(Unique("Letter with mailing"), Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_OutgoingLetter.CategoryId,
                    ObjectWithMailing), ObjectsSchema.PropertyTags.ObjectCategoryOID));
            // (Without a display name: with one, the new mail's subject is made from 112's Mailing resource AutomaticGenerationMailSubject,
            // whose "{DocInformation}" String.Format refuses, before the module is asked.)
            InWindow(letter, window =>
            {
                // The letter's mailing page: New mail with the document's XML.
                var actions = Page(window, "MessagesContainerForm");
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => actions.FindFUISAction("MessagesContainerForm._ActionNewMailWithXML") != null));
                _Client.OnUi(() => actions.FindFUISAction("MessagesContainerForm._ActionNewMailWithXML").Do());
                string[] errors = _Client.TakeShownErrors();
                Assert.True(errors.Length == 0, string.Join("\n", errors));
                var page = _Client.OnUi(() => ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                    .First(v => v.InplaceForm.GetType().Name == "MessagesContainerForm").InplaceForm);
                var mail = (IObjectHolder)page.GetType().GetProperty("NewMailObject").GetValue(page);
                Assert.NotNull(mail);
                // The new mail carries the exported XML's message id (SEV's packet id of the letter's export).
                string msgId = _Client.OnUi(() => mail[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.Acknowledgement.Attributes.Msg_id.Tag].StringValue);
                Assert.False(string.IsNullOrEmpty(msgId));
                // The new mail's window is left unsaved.
                _Client.OnUi(() =>
                {
                    foreach (var form in _Client.OpenForms().Where(f => f != window.Form && f is IWindowForm).ToArray())
                    {
                        ((IWindowForm)form).Shutdown();
                        form.Dispose();
                    }
                });
            });
        }

        [Fact]
        public void AnInternalMemoIsDeliveredToItsAddressees()
        {
            string login;
            DS.OID department = MakeDepartment();
            DS.OID[] addressees = { MakeEmployee(department, out login), MakeEmployee(department, out login) };
            string name = Unique("On the holidays");
            DS.OID memo = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_OutgoingInternal.CategoryId, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(addressees, EDMSTags.CA_OutgoingInternal.EDMS_FIELD_INTERNAL_EXECUTOR));

            // File > Send on the memo's card, OK in its dialog (a route made and started): each addressee has its task.
            InWindow(memo, window => PerformInDialog(Page(window, "InternalForm"), "InternalForm.ActionSendInternal", "AskSendForm"));

            foreach (DS.OID addressee in addressees)
            {
                DS.OID inbox = Folder(addressee, EDMSTags.User_TaskSubsystem.TaskInbox);
                PluginClient.WaitUntil(30, () => (Data.GetChildren(inbox, BL.Folder.Attributes.Documents.Tag) ?? new DS.OID[0])
                    .Any(task => Data.GetProperties(task, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value.GetstrVal() == name),
                    () => string.Join("\n", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())));
            }
        }

        [Fact]
        public void AnIncomingLetterRegisteredTwiceFromOneCorrespondentShowsTheDuplicate()
        {
            // The administrator has the EDMS library check letters registered twice from one organization.
            Data.SetProperties(Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Objects.LibraryOID,
                ObjectPropertyBuilder.Create(true, Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Attributes.CheckSimilarDocumentsFromOneOrganization.Tag));
            DS.OID correspondent = MakeDepartment(), folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(Unique("Inbox"), ObjectsSchema.PropertyTags.DisplayName));
            string number = Unique("17"), name = Unique("On the supply of paper");
            var date = new DateTime(2026, 3, 2);
            var incoming = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_IncomingLetter.CategoryId;
            DS.OID registered = Data.CreateObject(folder, BL.Folder.Attributes.Documents.Tag, ObjectPropertyBuilder.Create(incoming, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(correspondent, EDMSTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT),
                ObjectPropertyBuilder.Create(number, EDMSTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE),
                ObjectPropertyBuilder.Create(date, EDMSTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE));

            // The same letter entered again in the folder, on a new letter's card (its page shown), and saved.
            IWindowForm window = _Client.OnUi(() =>
            {
                var session = _Client.Session;
                using (var holder = session.OpenObject(folder))
                {
                    Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder letter;
                    var created = session.ViewSite.CreateFormManager().CreateNewForm(holder, holder.Category[BL.Folder.Attributes.Documents.Tag],
                        session.CategoriesManager.GetCategories(new[] { incoming })[0], null, false, out letter);
                    letter[EDMSTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT].OID = correspondent;
                    letter[EDMSTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE].StringValue = number;
                    letter[EDMSTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE].DateValue = date;
                    created.Show();
                    return created;
                }
            });
            try
            {
                _Client.WaitForWindow(window);
                Page(window, "IncomingLetterForm");
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.CommandsOf(window).ActionManager.FindFUISAction(
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionSaveObject)?.Enabled == true));
                var saved = _Client.BeginOnUi(() => PluginClient.Perform(window, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionSaveObject));
                // The card shows the letter already registered; the user leaves it without OK and the letter is not saved twice.
                Form duplicates = _Client.WaitForForm(f => f.Visible && f.GetType().Name == "SelectDubleDocuments", 60, saved);
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => Descendants(duplicates).OfType<DataGridView>().Any(grid =>
                    grid.Rows.Cast<DataGridViewRow>().Any(row => row.Cells.Cast<DataGridViewCell>().Any(cell => Convert.ToString(cell.FormattedValue) == name)))),
                    () => _Client.OnUi(() => PluginClient.Dump(duplicates)));
                _Client.OnUi(() => duplicates.DialogResult = DialogResult.Cancel);
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => !duplicates.Visible));
                Assert.Null(saved());
                Assert.Equal(new[] { registered }, Data.GetChildren(folder, BL.Folder.Attributes.Documents.Tag), OIDs.EqualityComparer.Instance);
            }
            finally
            {
                _Client.OnUi(() => { window.Shutdown(); window.Form.Dispose(); });
            }
        }

        [Fact]
        public void AnAssistantMovesAPointHePreparedOnToItsExecutor()
        {
            string executorLogin, assistantLogin;
            DS.OID department = MakeDepartment();
            DS.OID executor = MakeEmployee(department, out executorLogin), assistant = MakeEmployee(department, out assistantLogin);
            // The administrator names the assistant of the executor among the assistants' records.
            Data.CreateObject(Assistants.AssistantsSystem.ObjectID, Assistants.AssistantsSystem.Attributes.Records.Tag,
                ObjectPropertyBuilder.Create(Assistants.Assistant.Category.ID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(assistant, Assistants.Assistant.Attributes.Assistant.Tag),
                ObjectPropertyBuilder.Create(executor, Assistants.Assistant.Attributes.Employee.Tag));
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(RoutesSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Order"), ObjectsSchema.PropertyTags.DisplayName));
            // An examination point of the executor's, of a kind that assistants prepare, delivered to his assistant.
            var point = new RoutePoint { OID = OIDs.NewOID(0), ExecutorOID = executor, DisplayName = Unique("Examine"),
                CategoryOID = MakeCategory(Unique("Assisted examination"), Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category.OID, Assistants.AssistPoint.Category.ID) };
            using (var manager = (IRouteManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
                manager.CreateRoute(document, new Route { OID = OIDs.NewOID(0), DisplayName = Unique("Route"), Points = new[] { point } });
            Data.SetProperties(point.OID, ObjectPropertyBuilder.Create(DateTime.Now, Assistants.AssistPoint.Attributes.DeliveredToAssistant.Tag));
            Data.AddChild(Folder(assistant, EDMSTags.User_TaskSubsystem.TaskInbox), BL.Folder.Attributes.Documents.Tag, point.OID);
            foreach (DS.OID target in new[] { document, point.OID })
                Data.AccessControlManager.SetACL(target, assistant, ACL.AllAllowed, ACL.Fields.All);

            // The assistant has prepared it: on its card he ends his work (OK to the card's question).
            InWindow(point.OID, window => PerformConfirmed(_Client.OnUi(() => ((IActionManagerHost)PluginClient.ShowPage(window, "ExecutionExecutorForm")).ActionManager),
                "ActionActionAssistComplete", PluginText("Approval.Resources", "AssistCompleteConfirmationText")), assistantLogin);

            Assert.Contains(point.OID, Data.GetChildren(Folder(executor, EDMSTags.User_TaskSubsystem.TaskInbox), BL.Folder.Attributes.Documents.Tag) ?? new DS.OID[0], OIDs.EqualityComparer.Instance);
            Assert.Contains(point.OID, Data.GetChildren(Folder(assistant, EDMSTags.User_TaskSubsystem.TaskInboxFinished), BL.Folder.Attributes.Documents.Tag) ?? new DS.OID[0], OIDs.EqualityComparer.Instance);
            Assert.DoesNotContain(point.OID, Data.GetChildren(Folder(assistant, EDMSTags.User_TaskSubsystem.TaskInbox), BL.Folder.Attributes.Documents.Tag) ?? new DS.OID[0], OIDs.EqualityComparer.Instance);
        }

        [Fact]
        public void AnEmployeeAddedToTheXmlFromEmailTriggerInItsDialogIsWatchedByHisInboxAndDeletedThereDetached()
        {
            string login;
            DS.OID employee = MakeEmployee(MakeDepartment(), out login);
            DS.OID inbox = _Client.Session.Session.MessagingManager.GetSpecialMessagingFolders(employee, Dravodor.JalmeZo.ApplicationServer.Messaging.SpecialMessagingFolder.Inbox)[0];
            string name = Data.GetObjectDisplayName(employee);
            // He is among the employees' dictionary's employees, where the department card's New employee makes him (037 DepartmentPropertyControl).
            Data.AddChild(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.ID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.Attributes.Employees.Tag, employee);
            Func<bool> attached = () => (Data.GetChildren(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTrigger.ID,
                Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag) ?? new DS.OID[0]).Contains(inbox, OIDs.EqualityComparer.Instance);
            // The trigger's page: Set up; in the employees' dialog Add opens the employees' dictionary, which lists him; chosen there, his
            // inbox is among the trigger's events sources. Then his row chosen, Delete.
            InWindow(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTrigger.ID, window =>
            {
                var actions = Page(window, "XMLFromEmailTriggerForm");
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => actions.FindFUISAction("SetupXMLFromEmailTrigger")?.Enabled == true));
                var setup = _Client.BeginOnUi(() => actions.FindFUISAction("SetupXMLFromEmailTrigger").Do());
                Form dialog = _Client.WaitForForm(f => f.Visible && f.GetType().Name == "SelectEmployeeFormNew", 60, setup);
                var list = _Client.OnUi(() => PluginClient.Find<ListView>(dialog, "_EmployeesListView"));
                try
                {
                    var add = _Client.BeginOnUi(() => PluginClient.Find<Button>(dialog, "_AddButton").PerformClick());
                    var employees = _Client.WaitForForm(f => f.Visible && f is IDefaultWindowForm && f.Text == "Employees", 60, add);
                    Func<DataGridView> grid = () => _Client.OnUi(() => Inside<ObjectContainerControl>(employees).Select(c => c.DataGridView)
                        .FirstOrDefault(g => g.Rows.Cast<DataGridViewRow>().Any(r => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.FormattedValue) == name))));
                    PluginClient.WaitUntil(60, () => grid() != null);
                    _Client.OnUi(() =>
                    {
                        // His row chosen, Enter.
                        var rows = grid();
                        var row = rows.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.FormattedValue) == name));
                        rows.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                        row.Selected = true;
                        typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(rows, new object[] { new KeyEventArgs(Keys.Enter) });
                    });
                    PluginClient.WaitUntil(30, () => add() != null || _Client.OnUi(() => !employees.Visible));
                    Assert.Null(add());
                    Assert.True(attached());
                    _Client.OnUi(() =>
                    {
                        list.Items.Cast<ListViewItem>().First(item => item.Text == name).Selected = true;
                        PluginClient.Find<Button>(dialog, "_DeleteButton").PerformClick();
                    });
                    Assert.False(attached());
                    Assert.DoesNotContain(_Client.OnUi(() => list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray()), text => text == name);
                }
                finally
                {
                    _Client.OnUi(() => dialog.Close());
                }
                PluginClient.WaitUntil(30, () => setup() != null || _Client.OnUi(() => !dialog.Visible));
                Assert.Null(setup());
                Assert.Empty(_Client.TakeShownErrors());
            });
        }

        static System.Collections.Generic.IEnumerable<T> Inside<T>(Control parent) where T : Control
        {
            return parent.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(Inside<T>(c)));
        }

        [Fact]
        public void ARegisteredDocumentSentForRegistrationGoesOnToTheRouteWizard()
        {
            string login;
            DS.OID author = MakeEmployee(MakeDepartment(), out login);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(MakeCategory(Unique("Contract"), RoutesSchema.Document.Category.OID, CanSendForRegistration, Registration.Document.Category.OID),
                    ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Contract"), ObjectsSchema.PropertyTags.DisplayName));
            Data.CreateObject(document, Registration.Document.Attributes.RegistrationRecords.Tag,
                ObjectPropertyBuilder.Create(Registration.RegistrationRecord.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("12"), Registration.RegistrationRecord.Attributes.RegNumber.Tag));
            Data.AccessControlManager.SetACL(document, author, ACL.AllAllowed, ACL.Fields.All);
            InWindow(document, window =>
            {
                // Send > For registration: the document is registered, the route wizard opens with the registration point.
                var sent = Send(window, "SendDocumentForRegistration");
                Form wizard = _Client.WaitForForm(f => f.Visible && f is Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard.RouteWizard, 60,
                    () => sent() ?? (_Client.TakeShownErrors().FirstOrDefault() is string error ? new Exception(error) : null));
                _Client.OnUi(() => wizard.Close());
                PluginClient.WaitUntil(30, () => sent() != null || _Client.OnUi(() => !wizard.Visible));
                Assert.Null(sent());
            }, login);
        }
    }
}
