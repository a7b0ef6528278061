using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.OrgStructureExport.Plugin.Tests
{
	// The organisation structure export (211), loaded by the client from its Plugins folder, run from the Tools menu of a client
	// logged in to a server with the business-logic module: its wizard writes the departments the test made there into a file.
	public class OrgStructureExportJobTests : IClassFixture<BusinessLogicClient>, IDisposable
	{
		readonly BusinessLogicClient _Client;
		readonly string _File = Path.Combine(Path.GetTempPath(), "orgstructure-" + Guid.NewGuid().ToString("N") + ".xml");

		public OrgStructureExportJobTests(BusinessLogicClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.OrgStructureExport.Plugin");
		}

		public void Dispose()
		{
			File.Delete(_File);
		}

		IBusinessLogic2 BusinessLogic
		{
			get { return (IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"); }
		}

		DS.OID CreateDepartment(DS.OID parent, string name)
		{
			DS.OID department = OIDs.NewOID();
			BusinessLogic.DepartmentManagement.Create(parent, department, Department.Category.OID, Templates.Department, name);
			return department;
		}

		/// <summary>The item of the browser's Tools menu with the given text (the plug-in's action names it by its text only).</summary>
		static ToolStripItem ToolsItem(BrowserForm browser, string text)
		{
			var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
			var item = tools.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);
			Assert.True(item != null, "Tools: " + string.Join(", ", tools.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)));
			Assert.True(item.Enabled, text + " is disabled");
			return item;
		}

		[Fact]
		public void TheWizardWritesTheDepartmentTreeIntoTheFile()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
			DS.OID sales = CreateDepartment(DepartmentDictionary.Folder.OID, "Sales " + suffix);
			DS.OID support = CreateDepartment(DepartmentDictionary.Folder.OID, "Support " + suffix);
			DS.OID desk = CreateDepartment(sales, "Help desk " + suffix);
			// The help desk moves from sales to support.
			_Client.Session.Session.ObjectDataManager.MoveChild(sales, Department.Attributes.Departments.Tag, support, Department.Attributes.Departments.Tag, desk);
			// An employee of the help desk among the employees' dictionary's employees (the dictionary as the EDMS module deploys it).
			var data = _Client.Session.Session.ObjectDataManager;
			if (!data.GetExistance(EmployeeDictionary.ID))
				data.CreateObjectWithOID(OIDs.FromString("0000000000000000FFFF00000000000000000000"), Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
					EmployeeDictionary.ID, Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(EmployeeDictionary.Category.OID,
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
			DS.OID employee = OIDs.NewOID(0);
			string login = "clerk" + suffix;
			new Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.User(_Client.Session.Session, "Clerk " + suffix, login, "Secret-4", employee, desk, OIDs.Unspecified)
				{ CategoryID = Employee.Category.OID }.Validate();
			data.AddChild(EmployeeDictionary.ID, EmployeeDictionary.Attributes.Employees.Tag, employee);

			BrowserForm browser = _Client.OnUi(() =>
			{
				var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
				var root = _Client.Session.OpenObject(DepartmentDictionary.Folder.OID);
				root.SetRoot();
				form.ObjectsTree.AppendRootObject(root, null);
				form.Show();
				Application.DoEvents();
				form.ObjectsTree.SelectItems(new Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectedItem(root));
				Application.DoEvents();
				return form;
			});
			try
			{
				// Tools > Organisation structure export opens the wizard (modal) on its file page.
				var started = _Client.BeginOnUi(() => ToolsItem(browser, "Organisation structure export").PerformClick());
				var wizard = (Dravodor.FUIS.Wizard.Master)_Client.WaitForForm(f => f.GetType().Name == "OrgStructureExportWizard" && f.Visible, 60, started);
				// The user names the file and goes on: the progress page writes the file (in a worker thread, the wizard pumping
				// its messages meanwhile) and the wizard ends there, or shows its error page.
				var page = _Client.OnUi(() =>
				{
					PluginClient.Find<TextBox>(wizard, "_TextBox_FileName").Text = _File;
					Assert.True(wizard.NextEnabled);
					wizard.MoveNext();
					return wizard.CurrentPage;
				});
				var error = page as Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage;
				Assert.True(error == null, error == null ? "" : error.Exception.ToString());
				Assert.Equal("ProgressPage", page.GetType().Name);
				_Client.OnUi(() => wizard.Close());
				Assert.Null(started());
				// The command disposes the closed wizard.
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => wizard.IsDisposed));
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}

			// The file holds the departments as they stand on the server: the help desk under support.
			XElement[] departments = XDocument.Load(_File).Root.Element("AllDepartments").Elements("Department").ToArray();
			XElement supportNode = departments.Single(d => (string)d.Element("DisplayName") == "Support " + suffix);
			Assert.Equal(OIDs.ToString(support), (string)supportNode.Element("IdentifierAsString"));
			Assert.Equal(new[] { "Help desk " + suffix }, supportNode.Element("Departments").Elements("Department").Select(d => (string)d.Element("DisplayName")));
			XElement salesNode = departments.Single(d => (string)d.Element("DisplayName") == "Sales " + suffix);
			Assert.Empty(salesNode.Element("Departments").Elements());
			// And the employees, each by his login and identifier.
			XElement user = XDocument.Load(_File).Root.Element("AllUsers").Elements("User").Single(u => (string)u.Element("Login") == login);
			Assert.Equal(OIDs.ToString(employee), (string)user.Element("IdentifierAsString"));
			Assert.Equal(OIDs.ToString(desk), (string)user.Element("DepartmentAsString"));
		}
	}
}
