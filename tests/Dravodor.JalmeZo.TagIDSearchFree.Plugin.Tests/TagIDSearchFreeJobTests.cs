using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ServerSettings = Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.TagIDSearchFree.Plugin.Tests
{
	// The free tag ID search (153), loaded by the client from its Plugins folder, run from the Tools menu of the object browser of
	// a client logged in to the server as the administrator (the server's settings show the technical tools): its form lists the
	// tag IDs of a range that no category's attribute uses, leaving out the ID of an attribute the test deployed.
	public class TagIDSearchFreeJobTests : IClassFixture<PluginClient>
	{
		readonly PluginClient _Client;
		readonly System.Reflection.Assembly _PlugIn;

		public TagIDSearchFreeJobTests(PluginClient client)
		{
			_Client = client;
			_PlugIn = PluginClient.LoadPlugin("Dravodor.JalmeZo.TagIDSearchFree.Plugin");
		}

		/// <summary>A category of the test's own with one string attribute of the given tag ID, through the server's category deployer.</summary>
		void DeployCategoryWithTagID(int tagID)
		{
			string name = "Tests.Tag " + Guid.NewGuid().ToString("N").Substring(0, 6);
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayOfCategoryDescriptionXml xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" "
				+ "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><CategoryDescriptionXml><Name>" + name + "</Name><DisplayName>" + name
				+ "</DisplayName><CategoryOID>00000004" + Guid.NewGuid().ToString("N").ToUpperInvariant() + "</CategoryOID><Attributes><AttributeDescriptionXml>"
				+ "<Name>Code</Name><DisplayName>Code</DisplayName><Inheritable>Inherited</Inheritable><Tag>0x" + tagID.ToString("X4") + "001E</Tag>"
				+ "<AttributeOID>00000004" + Guid.NewGuid().ToString("N").ToUpperInvariant() + "</AttributeOID><Format>String</Format></AttributeDescriptionXml>"
				+ "</Attributes><ParentCategoryOIDs><string>0000000400000000000200000000000000000000</string></ParentCategoryOIDs></CategoryDescriptionXml>"
				+ "</ArrayOfCategoryDescriptionXml>";
			using (var stream = new StreamExWrapper(new MemoryStream(Encoding.UTF8.GetBytes(xml))))
				_Client.Session.Session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, false);
		}

		[Fact]
		public void TheFormListsTheFreeTagIDsOfTheRange()
		{
			int used = new Random().Next(0x7000, 0x7FF0);
			DeployCategoryWithTagID(used);
			// The administrator lets the Tools menu show the technical tools (the server's settings).
			_Client.Session.Session.ObjectDataManager.SetProperties(ServerSettings.ObjectID,
				new[] { ObjectPropertyBuilder.Create(true, ServerSettings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag) });

			BrowserForm browser = _Client.OnUi(() =>
			{
				var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
				var root = _Client.Session.OpenObject(ObjectsSchema.Objects.RootObjectOID);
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
				string text = new System.Resources.ResourceManager("Dravodor.JalmeZo.TagIDSearchFree.Plugin.Resource", _PlugIn).GetString("Name");
				var started = _Client.BeginOnUi(() =>
				{
					var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
					var item = tools.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);
					Assert.True(item != null && item.Available && item.Enabled, "Tools: " + string.Join(", ", tools.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)));
					item.PerformClick();
				});
				Form search = _Client.WaitForForm(f => f.GetType().Name == "TagIDSearchFreeForm" && f.Visible, 60, started);
				string[] free = _Client.OnUi(() =>
				{
					// The user asks for the IDs from just below the deployed one to just above it.
					PluginClient.Find<TextBox>(search, "_TextBoxLowID").Text = "0x" + (used - 1).ToString("X");
					PluginClient.Find<TextBox>(search, "_TextBoxHighID").Text = "0x" + (used + 2).ToString("X");
					PluginClient.Find<Button>(search, "_ButtonSearch").PerformClick();
					return PluginClient.Find<ListBox>(search, "_ListBoxResults").Items.Cast<string>().ToArray();
				});
				_Client.OnUi(() => search.Close());
				Assert.Null(started());
				_Client.OnUi(() => search.Dispose());

				Assert.DoesNotContain("0x" + used.ToString("X"), free);
				Assert.Contains("0x" + (used + 1).ToString("X"), free);
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}
		}

		[Fact]
		public void TheHighIDOfTheRangeIsListedWhenFree()
		{
			int used = new Random().Next(0x7000, 0x7FF0);
			DeployCategoryWithTagID(used);
			string[] free = _Client.OnUi(() =>
			{
				// The form itself, on the client's session; the range ends at the free ID just above the deployed one.
				using (var search = (Form)Activator.CreateInstance(_PlugIn.GetType("Dravodor.JalmeZo.TagIDSearchFree.Plugin.Forms.TagIDSearchFreeForm"), _Client.Session))
				{
					search.Show();
					PluginClient.Find<TextBox>(search, "_TextBoxLowID").Text = "0x" + used.ToString("X");
					PluginClient.Find<TextBox>(search, "_TextBoxHighID").Text = "0x" + (used + 1).ToString("X");
					PluginClient.Find<Button>(search, "_ButtonSearch").PerformClick();
					return PluginClient.Find<ListBox>(search, "_ListBoxResults").Items.Cast<string>().ToArray();
				}
			});

			Assert.Equal(new[] { "0x" + (used + 1).ToString("X") }, free);
		}
	}
}
