using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using JalmeZo.ClientPluginJobs;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using ObjectWithAttachedFile = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.SuspiciousFiles.Plugin.Tests
{
	// The suspicious files checker (195), loaded by the client from its Plugins folder, in the window of an object with an
	// attached file in a client logged in to a server with the business-logic module: opening an attached program asks the user first,
	// and a refusal opens nothing.
	public class SuspiciousFilesJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly PluginClient _Client;

		public SuspiciousFilesJobTests(BusinessLogicClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.SuspiciousFiles.Plugin");
		}

		DS.OID MakeObjectWithFile(string name, string fileName)
		{
			var data = _Client.Session.Session.ObjectDataManager;
			DS.OID holder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(ObjectWithAttachedFile.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
			DS.OID file = data.CreateObject(holder, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag,
				ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(fileName, ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_FILENAME));
			using (var stream = data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
			{
				byte[] bytes = Encoding.ASCII.GetBytes("MZ");
				stream.Write(bytes, 0, bytes.Length);
			}
			return holder;
		}

		[Fact]
		public void OpeningAnAttachedProgramAsksTheUserAndARefusalOpensNothing()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID holder = MakeObjectWithFile("Delivery " + suffix, "setup" + suffix + ".exe");

			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, holder, null, true));
			try
			{
				_Client.WaitForWindow(window);
				// The user clicks the window's attached files page.
				var attachments = _Client.OnUi(() =>
				{
					var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
						.Single(v => v.FormUniqueName == AttachmentsInplaceForm.UniqName);
					Control page = view.InplaceForm.Control;
					while (!(page is TabPage)) page = page.Parent;
					((TabControl)page.Parent).SelectedTab = (TabPage)page;
					return (IAttachmentInplaceForm)view.InplaceForm;
				});
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => attachments.AttachmentContainerView.ObjectContainer != null
					&& attachments.AttachmentContainerView.ObjectContainerView.DataGridView.Rows.Count == 1));
				IAttachment file = _Client.OnUi(() =>
				{
					// The plug-in's phantom form handed its checker to the page.
					Assert.Equal("SuspiciousFileChecker", attachments.SuspiciousFileChecker.GetType().Name);
					var grid = attachments.AttachmentContainerView.ObjectContainerView.DataGridView;
					grid.ClearSelection();
					grid.Rows[0].Selected = true;
					return attachments.AttachmentContainerView.Attachments.Cast<IAttachment>().Single();
				});

				// Open: the checker's warning shows (modal) with the file's name, and the user cancels it.
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => attachments.ActionManager.FindFUISAction(Actions.OpenObjects).Enabled));
				var started = _Client.BeginOnUi(() => attachments.ActionManager.FindFUISAction(Actions.OpenObjects).Do());
				Form warning = _Client.WaitForForm(f => f.GetType().Name == "SuspiciousFileForm" && f.Visible, 60, started);
				_Client.OnUi(() =>
				{
					Assert.Equal("setup" + suffix + ".exe", PluginClient.Find<Label>(warning, "_LabelFileName").Text);
					Assert.False(PluginClient.Find<Button>(warning, "_ButtonOK").Enabled);
					PluginClient.Find<Button>(warning, "_ButtonCancel").PerformClick();
				});
				PluginClient.WaitUntil(30, () => !_Client.OnUi(() => warning.Visible));
				Assert.Null(started());
				Assert.False(_Client.OnUi(() => file.Opened));
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}
	}
}
