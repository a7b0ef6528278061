using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using ServerSettings = Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Tests
{
	// The object deleter (164), loaded by the client from its Plugins folder, run from the object browser of a client logged in
	// to the server as the administrator: its wizard deletes every object of the category chosen on its page, and only those;
	// its "remove from system" command on an object list removes the chosen objects where the server's settings offer it.
	public class ObjectDeleterJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly BusinessLogicClient _Client;
		readonly System.Reflection.Assembly _PlugIn;

		public ObjectDeleterJobTests(BusinessLogicClient client)
		{
			_Client = client;
			_PlugIn = PluginClient.LoadPlugin("Dravodor.JalmeZo.ObjectDeleter.Plugin");
		}

		/// <summary>A category of the test's own, deployed through the server's category deployer: an object with nothing more.</summary>
		DS.OID MakeCategory(string name)
		{
			string oid = "00000004" + Guid.NewGuid().ToString("N").ToUpperInvariant();
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayOfCategoryDescriptionXml xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" "
				+ "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><CategoryDescriptionXml><Name>" + name + "</Name><DisplayName>" + name
				+ "</DisplayName><CategoryOID>" + oid + "</CategoryOID><ParentCategoryOIDs><string>0000000400000000000200000000000000000000</string>"
				+ "</ParentCategoryOIDs></CategoryDescriptionXml></ArrayOfCategoryDescriptionXml>";
			using (var stream = new StreamExWrapper(new MemoryStream(Encoding.UTF8.GetBytes(xml))))
				_Client.Session.Session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, false);
			return OIDs.FromString(oid);
		}

		DS.OID MakeObject(DS.OID? category, string name)
		{
			var properties = new[] { ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName) }.ToList();
			if (category.HasValue)
				properties.Add(ObjectPropertyBuilder.Create(category.Value, ObjectsSchema.PropertyTags.ObjectCategoryOID));
			return _Client.Session.Session.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, properties.ToArray());
		}

		[Fact]
		public void TheWizardDeletesTheObjectsOfTheChosenCategory()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
			DS.OID scrap = MakeCategory("Tests.Scrap " + suffix);
			DS.OID[] doomed = Enumerable.Range(1, 3).Select(i => MakeObject(scrap, "Scrap " + i + " " + suffix)).ToArray();
			DS.OID kept = MakeObject(null, "Kept " + suffix);

			BrowserForm browser = _Client.OnUi(() =>
			{
				var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
				var root = _Client.Session.OpenObject(kept);
				root.SetRoot();
				form.ObjectsTree.AppendRootObject(root, null);
				form.Show();
				Application.DoEvents();
				form.ObjectsTree.SelectItems(new SelectedItem(root));
				Application.DoEvents();
				return form;
			});
			try
			{
				// Tools > (the plug-in's command) in the browser opens the wizard, modal, on its start page.
				string text = new System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectDeleter.Plugin.Resources", _PlugIn).GetString("Name");
				var started = _Client.BeginOnUi(() =>
				{
					var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
					var item = tools.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);
					Assert.True(item != null, "Tools: " + string.Join(", ", tools.DropDownItems.Cast<ToolStripItem>().Select(i => i.Name + " " + i.Text)));
					item.PerformClick();
				});
				var wizard = (Master)_Client.WaitForForm(f => f.GetType().Name == "ObjectDeleterWizard" && f.Visible, 60, started);
				Page page = _Client.OnUi(() =>
				{
					wizard.MoveNext();
					// The user ticks the category on the categories page, then goes through the summary to the deletion.
					PluginClient.Find<CategorySelectionControl>(wizard.CurrentPage, "_CategoryObjectContainer").SelectedItems = new[] { scrap };
					wizard.MoveNext();
					Assert.Equal("SummaryPage", wizard.CurrentPage.GetType().Name);
					wizard.MoveNext();
					return wizard.CurrentPage;
				});
				var error = page as Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage;
				Assert.True(error == null, error == null ? "" : error.Exception.ToString());
				Assert.Equal("FinishPage", page.GetType().Name);
				_Client.OnUi(() => wizard.Close());
				Assert.Null(started());
				// The command leaves the closed wizard to the finalizer; it is disposed here while the display is open.
				_Client.OnUi(() => wizard.Dispose());
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}

			var data = _Client.Session.Session.ObjectDataManager;
			Assert.All(doomed, o => Assert.False(data.GetExistance(o)));
			Assert.True(data.GetExistance(kept));
		}

		/// <summary>A window on the folder with its list of documents in front, and that list, as the user opens it.</summary>
		IWindowForm OpenFolder(DS.OID folder, out ObjectContainerInplaceForm list)
		{
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, folder, null, true));
			_Client.WaitForWindow(window);
			list = _Client.OnUi(() =>
			{
				var page = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>().Select(v => v.InplaceForm)
					.OfType<ObjectContainerInplaceForm>().Single(f => f.ContainerAttribute != null && f.ContainerAttribute.Name == BL.Folder.Attributes.Documents.Name);
				Control tab = page;
				while (!(tab is TabPage)) tab = tab.Parent;
				((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
				return page;
			});
			var shown = list;
			PluginClient.WaitUntil(60, () => _Client.OnUi(() => shown.ObjectContainerView.DataGridView.RowCount == 2));
			return window;
		}

		[Fact]
		public void RemoveFromSystemShowsWhereTheSettingAllowsItAndRemovesTheChosenObject()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
			DS.OID folder = _Client.Session.Session.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Archive " + suffix, ObjectsSchema.PropertyTags.DisplayName));
			DS.OID[] documents = Enumerable.Range(1, 2).Select(i => _Client.Session.Session.ObjectDataManager.CreateObject(folder, BL.Folder.Attributes.Documents.Tag,
				ObjectPropertyBuilder.Create("Old record " + i + " " + suffix, ObjectsSchema.PropertyTags.DisplayName))).ToArray();
			const string Remove = "ActionDeleteObjectsOfSystem";
			ObjectContainerInplaceForm list;

			// The server's settings do not offer the command: the list has none.
			_Client.Session.Session.ObjectDataManager.SetProperties(ServerSettings.ObjectID, ObjectPropertyBuilder.Create(false, ServerSettings.Attributes.DisplayRemoveFromSystemCommand.Tag));
			IWindowForm window = OpenFolder(folder, out list);
			try
			{
				var hidden = list;
				Assert.Null(_Client.OnUi(() => hidden.ActionManager.FindFUISAction(Remove)));
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}

			// The administrator lets it show; the user chooses the first record and removes it from the system, agreeing in the dialog.
			_Client.Session.Session.ObjectDataManager.SetProperties(ServerSettings.ObjectID, ObjectPropertyBuilder.Create(true, ServerSettings.Attributes.DisplayRemoveFromSystemCommand.Tag));
			window = OpenFolder(folder, out list);
			try
			{
				var shown = list;
				PluginClient.WaitUntil(60, () => _Client.OnUi(() => shown.ActionManager.FindFUISAction(Remove) != null && shown.ActionManager.FindFUISAction(Remove).Enabled));
				var started = _Client.BeginOnUi(() =>
				{
					shown.SetSelection(new[] { documents[0] });
					shown.ActionManager.FindFUISAction(Remove).Do();
				});
				Form dialog = _Client.WaitForForm(f => f.GetType().Name == "DeleteObjectsOfSystemForm" && f.Visible, 60, started);
				_Client.OnUi(() =>
				{
					PluginClient.Find<CheckBox>(dialog, "_Agree\u0421heckBox").Checked = true;
					((Button)dialog.AcceptButton).PerformClick();
				});
				PluginClient.WaitUntil(60, () => started() != null || !_Client.Session.Session.ObjectDataManager.GetExistance(documents[0]));
				Assert.Null(started());
				Assert.Empty(_Client.TakeShownErrors());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
			Assert.False(_Client.Session.Session.ObjectDataManager.GetExistance(documents[0]));
			Assert.True(_Client.Session.Session.ObjectDataManager.GetExistance(documents[1]));
		}
	}
}
