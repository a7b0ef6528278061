using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DocumentSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin.Tests
{
    /// <summary>
    /// A client whose server runs the business logic (134), the routing module (040) and the document discussion module (082) in its
    /// embedded loader (134 hands its events manager only to callers in its own process, and the routing module asks for it), each
    /// registered from its package in the server's EM folder as the console's Connect new module reads it, licensed by its entry.
    /// </summary>
    public class DiscussionClient : PluginClient
    {
        static DiscussionClient()
        {
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=;WorkStatistics=True;DocumentDiscussion=True");
        }

        public DiscussionClient()
        {
            Start("Business logic", PackageUrl("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module"));
            Start("EDMS.RoutingDocuments", PackageUrl("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments"));
            Start(ExternalModule.Name, PackageUrl("Dravodor.JalmeZo.ExternalModules.DocumentDiscussion"));
        }

        void Start(string name, string url)
        {
            Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager modules = Session.Session.ExternalModulesManager;
            ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == name);
            if (information == null)
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = name, DisplayName = name, URL = url,
                    UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            else
            {
                if (information.Status == ExternalModuleInformation.StatusEnum.Started)
                    modules.StopExternalModule(information.ObjectID);
                information.URL = url;
                modules.ChangeExternalModule(information);
            }
            try { modules.StartExternalModule(modules.GetExternalModules().First(m => m.UniqueName == name).ObjectID); }
            catch (Exception e) { throw new InvalidOperationException(name + " did not start: " + e.Message + "; the server's output: " + Server.Output, e); }
        }
    }

    // The document discussion page (080), loaded by the client from its Plugins folder: a comment the user posts on a document goes
    // through the discussion module and is listed in the document's discussion.
    public class DiscussionJobTests : IClassFixture<DiscussionClient>
    {
        const string DiscussionForm = "Dravodor.JalmeZo.DocumentDiscussion.Plugin.DocumentDiscussionInplaceContainerForm";

        readonly DiscussionClient _Client;

        public DiscussionJobTests(DiscussionClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.DocumentDiscussion.Plugin");
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void APostedCommentIsListedInTheDocumentsDiscussion()
        {
            // A document type whose documents are discussed, as the administrator designs it.
            string name = "Memo " + Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.OID type = Data.CategoriesManager.CreateCategory(new CategoryDescription
            {
                Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
                CategoryCategoryOID = OIDs.Unspecified, ParentCategoryOIDs = new[] { DocumentSchema.Category.OID, DiscussionDocument.Category.OID },
                Attributes = new[]
                {
                    new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)AttributeFormat.String,
                        OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
                }
            }, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
            DS.OID me = _Client.Session.Session.AccessControlManager.RoleManager.ActAsUserOID;

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // The user opens the discussion page, addresses himself, writes a comment and sends it.
                Control page = _Client.OnUi(() =>
                {
                    var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>().FirstOrDefault(v => v.InplaceForm != null && v.InplaceForm.GetType().FullName == DiscussionForm);
                    Assert.True(view != null, "the window has no discussion page: " + string.Join(", ", ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>().Select(v => v.FormUniqueName)));
                    Control tab = view.InplaceForm.Control;
                    while (!(tab is TabPage)) tab = tab.Parent;
                    ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
                    return view.InplaceForm.Control;
                });
                var grid = _Client.OnUi(() => PluginClient.Find<DataGridView>(page, "_DataGridView"));
                _Client.OnUi(() =>
                {
                    ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl)
                        Field(page, "_ToValueEditorControl")).Value = new[] { me };
                    ((TextBox)Field(page, "_ContentTextBox")).Text = "Please check the figures";
                    ((Button)Field(page, "_SendButton")).PerformClick();
                });
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => grid.Rows.Cast<DataGridViewRow>()
                    .Any(r => r.Cells.Cast<DataGridViewCell>().Any(c => Equals(c.Value, "Please check the figures")))),
                    () => _Client.OnUi(() => grid.Rows.Count + " rows"));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        /// <summary>A document of a new discussed document type whose discussion attribute holds the bytes.</summary>
        DS.OID _DocumentWithDiscussion(byte[] discussion)
        {
            string name = "Memo " + Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.OID type = Data.CategoriesManager.CreateCategory(new CategoryDescription
            {
                Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
                CategoryCategoryOID = OIDs.Unspecified, ParentCategoryOIDs = new[] { DocumentSchema.Category.OID, DiscussionDocument.Category.OID },
                Attributes = new[]
                {
                    new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)AttributeFormat.String,
                        OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
                }
            }, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
            return Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(discussion, DiscussionDocument.Attributes.Discussion.Tag));
        }

        [Fact]
        public void ADocumentWhoseStoredDiscussionIsEmptyShowsAnEmptyDiscussion()
        {
            DS.OID document = _DocumentWithDiscussion(new byte[0]);
            _Client.TakeShownErrors();
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            _Client.WaitForWindow(window);
            try
            {
                Control page = _Client.OnUi(() => PluginClient.ShowPage(window, "DocumentDiscussionInplaceContainerForm"));
                var grid = _Client.OnUi(() => PluginClient.Find<DataGridView>(page, "_DataGridView"));
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => grid.Columns.Contains("m")),
                    () => string.Join("\n", _Client.TakeShownErrors()));
                Assert.Empty(_Client.TakeShownErrors());
                Assert.Equal(0, _Client.OnUi(() => grid.Rows.Count));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        [Fact]
        public void ACommentOnADiscussionThatCannotBeReadLeavesTheStoredDiscussion()
        {
            byte[] stored = System.Text.Encoding.UTF8.GetBytes("<r><f>Earlier comment");
            DS.OID document = _DocumentWithDiscussion(stored);
            DS.OID me = _Client.Session.Session.AccessControlManager.RoleManager.ActAsUserOID;

            using (var manager = (Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.IDiscussionManager)_Client.Session.ExternalModuleManager.GetExternalModuleInterface(ExternalModule.Name, typeof(Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.IDiscussionManager).FullName))
                Assert.ThrowsAny<Exception>(() => manager.SendDiscussionMessage(document, "Please check the figures", me));

            Assert.Equal(stored, Data.GetProperties(document, DiscussionDocument.Attributes.Discussion.Tag)[0].Value.GetbinVal());
        }

        [Fact]
        public void AUserWhoMayNotReadTheDocumentCannotPostToItsDiscussion()
        {
            byte[] stored = System.Text.Encoding.UTF8.GetBytes("<DiscussionBody />");
            DS.OID document = _DocumentWithDiscussion(stored);
            // A user of his own, who is denied reading the document.
            string login = "outsider" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var users = _Client.Session.Session.AccessControlManager.UserManagment;
            DS.OID user = users.Create(new Dravodor.JalmeZo.ApplicationServer.AccessControl.UserInfo { Login = login, FullName = "Outsider " + login });
            using (var changer = users.ChangePassword(user))
            using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider())
            {
                rsa.FromXmlString(changer.ScramblingKeyXmlString);
                changer.ScrambledPassword = rsa.Encrypt(System.Text.Encoding.UTF8.GetBytes("Secret-1"), false);
            }
            Data.AccessControlManager.SetACL(document, user, new ACL { Read = PermissionState.Denied }, ACL.Fields.Read);

            var outsider = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, "Secret-1")));
            try
            {
                Assert.Null(outsider.Session.ObjectDataManager.GetProperties(document, DiscussionDocument.Attributes.Discussion.Tag));
                using (var manager = (Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.IDiscussionManager)outsider.ExternalModuleManager.GetExternalModuleInterface(ExternalModule.Name, typeof(Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.IDiscussionManager).FullName))
                    Assert.ThrowsAny<Exception>(() => manager.SendDiscussionMessage(document, "Please check the figures", user));
            }
            finally
            {
                _Client.OnUi(() => outsider.Dispose());
            }

            Assert.Equal(stored, Data.GetProperties(document, DiscussionDocument.Attributes.Discussion.Tag)[0].Value.GetbinVal());
        }
    }
}
