using System;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using ACLRights = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    // Approval routes in the client (112): the author sends a document for approval from its window (SendForRouteExtension, 037's
    // route wizard): the business logic (134) makes and starts the route with the approver's approval point; the approver opens the
    // point and approves it on its card (ApprovalExecutorForm), and the business logic moves the route on. 134, the document routing
    // module (040, whose schema holds the approval point and "Document which can be send for approval" categories) and the EDMS
    // module (034, the card's current user) run in the server's embedded loader.
    public class RouteJobTests : IClassFixture<RoutingClient>
    {
        const string AgreeAction = "RoutePointManagmentInplaceForm.ActionAgree";
        // 040's approval point (096 Approval.EDMS_Approval).
        // 040's "JalmeZo.EDMS.Document which can be send for approval" (Schemas.DocumentSend.Category.CanSendForApproval.xml).
        static readonly DS.OID CanSendForApproval = OIDs.FromString("0000000482F70EC287A8465581A5565F91CD16F1");
        static readonly DS.OID ApprovalPoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category.OID;

        readonly RoutingClient _Client;

        public RouteJobTests(RoutingClient client)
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

        /// <summary>An employee of the department (none if unspecified) who logs in with the given password.</summary>
        string MakeEmployee(DS.OID department, string password, out DS.OID user)
        {
            string login = "employee" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var users = _Client.Session.Session.AccessControlManager.UserManagment;
            user = users.Create(new UserInfo { Login = login, FullName = "Employee " + login });
            using (var changer = users.ChangePassword(user))
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(changer.ScramblingKeyXmlString);
                changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes(password), false);
            }
            Data.SetProperties(user, ObjectPropertyBuilder.Create(BL.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
            if (!OIDs.IsUnspecified(department)) Data.AddChild(user, BL.Employee.Attributes.Department.Tag, department);
            // The participants' lists show the active employees only.
            Data.SetProperties(user, ObjectPropertyBuilder.Create(BL.EmployeeState.States.Active.OID, BL.Employee.Attributes.State.Tag));
            return login;
        }

        static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control control in Descendants(child)) yield return control;
            }
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes)) yield return child;
            }
        }

        bool Has(DS.OID objectOID, DS.TPropertyTag tag)
        {
            return Tags.Equals(Data.GetProperties(objectOID, new[] { tag })[0].PropertyTag, tag);
        }

        [Fact]
        public void TheAuthorSendsTheDocumentForApprovalAndTheApproversPointStarts()
        {
            DS.OID department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(Unique("Approvals"), ObjectsSchema.PropertyTags.DisplayName));
            string departmentName = Data.GetProperties(department, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value.GetstrVal();
            DS.OID author, approver;
            string authorLogin = MakeEmployee(department, "Secret-2", out author);
            string approverLogin = MakeEmployee(department, "Secret-2", out approver);
            // A document type whose documents may be sent for approval, as the administrator designs it.
            string name = Unique("Contract");
            DS.OID type = Data.CategoriesManager.CreateCategory(new CategoryDescription
            {
                Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
                CategoryCategoryOID = OIDs.Unspecified, ParentCategoryOIDs = new[] { RoutesSchema.Document.Category.OID, CanSendForApproval },
                Attributes = new[]
                {
                    new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)AttributeFormat.String,
                        OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
                }
            }, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
            foreach (DS.OID user in new[] { author, approver })
                Data.AccessControlManager.SetACL(document, user, ACLRights.AllAllowed, ACLRights.Fields.All);

            JalmeZoSession authorSession = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, authorLogin, "Secret-2")));
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => authorSession.ViewSite.CreateFormManager().OpenForm(authorSession, null, document, null, true));
                _Client.WaitForWindow(window);
                // The author looks through the window's pages (activating a page installs the window's commands for its object).
                _Client.OnUi(() =>
                {
                    var tabs = Descendants(window.Form).OfType<TabControl>().First();
                    int was = tabs.SelectedIndex;
                    tabs.SelectedIndex = tabs.TabCount - 1;
                    Application.DoEvents();
                    tabs.SelectedIndex = was;
                    Application.DoEvents();
                });
                // Send (the window's tool bar) > For approval: the route wizard (modal) on its participants page.
                Func<ToolStripItem> forApproval = () => ((ToolStripDropDownItem)PluginClient.FindItem(window.Form, "SendDocument")).DropDownItems
                    .Cast<ToolStripItem>().FirstOrDefault(i => i.Name == "SendDocumentForApproval");
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => forApproval() != null && forApproval().Available));
                var sent = _Client.BeginOnUi(() => forApproval().PerformClick());
                var wizard = (Dravodor.FUIS.Wizard.Master)_Client.WaitForForm(f => f is RouteWizard && f.Visible, 60, sent);
                var actors = _Client.OnUi(() => (SelectRouteActors)wizard.CurrentPage);
                // The author opens the department in the tree and ticks the approver in its list.
                var tree = _Client.OnUi(() => Descendants(actors).OfType<TreeView>().First());
                PluginClient.WaitUntil(60, () => _Client.OnUi(() =>
                {
                    foreach (TreeNode node in Nodes(tree.Nodes).ToArray())
                    {
                        if (node.Text == departmentName)
                        {
                            tree.SelectedNode = node;
                            return true;
                        }
                        if (!node.IsExpanded && node.Nodes.Count > 0) node.Expand();
                    }
                    return false;
                }), () => _Client.OnUi(() => string.Join(", ", Nodes(tree.Nodes).Select(n => n.Text))));
                var list = _Client.OnUi(() => Descendants(actors).OfType<ListView>().First());
                PluginClient.WaitUntil(30, () => _Client.OnUi(() =>
                {
                    var item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == "Employee " + approverLogin);
                    if (item == null) return false;
                    item.Checked = true;
                    return true;
                }), () => _Client.OnUi(() => string.Join(", ", list.Items.Cast<ListViewItem>().Select(i => i.Text))));
                // Next through the approval point's page to the end, as the author clicks it.
                var pages = new List<string>();
                PluginClient.WaitUntil(40, () => _Client.OnUi(() =>
                {
                    if (!wizard.Visible) return true;
                    if (!(wizard.CurrentPage is Dravodor.FUIS.Wizard.Blocks.ActionsPage))
                    {
                        var error = wizard.CurrentPage as Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage;
                        Assert.True(error == null, error == null ? "" : error.Exception.ToString());
                        if (pages.Count == 0 || pages[pages.Count - 1] != wizard.CurrentPage.GetType().Name) pages.Add(wizard.CurrentPage.GetType().Name);
                        // On the approval point's page the author writes what is to be approved.
                        if (wizard.CurrentPage is RoutePointFormPage)
                        {
                            var contents = Descendants(wizard.CurrentPage).FirstOrDefault(c => c.Name == "_TextBoxExecutionAuthorContents");
                            var box = contents == null ? null : Descendants(contents).OfType<TextBox>().First();
                            if (box != null && box.Text == "") box.Text = "Please approve the contract";
                        }
                    }
                    // Next, and Finish once the route is made and started (the progress page enables it when its actions are done).
                    var next = PluginClient.Find<Button>(wizard, "_NextButton");
                    if (next.Enabled) next.PerformClick();
                    return !wizard.Visible;
                }), () => string.Join(" > ", pages) + "\n" + string.Join("\n", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())));
                PluginClient.WaitUntil(60, () => sent() != null || !_Client.OnUi(() => _Client.OpenForms().Any(f => f is RouteWizard)));
                Assert.Null(sent());
                Assert.Empty(_Client.TakeShownErrors());

                // The document is on a started route whose approval point, the approver's, has started.
                DS.OID[] routes = Data.GetChildren(document, RoutesSchema.Document.Attributes.Routes.Tag);
                DS.OID route = Assert.Single(routes);
                Assert.True(Has(route, RoutesSchema.Route.Attributes.StartDate.Tag));
                DS.OID point = Assert.Single(Data.GetChildren(route, RoutesSchema.Route.Attributes.RoutePoints.Tag));
                var props = Data.GetProperties(point, new[] { ObjectsSchema.PropertyTags.ObjectCategoryOID, RoutesSchema.RoutePoint.Attributes.Executor.Tag });
                Assert.True(OIDs.Equals(ApprovalPoint, props[0].Value.GetoidVal()));
                Assert.True(OIDs.Equals(approver, props[1].Value.GetoidVal()));
                Assert.True(Has(point, RoutesSchema.RoutePoint.Attributes.StartDate.Tag));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (window != null) window.Form.Close();
                    authorSession.Dispose();
                });
            }
        }

        [Fact]
        public void TheEdmsModuleGivesTheCurrentEmployeeHisDataAndDepartmentAndAnEmployeeWithoutDepartmentNone()
        {
            DS.OID department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(Unique("Approvals"), ObjectsSchema.PropertyTags.DisplayName));
            DS.OID employee, newcomer;
            string employeeLogin = MakeEmployee(department, "Secret-2", out employee);
            string newcomerLogin = MakeEmployee(OIDs.Unspecified, "Secret-2", out newcomer);
            string typeName = typeof(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IUser).FullName;
            JalmeZoSession employeeSession = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, employeeLogin, "Secret-2")));
            JalmeZoSession newcomerSession = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, newcomerLogin, "Secret-2")));
            try
            {
                using (var user = (Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IUser)employeeSession.Session.ExternalModulesManager.GetExternalModuleInterface("EDMS", typeName))
                {
                    Assert.True(OIDs.Equals(employee, user.ID));
                    Assert.True(OIDs.Equals(department, user.Department));
                    Assert.Equal("Employee " + employeeLogin, user.GetInfo(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.UserInfoFields.Name).Name);
                }
                // ... and his department (the reports' IDepartment).
                using (var own = (Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IDepartment)employeeSession.Session.ExternalModulesManager.GetExternalModuleInterface(
                    "EDMS", typeof(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IDepartment).FullName))
                {
                    Assert.True(OIDs.Equals(department, own.ID));
                    Assert.Equal(Data.GetObjectDisplayName(department), own.Name);
                }
                using (var user = (Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IUser)newcomerSession.Session.ExternalModulesManager.GetExternalModuleInterface("EDMS", typeName))
                {
                    Assert.Throws<KeyNotFoundException>(() => user.Department);
                    var info = user.GetInfo(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.UserInfoFields.Department);
                    Assert.Equal(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.UserInfoFields.None, info.Fields);
                }
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    employeeSession.Dispose();
                    newcomerSession.Dispose();
                });
            }
        }

        [Fact]
        public void TheApproverApprovesThePointOnItsCardAndTheRouteMovesOn()
        {
            DS.OID department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(Unique("Approvals"), ObjectsSchema.PropertyTags.DisplayName));
            DS.OID author, approver;
            string authorLogin = MakeEmployee(department, "Secret-2", out author);
            string approverLogin = MakeEmployee(department, "Secret-2", out approver);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(RoutesSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Contract"), ObjectsSchema.PropertyTags.DisplayName));
            foreach (DS.OID user in new[] { author, approver })
                Data.AccessControlManager.SetACL(document, user, ACLRights.AllAllowed, ACLRights.Fields.All);

            // The author sends the document on a route: approval by the approver, then back to the author.
            JalmeZoSession authorSession = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, authorLogin, "Secret-2")));
            var approval = new RoutePoint { OID = OIDs.NewOID(0), CategoryOID = ApprovalPoint, ExecutorOID = approver, DisplayName = Unique("Approve") };
            var back = new RoutePoint { OID = OIDs.NewOID(0), ExecutorOID = author, DisplayName = Unique("Acknowledge") };
            approval.NextPointsOIDs = new[] { back.OID };
            var route = new Route { OID = OIDs.NewOID(0), DisplayName = Unique("Route"), Points = new[] { approval, back } };
            using (var manager = (IRouteManager)authorSession.Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
            {
                manager.CreateRoute(document, route);
                manager.StartRoutes(route.OID);
            }
            Assert.True(Has(approval.OID, RoutesSchema.RoutePoint.Attributes.StartDate.Tag));

            JalmeZoSession approverSession = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, approverLogin, "Secret-2")));
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => approverSession.ViewSite.CreateFormManager().OpenForm(approverSession, null, approval.OID, null, true));
                _Client.WaitForWindow(window);
                // The approver brings the approval card's page forward; Agree is the card's own command.
                var card = (IActionManagerHost)_Client.OnUi(() => PluginClient.ShowPage(window, "ExecutionExecutorForm"));
                PluginClient.WaitUntil(60, () => _Client.OnUi(() =>
                {
                    var action = card.ActionManager.FindFUISAction(AgreeAction);
                    return action != null && action.Enabled;
                }), () => _Client.OnUi(() => string.Join(", ", card.ActionManager.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
                _Client.OnUi(() => card.ActionManager.FindFUISAction(AgreeAction).Do());
                PluginClient.WaitUntil(60, () => Has(back.OID, RoutesSchema.RoutePoint.Attributes.StartDate.Tag),
                    () => string.Join("\n", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())) + "\nThe server's output:\n" + _Client.Server.Output);
                Assert.Empty(_Client.TakeShownErrors());
                Assert.True(Has(approval.OID, RoutesSchema.RoutePoint.Attributes.FinishDate.Tag));
                Assert.False(Has(route.OID, RoutesSchema.Route.Attributes.FinishDate.Tag));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (window != null) window.Form.Close();
                    approverSession.Dispose();
                    authorSession.Dispose();
                });
            }
        }

        /// <summary>
        /// Two documents chosen in a folder's list, Send on a route (the folder's RouteSendMultiDocuments command), a shared template
        /// chosen in the dialog ViewSite.BusinessLogic makes (037's SelectRouteTemplateForm; the command asks for the folder's type, so
        /// the templates linked to no document type are offered): each document is on a started route made from the template.
        /// </summary>
        [Fact]
        public void TwoDocumentsChosenInAFolderAreSentOnTheChosenTemplateAndBothRoutesStart()
        {
            SendTwoDocumentsOnATemplate(true);
        }

        /// <summary>
        /// The same, with "Do not start the route" ticked in the dialog: each document gets its route, and neither route starts.
        /// </summary>
        [Fact]
        public void TwoDocumentsSentOnATemplateWithDoNotStartTickedGetRoutesThatDoNotStart()
        {
            SendTwoDocumentsOnATemplate(false);
        }

        void SendTwoDocumentsOnATemplate(bool start)
        {
            DS.OID executor;
            MakeEmployee(OIDs.Unspecified, "Secret-2", out executor);
            string name = Unique("Order");
            DS.OID type = Data.CategoriesManager.CreateCategory(new CategoryDescription
            {
                Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
                CategoryCategoryOID = OIDs.Unspecified, ParentCategoryOIDs = new[] { RoutesSchema.Document.Category.OID },
                Attributes = new[]
                {
                    new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)AttributeFormat.String,
                        OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
                }
            }, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
            DS.OID folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name + "s", ObjectsSchema.PropertyTags.DisplayName));
            DS.OID[] documents = Enumerable.Range(1, 2).Select(i => Data.CreateObject(folder, BL.Folder.Attributes.Documents.Tag,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name + " " + i, ObjectsSchema.PropertyTags.DisplayName))).ToArray();
            DS.OID template = Data.CreateObject(RoutesSchema.RoutesTemplates.OID, RoutesSchema.RoutesTemplates.Attributes.Routes.Tag,
                ObjectPropertyBuilder.Create(RoutesSchema.Route.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Approval of " + name, ObjectsSchema.PropertyTags.DisplayName));
            Data.CreateObject(template, RoutesSchema.Route.Attributes.RoutePoints.Tag,
                ObjectPropertyBuilder.Create(ApprovalPoint, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Approve " + name, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(executor, RoutesSchema.RoutePoint.Attributes.Executor.Tag));

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, folder, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // The folder's list of documents in front; the user chooses both and runs Send on a route.
                var list = _Client.OnUi(() =>
                {
                    var page = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>().Select(v => v.InplaceForm)
                        .OfType<ObjectContainerInplaceForm>().Single(f => f.ContainerAttribute != null && f.ContainerAttribute.Name == BL.Folder.Attributes.Documents.Name);
                    Control tab = page;
                    while (!(tab is TabPage)) tab = tab.Parent;
                    ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
                    return page;
                });
                PluginClient.WaitUntil(60, () => _Client.OnUi(() => list.ObjectContainerView.DataGridView.RowCount == 2));
                _Client.OnUi(() => list.SetSelection(documents));
                PluginClient.WaitUntil(60, () => _Client.OnUi(() => list.ActionManager.FindFUISAction("ActionSendRouter") != null && list.ActionManager.FindFUISAction("ActionSendRouter").Enabled),
                    () => _Client.OnUi(() => string.Join(", ", list.ActionManager.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
                var sent = _Client.BeginOnUi(() => list.ActionManager.FindFUISAction("ActionSendRouter").Do());
                var dialog = _Client.WaitForForm(f => f is SelectRouteTemplateForm && f.Visible, 60, sent);
                // The shared templates; the user chooses the new one and clicks OK.
                _Client.OnUi(() => PluginClient.Find<RadioButton>(dialog, "_RadioButton_SharedRoutes").PerformClick());
                var templates = _Client.OnUi(() => PluginClient.Find<ObjectContainerControl>(dialog, "_ObjectContainerControl"));
                Func<string[]> shown = () => _Client.OnUi(() => templates.DataGridView.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].FormattedValue)).ToArray());
                PluginClient.WaitUntil(60, () => shown().Contains("Approval of " + name), () => string.Join(", ", shown()));
                _Client.OnUi(() =>
                {
                    DataGridViewRow row = templates.DataGridView.Rows[Array.IndexOf(shown(), "Approval of " + name)];
                    templates.DataGridView.CurrentCell = row.Cells[1];
                    row.Selected = true;
                    Assert.True(OIDs.Equals(template, Assert.Single(((ISelectRouteTemplateForm)dialog).SelectedRouteOIDs)));
                    PluginClient.Find<CheckBox>(dialog, "_CheckBoxDontStartRoute").Checked = !start;
                    PluginClient.Find<Button>(dialog, "_ButtonOK").PerformClick();
                });
                PluginClient.WaitUntil(90, () => sent() != null || documents.All(d => (Data.GetChildren(d, RoutesSchema.Document.Attributes.Routes.Tag) ?? new DS.OID[0]).Any(r => !start || Has(r, RoutesSchema.Route.Attributes.StartDate.Tag))),
                    () => string.Join("\n", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())) + "\nThe server's output:\n" + _Client.Server.Output);
                Assert.Null(sent());
                Assert.Empty(_Client.TakeShownErrors());
                foreach (DS.OID document in documents)
                {
                    DS.OID route = Assert.Single(Data.GetChildren(document, RoutesSchema.Document.Attributes.Routes.Tag));
                    DS.OID point = Assert.Single(Data.GetChildren(route, RoutesSchema.Route.Attributes.RoutePoints.Tag));
                    Assert.True(OIDs.Equals(executor, Data.GetProperties(point, new[] { RoutesSchema.RoutePoint.Attributes.Executor.Tag })[0].Value.GetoidVal()));
                    Assert.Equal(start, Has(route, RoutesSchema.Route.Attributes.StartDate.Tag));
                    Assert.Equal(start, Has(point, RoutesSchema.RoutePoint.Attributes.StartDate.Tag));
                }
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        /// <summary>
        /// The executor replacement wizard (the template routes' page) asked to replace an employee in the existing routes: it lists the
        /// route whose point of his is still to come, not the route stopped before his point started (that point is finished).
        /// </summary>
        [Fact]
        public void TheReplacementWizardListsTheRouteWithTheEmployeesPendingPointButNotTheStoppedOne()
        {
            DS.OID user1, user2;
            MakeEmployee(OIDs.Unspecified, "Secret-2", out user1);
            MakeEmployee(OIDs.Unspecified, "Secret-2", out user2);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(RoutesSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Contract"), ObjectsSchema.PropertyTags.DisplayName));
            Func<Route> route = () => new Route
            {
                OID = OIDs.NewOID(0), DisplayName = Unique("Route"), Points = new[] { new RoutePoint
                {
                    OID = OIDs.NewOID(0), CategoryOID = ApprovalPoint, ExecutorOID = user1, DisplayName = Unique("Approve")
                } }
            };
            Route pending = route(), stopped = route();
            using (var manager = (IRouteManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
            {
                manager.CreateRoute(document, pending);
                manager.CreateRoute(document, stopped);
                manager.StopRoutes(stopped.OID);
            }

            var wizard = _Client.OnUi(() =>
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Single(a => a.GetName().Name == "Dravodor.JalmeZo.EDMS.Plugins")
                    .GetType("Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.ReplacementWizard");
                var form = (Dravodor.FUIS.Wizard.Master)Activator.CreateInstance(type, _Client.Session);
                form.Show();
                return form;
            });
            try
            {
                // The user passes the welcome page, chooses both employees, ticks the existing routes and goes on to their list.
                DS.OID[] listed = _Client.OnUi(() =>
                {
                    wizard.MoveNext();
                    PluginClient.Find<ObjectReferenceValueEditorControl>(wizard.CurrentPage, "_User1").Value = user1;
                    PluginClient.Find<ObjectReferenceValueEditorControl>(wizard.CurrentPage, "_User2").Value = user2;
                    PluginClient.Find<CheckBox>(wizard.CurrentPage, "_ReplacementInExistCheckBox").Checked = true;
                    wizard.MoveNext();
                    return PluginClient.Find<ListView>(wizard.CurrentPage, "_RoutesListView").Items.Cast<ListViewItem>().Select(item => (DS.OID)item.Tag).ToArray();
                });
                Assert.Contains(listed, oid => OIDs.Equals(oid, pending.OID));
                Assert.DoesNotContain(listed, oid => OIDs.Equals(oid, stopped.OID));
            }
            finally
            {
                _Client.OnUi(() => wizard.Dispose());
            }
        }

        /// <summary>Of two routes handed to the business logic module in one call, the one without points is listed on its document too.</summary>
        [Fact]
        public void ARouteCreatedWithoutPointsIsListedOnItsDocument()
        {
            Func<DS.OID> document = () => Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(RoutesSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Memo"), ObjectsSchema.PropertyTags.DisplayName));
            DS.OID[] documents = { document(), document() };
            var withPoint = new Route { OID = OIDs.NewOID(0), DisplayName = Unique("Route"), Points = new[] { new RoutePoint { OID = OIDs.NewOID(0), DisplayName = Unique("Read") } } };
            var withoutPoints = new Route { OID = OIDs.NewOID(0), DisplayName = Unique("Route") };
            using (var manager = (IRouteManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
                manager.CreateRoutes(documents, new[] { withPoint, withoutPoints });
            Assert.True(OIDs.Equals(withoutPoints.OID, Assert.Single(Data.GetChildren(documents[1], RoutesSchema.Document.Attributes.Routes.Tag))));
        }

        /// <summary>
        /// The executor's card of a started approval point: the report date the executor picks on it is the one the point keeps
        /// when the card is saved.
        /// </summary>
        [Fact]
        public void TheReportDatePickedOnTheExecutorsCardIsSavedWithThePoint()
        {
            DS.OID author, approver;
            MakeEmployee(OIDs.Unspecified, "Secret-2", out author);
            string approverLogin = MakeEmployee(OIDs.Unspecified, "Secret-2", out approver);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(RoutesSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Contract"), ObjectsSchema.PropertyTags.DisplayName));
            foreach (DS.OID user in new[] { author, approver })
                Data.AccessControlManager.SetACL(document, user, ACLRights.AllAllowed, ACLRights.Fields.All);
            var approval = new RoutePoint
            {
                OID = OIDs.NewOID(0), CategoryOID = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category.OID,
                ExecutorOID = approver, DisplayName = Unique("Approve")
            };
            var route = new Route { OID = OIDs.NewOID(0), DisplayName = Unique("Route"), Points = new[] { approval } };
            using (var manager = (IRouteManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
            {
                manager.CreateRoute(document, route);
                manager.StartRoutes(route.OID);
            }

            // The approver opens his point, ticks the report date on its card, picks a day and saves the card.
            var picked = new DateTime(2024, 3, 5, 10, 30, 0);
            JalmeZoSession session = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, approverLogin, "Secret-2")));
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => session.ViewSite.CreateFormManager().OpenForm(session, null, approval.OID, null, true));
                _Client.WaitForWindow(window);
                _Client.OnUi(() =>
                {
                    var picker = PluginClient.Find<DateTimePicker>(PluginClient.ShowPage(window, "ExecutionExecutorForm"), "_DateTimePickerReportDate");
                    picker.Checked = true;
                    picker.Value = picked;
                });
                _Client.PerformWhenEnabled(window, "ActionSaveObject");
                Func<DS.ObjectProperty> stored = () => Data.GetProperties(approval.OID, new[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE })[0];
                PluginClient.WaitUntil(30, () => Tags.Equals(stored().PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE),
                    () => string.Join("\n", _Client.TakeShownErrors()));
                Assert.Equal(picked, DateTime.FromFileTime(stored().Value.GettVal()));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (window != null) window.Form.Close();
                    session.Dispose();
                });
            }
        }
    }
}
