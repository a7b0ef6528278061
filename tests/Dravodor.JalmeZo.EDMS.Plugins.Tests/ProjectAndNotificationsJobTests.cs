using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using Versions = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;
using Notifications = Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.NotificationDictionary;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    // 112's document projecting command (DocumentProjectExt: "create new version" in a document's window, on the Versioning plug-in's
    // (139) dialog) on a document of 096's projecting category, and 112's page of the notifications dictionary (its
    // NotificationConfiguratorControl: the folders of a template that notify), in a client logged in as the administrator with the
    // business-logic module (134) beside the server.
    public class ProjectAndNotificationsJobTests : IClassFixture<EdmsClient>
    {
        const string CreateNewVersion = "DocumentsForm.ActionCreateNewVersion";
        // 096's "JalmeZo.EDMS.Document.Projecting and publishing" (resources/Category.Document.Projecting.xml).
        static readonly DS.OID Projecting = OIDs.FromString("0000000450D3222AE9714154B1005DE843EB39C0");

        readonly EdmsClient _Client;

        public ProjectAndNotificationsJobTests(EdmsClient client)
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

        int StoredVersion(DS.OID document)
        {
            var version = Data.GetProperties(document, new[] { Versions.Version.Tag })[0];
            return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(version.PropertyTag, Versions.Version.Tag) ? version.Value.GetlVal() : 0;
        }

        [Fact]
        public void TheProjectingDocumentsWindowOffersCreateNewVersionAndMakesTheVersion()
        {
            // The EDMS module (034), which deploys 096's projecting category as it starts, in the server's embedded loader.
            var modules = _Client.Session.Session.ExternalModulesManager;
            if (!modules.GetExternalModules().Any(m => m.UniqueName == "EDMS"))
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = "EDMS", DisplayName = "EDMS", UserAccount = OIDs.Unspecified,
                    URL = _Client.PackageUrl("Dravodor.JalmeZo.ExternalModules.EDMS.Components"), StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            ExternalModuleInformation edms = modules.GetExternalModules().First(m => m.UniqueName == "EDMS");
            if (edms.Status != ExternalModuleInformation.StatusEnum.Started)
                modules.StartExternalModule(edms.ObjectID);
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(Projecting, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Draft regulation"), ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(true, Versions.TrackVersions.Tag));
            DS.OID file = Data.CreateObject(document, Message.PR_MESSAGE_ATTACHMENTS,
                ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("draft.txt", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("draft.txt", Attachment.PR_ATTACH_LONG_FILENAME));
            using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
            {
                byte[] bytes = Encoding.UTF8.GetBytes("first draft");
                stream.Write(bytes, 0, bytes.Length);
            }
            // The server's versioning records the first version of a tracked document as it is created.
            PluginClient.WaitUntil(60, () => StoredVersion(document) == 1);

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            try
            {
                _Client.WaitForWindow(window);
                // The window's tool bar offers the command for the document; the user clicks it and the new version's dialog opens.
                Func<ToolStripItem> command = () =>
                {
                    try { return PluginClient.FindItem(window.Form, CreateNewVersion); }
                    catch (InvalidOperationException) { return null; }
                };
                PluginClient.WaitUntil(60, () => _Client.OnUi(() => command() != null && command().Available && command().Enabled),
                    () => _Client.OnUi(() => command() == null ? "no command" : "the command is hidden or disabled"));
                var started = _Client.BeginOnUi(() => command().PerformClick());
                Form dialog = _Client.WaitForForm(f => f.GetType().Name == "CreateVersionDialog" && f.Visible
                    && ((TextBox)Get(f, "VersionTextBox")).Text != "", 60, started);
                _Client.OnUi(() =>
                {
                    Assert.Equal("2", ((TextBox)Get(dialog, "VersionTextBox")).Text);
                    ((TextBox)Get(dialog, "DescriptionTextBox")).Text = "Second draft";
                });
                var ok = _Client.BeginOnUi(() => ((Button)dialog.AcceptButton).PerformClick());
                PluginClient.WaitUntil(120, () => ok() != null || !_Client.OnUi(() => dialog.Visible),
                    () => _Client.OnUi(() => string.Join(", ", _Client.OpenForms().Select(f => f.GetType().Name + ": " + f.Text))));
                Assert.Null(ok());
                PluginClient.WaitUntil(60, () => started() != null || !_Client.OnUi(() => _Client.OpenForms().Contains(dialog)));
                Assert.Null(started());
                Assert.Empty(_Client.TakeShownErrors());

                Assert.Equal(2, StoredVersion(document));
                // The version journal holds the document's first version beside it.
                DS.OID previous = Data.GetChildren(new[] { document }, new[] { Versions.VersionsJournal.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet))
                    .Single(version => !OIDs.Equals(version, document));
                Assert.Equal(1, StoredVersion(previous));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        static object Get(object owner, string property)
        {
            return owner.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void TheNotificationsDictionarysPageKeepsTheFolderTickedForATemplate()
        {
            // An employee template with a folder of its own, as the administrator designs it.
            string templateName = Unique("Clerk"), folderName = Unique("Incoming");
            DS.OID template = Data.CreateObject(BL.EmployeeTemplateDictionary.Folder.OID, BL.EmployeeTemplateDictionary.Attributes.Templates.Tag,
                ObjectPropertyBuilder.Create(BL.EmployeeTemplate.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(templateName, ObjectsSchema.PropertyTags.DisplayName));
            DS.OID folder = Data.CreateObject(template, BL.EmployeeTemplate.Attributes.RequiredFolders.Tag,
                ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(folderName, ObjectsSchema.PropertyTags.DisplayName));

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Notifications.ObjectOID, null, true));
            try
            {
                _Client.WaitForWindow(window);
                // The user brings the page forward, picks the template among the employees' templates and ticks its folder.
                var page = _Client.OnUi(() => PluginClient.ShowPage(window, "NotificationConfiguratorControl"));
                var templates = _Client.OnUi(() => PluginClient.Find<ComboBox>(page, "_UserTemplateComboBox"));
                PluginClient.WaitUntil(60, () => _Client.OnUi(() => templates.Items.Count > 0));
                var tree = _Client.OnUi(() =>
                {
                    templates.SelectedItem = templates.Items.Cast<IObjectHolder>().Single(item => OIDs.Equals(item.Id, template));
                    return PluginClient.Find<Control>(page, "treeViewFolderControl1").Controls.OfType<TreeView>().Single();
                });
                _Client.OnUi(() =>
                {
                    TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == folderName);
                    Assert.False(node.Checked);
                    node.Checked = true;
                });
                _Client.OnUi(() => PluginClient.Perform(window, StandardActionNames.ActionSaveObject));
                Assert.Empty(_Client.TakeShownErrors());
                Assert.True(OIDs.Equals(folder, Assert.Single(Data.GetChildren(template, BL.EmployeeTemplate.Attributes.NotificationFolders.Tag))));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        [Fact]
        public void TheNotificationsDictionarysPageKeepsTheSavedFolderWhenAnotherIsTickedLater()
        {
            // An employee template with two folders of its own; the user ticks the first and saves, then ticks the second and saves.
            string first = Unique("Incoming"), second = Unique("Outgoing");
            DS.OID template = Data.CreateObject(BL.EmployeeTemplateDictionary.Folder.OID, BL.EmployeeTemplateDictionary.Attributes.Templates.Tag,
                ObjectPropertyBuilder.Create(BL.EmployeeTemplate.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Clerk"), ObjectsSchema.PropertyTags.DisplayName));
            DS.OID[] folders = new[] { first, second }.Select(name => Data.CreateObject(template, BL.EmployeeTemplate.Attributes.RequiredFolders.Tag,
                ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName))).ToArray();

            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Notifications.ObjectOID, null, true));
            try
            {
                _Client.WaitForWindow(window);
                var page = _Client.OnUi(() => PluginClient.ShowPage(window, "NotificationConfiguratorControl"));
                var templates = _Client.OnUi(() => PluginClient.Find<ComboBox>(page, "_UserTemplateComboBox"));
                PluginClient.WaitUntil(60, () => _Client.OnUi(() => templates.Items.Count > 0));
                var tree = _Client.OnUi(() =>
                {
                    templates.SelectedItem = templates.Items.Cast<IObjectHolder>().Single(item => OIDs.Equals(item.Id, template));
                    return PluginClient.Find<Control>(page, "treeViewFolderControl1").Controls.OfType<TreeView>().Single();
                });
                foreach (string name in new[] { first, second })
                {
                    _Client.OnUi(() => tree.Nodes.Cast<TreeNode>().Single(n => n.Text == name).Checked = true);
                    _Client.OnUi(() => PluginClient.Perform(window, StandardActionNames.ActionSaveObject));
                    Assert.Empty(_Client.TakeShownErrors());
                }
                DS.OID[] linked = Data.GetChildren(template, BL.EmployeeTemplate.Attributes.NotificationFolders.Tag);
                Assert.Equal(2, linked.Length);
                Assert.All(folders, folder => Assert.Contains(linked, link => OIDs.Equals(link, folder)));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }
    }
}
