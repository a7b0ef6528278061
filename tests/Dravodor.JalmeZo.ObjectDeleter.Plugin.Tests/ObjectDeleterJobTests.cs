using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.Tests
{
	// The object deleter (164), loaded by the client from its Plugins folder, run from the object browser of a client logged in
	// to the server as the administrator: its wizard deletes every object of the category chosen on its page, and only those.
	public class ObjectDeleterJobTests : IClassFixture<PluginClient>
	{
		readonly PluginClient _Client;
		readonly System.Reflection.Assembly _PlugIn;

		public ObjectDeleterJobTests(PluginClient client)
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
	}
}
