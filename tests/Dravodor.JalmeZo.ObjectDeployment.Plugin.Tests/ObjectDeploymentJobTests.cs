using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.Tests
{
	// The object deployment wizard (150), loaded by the client from its Plugins folder, run from the object browser of a client
	// logged in to the server as the administrator: its export writes the selected object with its children to an object dump.
	public class ObjectDeploymentJobTests : IClassFixture<PluginClient>
	{
		readonly PluginClient _Client;

		public ObjectDeploymentJobTests(PluginClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.ObjectDeployment.Plugin");
		}

		DS.OID MakeObject(DS.OID parent, DS.TPropertyTag container, string name)
		{
			return _Client.Session.Session.ObjectDataManager.CreateObject(parent, container,
				ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
		}

		[Fact]
		public void TheWizardExportsTheSelectedObjectToAnObjectDump()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID folder = MakeObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, "Exported " + suffix);
			MakeObject(folder, ObjectsSchema.PropertyTags.ObjectHierarchy, "Child " + suffix);
			string dump = Path.Combine(Path.GetTempPath(), "objects-" + suffix + ".xml");

			BrowserForm browser = _Client.OnUi(() =>
			{
				var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
				var root = _Client.Session.OpenObject(folder);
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
				// The browser's command (Tools > Object deployment, Ctrl+D) opens the wizard, modal, on its welcome page.
				var started = _Client.BeginOnUi(() => {
					var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
					var item = tools.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Name == "ObjectDeployCommand");
					Assert.True(item != null, "Tools: " + string.Join(", ", tools.DropDownItems.Cast<ToolStripItem>().Select(i => i.Name + " " + i.Text)));
					item.PerformClick();
				});
				var wizard = (Master)_Client.WaitForForm(f => f.GetType().Name == "Wizard" && f.Visible, 60, started);
				Page page = _Client.OnUi(() =>
				{
					wizard.MoveNext();
					// Export is the action chosen by default; the user names the object dump and leaves the schema out.
					Assert.Equal("ChooseActionPage", wizard.CurrentPage.GetType().Name);
					wizard.MoveNext();
					PluginClient.Find<TextBox>(wizard.CurrentPage, "_ObjectDumpFileTextBox").Text = dump;
					PluginClient.Find<TextBox>(wizard.CurrentPage, "_SchemeDumpFileTextBox").Text = "";
					PluginClient.Find<CheckBox>(wizard.CurrentPage, "_CheckBox_TransferObjectData").Checked = true;
					PluginClient.Find<CheckBox>(wizard.CurrentPage, "_CheckBox_TransferCategoryData").Checked = false;
					wizard.MoveNext();
					Assert.Equal("SetFlagsPage", wizard.CurrentPage.GetType().Name);
					wizard.MoveNext();
					// The page of categories to leave out lists the server's categories.
					Assert.Equal("SetExcludedSchemePage", wizard.CurrentPage.GetType().Name);
					wizard.MoveNext();
					Assert.Equal("ConfirmationPage", wizard.CurrentPage.GetType().Name);
					wizard.MoveNext();
					return wizard.CurrentPage;
				});
				var error = page as Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage;
				Assert.True(error == null, error == null ? "" : error.Exception.ToString());
				Assert.Equal("FinalPage", page.GetType().Name);
				_Client.OnUi(() => wizard.Close());
				PluginClient.WaitUntil(30, () => started() != null || !_Client.OnUi(() => wizard.Visible));
				Assert.Null(started());
				_Client.OnUi(() => wizard.Dispose());
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}

			string written = File.ReadAllText(dump);
			File.Delete(dump);
			Assert.Contains("Exported " + suffix, written);
			Assert.Contains("Child " + suffix, written);
		}
	}
}
