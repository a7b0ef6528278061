using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerSettings = Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.Tests
{
	// The database validator (007), loaded by the client from its Plugins folder, run from the Tools menu of a client logged in to
	// a server with the business-logic module: a department moved under another one by a bare move keeps its old parent link;
	// the departments check of the validator's wizard reports it, and its repair sets the link to the department it stands under.
	public class DatabaseValidatorJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly BusinessLogicClient _Client;
		readonly System.Reflection.Assembly _PlugIn;

		public DatabaseValidatorJobTests(BusinessLogicClient client)
		{
			_Client = client;
			_PlugIn = PluginClient.LoadPlugin("Dravodor.JalmeZo.DatabaseValidator.Plugin");
		}

		DS.OID CreateDepartment(DS.OID parent, string name)
		{
			var businessLogic = (IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2");
			DS.OID department = OIDs.NewOID();
			businessLogic.DepartmentManagement.Create(parent, department, Department.Category.OID, Templates.Department, name);
			return department;
		}

		DS.OID ParentLink(DS.OID department)
		{
			return _Client.Session.Session.ObjectDataManager.GetProperties(department, new[] { Department.Attributes.Department.Tag })[0].Value.GetoidVal();
		}

		string Text(string name)
		{
			return new System.Resources.ResourceManager("Dravodor.JalmeZo.DatabaseValidator.Plugin.Resources", _PlugIn).GetString(name);
		}

		[Fact]
		public void TheDepartmentsCheckFindsAndRepairsAMovedDepartmentsParentLink()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
			DS.OID sales = CreateDepartment(DepartmentDictionary.Folder.OID, "Sales " + suffix);
			DS.OID support = CreateDepartment(DepartmentDictionary.Folder.OID, "Support " + suffix);
			DS.OID desk = CreateDepartment(sales, "Help desk " + suffix);
			_Client.Session.Session.ObjectDataManager.MoveChild(sales, Department.Attributes.Departments.Tag, support, Department.Attributes.Departments.Tag, desk);
			Assert.True(OIDs.Equals(sales, ParentLink(desk)));
			// The administrator lets the Tools menu show the technical tools (the server's settings).
			_Client.Session.Session.ObjectDataManager.SetProperties(ServerSettings.ObjectID,
				new[] { ObjectPropertyBuilder.Create(true, ServerSettings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag) });

			BrowserForm browser = _Client.OnUi(() =>
			{
				var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
				var root = _Client.Session.OpenObject(DepartmentDictionary.Folder.OID);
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
				string text = Text("ACTION_TEXT");
				var started = _Client.BeginOnUi(() =>
				{
					var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
					var item = tools.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);
					Assert.True(item != null && item.Available && item.Enabled, "Tools: " + string.Join(", ", tools.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)));
					item.PerformClick();
				});
				var wizard = (Master)_Client.WaitForForm(f => f.GetType().Name == "ValidatorWizard" && f.Visible, 60, started);
				// The user ticks the departments check and runs it; the result page lists what it found.
				_Client.OnUi(() =>
				{
					var list = PluginClient.Find<ListView>(wizard.CurrentPage, "listView1");
					list.Items.Cast<ListViewItem>().Single(i => i.Text == Text("CheckIntegrityDepartments")).Checked = true;
				});
				Page page = null;
				for (int i = 0; i < 4 && (page == null || page.GetType().Name != "ResultPage"); i++)
				{
					page = _Client.OnUi(() => { wizard.MoveNext(); return wizard.CurrentPage; });
					var error = page as Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage;
					Assert.True(error == null, error == null ? "" : error.Exception.ToString());
				}
				Assert.Equal("ResultPage", page.GetType().Name);
				_Client.OnUi(() =>
				{
					var tree = PluginClient.Find<TreeView>(page, "treeView1");
					TreeNode check = tree.Nodes.Cast<TreeNode>().Single();
					// Its errors (the resource's texts; the department's own may leave its name out).
					Assert.NotEmpty(check.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()));
					// The user selects the check and repairs.
					tree.SelectedNode = check;
					var repair = PluginClient.Find<Button>(page, "button1");
					Assert.True(repair.Enabled);
					repair.PerformClick();
					wizard.Close();
				});
				Assert.Null(started());
				_Client.OnUi(() => wizard.Dispose());
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}

			Assert.True(OIDs.Equals(support, ParentLink(desk)));
		}
	}
}
