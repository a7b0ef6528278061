using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using ACLRights = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using PermissionState = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    // The document's registration page (112's DocumentRegistrationContainerForm), loaded by the client from its Plugins folder,
    // in a client logged in as a registrar of a department whose numerator numbers the document's type; the registration is
    // done by the business-logic module (134) beside the server.
    public class RegistrationJobTests : IClassFixture<EdmsClient>
    {
        const string RegistrationPage = "Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration.DocumentRegistrationContainerForm";
        static readonly DS.OID Registers = OIDs.FromString("000000006A5CC072C96A4B689929D3D956180E82");

        readonly EdmsClient _Client;

        public RegistrationJobTests(EdmsClient client)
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

        /// <summary>A department whose numerator numbers the given document type from the given number on.</summary>
        DS.OID MakeDepartmentWithNumerator(DS.OID documentType, int next, out DS.OID numerator)
        {
            DS.OID department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                // Every department the program makes has its template (as DepartmentManagement.Create gives it); the organisation
                // structure export (211) of the shared test database reads it.
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(Unique("Chancellery"), ObjectsSchema.PropertyTags.DisplayName));
            numerator = Data.CreateObject(department, Registration.Department.Attributes.UsedNumerators.Tag,
                ObjectPropertyBuilder.Create(Registration.NumeratorForDocumentsTypes.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Letters"), ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(true, Registration.NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag),
                ObjectPropertyBuilder.Create(next, BL.Numerator.Attributes.Number.Tag));
            Data.AddChild(numerator, Registration.NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag, documentType);
            return department;
        }

        /// <summary>An employee of the department, in the Registers group, who logs in with the given password.</summary>
        string MakeRegistrar(DS.OID department, string password, out DS.OID user)
        {
            string login = "registrar" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var users = _Client.Session.Session.AccessControlManager.UserManagment;
            user = users.Create(new UserInfo { Login = login, FullName = "Registrar " + login });
            using (var changer = users.ChangePassword(user))
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(changer.ScramblingKeyXmlString);
                changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes(password), false);
            }
            Data.SetProperties(user, ObjectPropertyBuilder.Create(BL.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
            Data.AddChild(user, BL.Employee.Attributes.Department.Tag, department);
            _Client.Session.Session.AccessControlManager.GroupManagment.AddUsers(Registers, user);
            return login;
        }

        [Fact]
        public void ARegistrarRegistersADocumentAndItsTypesNumeratorGivesTheNumber()
        {
            DS.OID documentType = Registration.Document.Category.OID;
            DS.OID numerator;
            DS.OID department = MakeDepartmentWithNumerator(documentType, 17, out numerator);
            DS.OID user;
            string login = MakeRegistrar(department, "Secret-1", out user);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(documentType, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Letter"), ObjectsSchema.PropertyTags.DisplayName));
            // The document is given to the registrar to work on: to read, change and add its registration records to.
            Data.AccessControlManager.SetACL(document, user,
                new ACLRights { Read = PermissionState.Allowed, Modify = PermissionState.Allowed, CreateChildren = PermissionState.Allowed },
                ACLRights.Fields.Read | ACLRights.Fields.Modify | ACLRights.Fields.CreateChildren);

            JalmeZoSession registrar = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, "Secret-1")));
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => registrar.ViewSite.CreateFormManager().OpenForm(registrar, null, document, null, true));
                _Client.WaitForWindow(window);
                // The user clicks the window's "Registration records" tab (the window's only page has none).
                var page = _Client.OnUi(() =>
                {
                    var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                        .Single(v => v.FormUniqueName == RegistrationPage);
                    Control tab = view.InplaceForm.Control;
                    while (tab != null && !(tab is TabPage)) tab = tab.Parent;
                    if (tab != null && tab.Parent != null) ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
                    return view.InplaceForm;
                });
                // "Register" (the page's create command) opens the registration record's window (modal) over the document's.
                var actions = ((IObjectContainerInplaceForm)page).ActionManager;
                var started = _Client.BeginOnUi(() => actions.FindFUISAction("CreateObject").Do());
                Form card = _Client.WaitForForm(f => f.Visible && f != window.Form && f is IWindowForm, 60, started);
                // The record's card (its registration page, which the user brings to the front) takes the number from the
                // numerator: the user saves it as it is.
                _Client.OnUi(() => PluginClient.ShowPage((IWindowForm)card, "DocumentRegistrationForm"));
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.Find<TextBox>(card, "_TextBox_RegistrationNumber").Text != ""));
                _Client.OnUi(() => Assert.False(PluginClient.Find<TextBox>(card, "_TextBox_RegistrationNumber").Enabled));
                var saved = _Client.BeginOnUi(() => PluginClient.Perform((IWindowForm)card, "ActionSaveObjectAndCloseForm"));
                PluginClient.WaitUntil(75, () => saved() != null || !_Client.OnUi(() => card.Visible),
                    () => string.Join("\n", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())) + "\nThe business logic's output:\n" + _Client.BusinessLogic.Output);
                Assert.Null(saved());
                Assert.Empty(_Client.TakeShownMessages());

                // The document holds the registration record of the registrar's department, numbered by the numerator.
                var records = Data.GetChildren(new[] { document }, new[] { Registration.Document.Attributes.RegistrationRecords.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet))
                    .Select(r => Data.GetProperties(r, new[] { Registration.RegistrationRecord.Attributes.RegNumber.Tag, Registration.RegistrationRecord.Attributes.RegDepartment.Tag }))
                    .Where(p => Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(p[0].PropertyTag, Registration.RegistrationRecord.Attributes.RegNumber.Tag)).ToArray();
                var stored = Assert.Single(records);
                Assert.Equal("17", stored[0].Value.GetstrVal());
                Assert.True(OIDs.Equals(department, stored[1].Value.GetoidVal()));
                Assert.Equal(18, Data.GetProperties(numerator, new[] { BL.Numerator.Attributes.Number.Tag })[0].Value.GetlVal());
                // The page now offers no second registration in the same department.
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => !actions.FindFUISAction("CreateObject").Enabled));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (window != null) window.Form.Close();
                    registrar.Dispose();
                });
            }
        }

        [Fact]
        public void TheRegistrationSettingsWindowListsTheAutoRegistrationTypesOnThePluginsPageOnly()
        {
            // The administrator opens the registration settings (134's object): the plug-in's page of the document types for
            // auto registration takes the place of the stock list of that attribute, which is not shown beside it.
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Registration.Settings.OID, null, true));
                _Client.WaitForWindow(window);
                string[] pages = null;
                PluginClient.WaitUntil(30, () => (pages = _Client.OnUi(() => ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                    .Select(v => v.FormUniqueName).ToArray())).Contains("AutoRegistrationDocTypesForm"), () => string.Join(", ", pages));
                Assert.DoesNotContain(pages, page => page.EndsWith("\\" + Registration.Settings.Attributes.DocumentTypesForAutoRegistration.Name));
                Assert.Empty(_Client.TakeShownErrors());
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (window != null) window.Form.Close();
                });
            }
        }
    }
}
