using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ClientPluginJobs;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using Versions = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Versioning.Plugin.Tests
{
    // The version journal page of a document (139), loaded by the client from its Plugins folder, run in a client logged in to
    // the server on a document with an attachment that the test made there, of the document with version category that the
    // business-logic module (134) deployed as it started.
    public class VersioningJobTests : IClassFixture<BusinessLogicClient>
    {
        static readonly DS.OID DocumentWithVersionCategoryOID = OID.FromString("000000049015C34FE6234F84854CF5FCF2C81961");
        const string JournalForm = "Dravodor.JalmeZo.EDMS.Plugins.VersionJournal.VersionJournalContainerForm";
        const string CreateNewVersion = "_ActionCreateNewVersion";

        readonly PluginClient _Client;

        public VersioningJobTests(BusinessLogicClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.Versioning.Plugin");
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        /// <summary>A document under the root with one attached file, as a user's document with its file.</summary>
        DS.OID MakeDocument(bool trackVersions, string body)
        {
            DS.OID document = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(DocumentWithVersionCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Contract " + Guid.NewGuid().ToString("N").Substring(0, 8), ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(trackVersions, Versions.TrackVersions.Tag));
            DS.OID file = Data.CreateObject(document, Message.PR_MESSAGE_ATTACHMENTS,
                ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("contract.txt", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("contract.txt", Attachment.PR_ATTACH_LONG_FILENAME));
            using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                stream.Write(bytes, 0, bytes.Length);
            }
            return document;
        }

        int StoredVersion(DS.OID document)
        {
            var version = Data.GetProperties(document, new[] { Versions.Version.Tag })[0];
            return PropertyTag.Equals(version.PropertyTag, Versions.Version.Tag) ? version.Value.GetlVal() : 0;
        }

        string AttachmentBody(DS.OID document)
        {
            var files = Data.GetChildren(new[] { document }, new[] { Message.PR_MESSAGE_ATTACHMENTS }, default(DS.TableRestriction), default(DS.SortOrderSet));
            using (var stream = Data.UpdateBinaryStream(Assert.Single(files), Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read))
                return Encoding.UTF8.GetString(stream.ReadData((int)stream.Size));
        }

        IWindowForm OpenWindowOnJournal(DS.OID document, out IObjectContainerInplaceForm journal)
        {
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
            _Client.WaitForWindow(window);
            journal = _Client.OnUi(() =>
            {
                // The user clicks the window's "Versions" tab.
                var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                    .Single(v => v.FormUniqueName == JournalForm);
                Control page = view.InplaceForm.Control;
                while (!(page is TabPage)) page = page.Parent;
                ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                return (IObjectContainerInplaceForm)view.InplaceForm;
            });
            var form = journal;
            PluginClient.WaitUntil(30, () => _Client.OnUi(() => form.ObjectContainerView.ObjectContainer != null));
            return window;
        }

        /// <summary>The versions the journal page lists: each row's object with its Version attribute.</summary>
        int[] ListedVersions(IObjectContainerInplaceForm journal)
        {
            return _Client.OnUi(() =>
            {
                var rows = journal.ObjectContainerView.ObjectContainer;
                Assert.Equal(rows.Count, journal.ObjectContainerView.DataGridView.Rows.Count);
                rows.Position = 0;
                return rows.QueryObjects(rows.Count, true).Select(row => row[Versions.Version.Tag].IntValue).OrderBy(v => v).ToArray();
            });
        }

        static object Get(object owner, string property)
        {
            return owner.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void SavingAChangedAttachmentMakesANewVersionAndTheJournalListsBoth()
        {
            DS.OID document = MakeDocument(true, "first draft");
            // The server's versioning records the first version of a tracked document as it is created.
            PluginClient.WaitUntil(30, () => StoredVersion(document) == 1);

            IObjectContainerInplaceForm journal;
            IWindowForm window = OpenWindowOnJournal(document, out journal);
            try
            {
                Assert.Equal(new[] { 1 }, ListedVersions(journal));

                // "Create new version" opens the plug-in's dialog (modal), listing the document's attached files.
                // The page's own button (its action manager's action), as the user clicks it.
                var actions = journal.ActionManager;
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => actions.FindFUISAction(CreateNewVersion) != null && actions.FindFUISAction(CreateNewVersion).Enabled),
                    () => _Client.OnUi(() => string.Join(", ", actions.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
                var started = _Client.BeginOnUi(() => actions.FindFUISAction(CreateNewVersion).Do());
                Form dialog = _Client.WaitForForm(f => f.GetType().Name == "CreateVersionDialog" && f.Visible
                    && ((TextBox)Get(f, "VersionTextBox")).Text != "", 60, started);
                _Client.OnUi(() =>
                {
                    Assert.Equal("2", ((TextBox)Get(dialog, "VersionTextBox")).Text);
                    var files = (IAttachmentContainerView)Get(dialog, "ProjectsAttachmentContainerView");
                    IAttachment file = Assert.Single(files.Attachments);
                    // The user edits the file and ticks it to go into the new version, then describes the version.
                    file.WriteStreamToAttachment(new MemoryStream(Encoding.UTF8.GetBytes("second draft")));
                    ((ISelectionProvider3)files.ObjectContainerView.ColumnValueProvider).SetSelection(new[] { file.ObjectHolder.Id });
                    ((TextBox)Get(dialog, "DescriptionTextBox")).Text = "Second draft";
                });
                var ok = _Client.BeginOnUi(() => ((Button)dialog.AcceptButton).PerformClick());
                PluginClient.WaitUntil(120, () => ok() != null || !_Client.OnUi(() => dialog.Visible));
                Assert.Null(ok());

                Assert.Equal(2, StoredVersion(document));
                Assert.Equal(new[] { 1, 2 }, ListedVersions(journal));
                // The document holds the changed file; the version it was copied into keeps the file as it was.
                Assert.Equal("second draft", AttachmentBody(document));
                DS.OID previous = Data.GetChildren(new[] { document }, new[] { Versions.VersionsJournal.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet))
                    .Single(version => !OID.Equals(version, document));
                Assert.Equal(1, StoredVersion(previous));
                Assert.Equal("first draft", AttachmentBody(previous));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        [Fact]
        public void ADocumentThatTracksNoVersionsOffersNoNewVersion()
        {
            DS.OID document = MakeDocument(false, "draft");
            IObjectContainerInplaceForm journal;
            IWindowForm window = OpenWindowOnJournal(document, out journal);
            try
            {
                _Client.OnUi(() =>
                {
                    var action = journal.ActionManager.FindFUISAction(CreateNewVersion);
                    Assert.NotNull(action);
                    Assert.False(action.Enabled);
                });
                Assert.Equal(0, StoredVersion(document));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }
    }
}
