using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Tests
{
	// The department importer (200), loaded by the client from its Plugins folder, run from the Tools menu of a client logged in to
	// a server with the business-logic module: a staff list file the test wrote goes through the wizard's pages (file, sheets,
	// root department and template) and its departments are made on the server under the chosen root, nested by their codes.
	public class DepartmentImportJobTests : IClassFixture<BusinessLogicClient>, IDisposable
	{
		readonly BusinessLogicClient _Client;
		readonly Assembly _PlugIn;
		readonly string _File = Path.Combine(Path.GetTempPath(), "staff-" + Guid.NewGuid().ToString("N") + ".xlsx");

		public DepartmentImportJobTests(BusinessLogicClient client)
		{
			_Client = client;
			_PlugIn = PluginClient.LoadPlugin("Dravodor.JalmeZo.DepartmentImporter.Plugin");
		}

		public void Dispose()
		{
			File.Delete(_File);
		}

		DS.OID[] Children(DS.OID parent)
		{
			return _Client.Session.Session.ObjectDataManager.GetChildren(new[] { parent }, new[] { Department.Attributes.Departments.Tag },
				default(DS.TableRestriction), default(DS.SortOrderSet));
		}

		string Name(DS.OID department)
		{
			return _Client.Session.Session.ObjectDataManager.GetObjectDisplayNames(new[] { department })[0];
		}

		[Fact]
		public void TheWizardMakesTheDepartmentsOfTheFileUnderTheChosenRoot()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
			ImportFile.Write(_File, ("Staff", new[]
			{
				new[] { "Code", "Department" },
				new[] { "1", "Head office " + suffix },
				new[] { "1.1", "Accounts " + suffix },
				new[] { "1.2", "Legal " + suffix },
			}));
			// The root the departments go under: a department of the dictionary.
			DS.OID root = OIDs.NewOID();
			var businessLogic = (Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2)_Client.Session.Session.ExternalModulesManager
				.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2");
			businessLogic.DepartmentManagement.Create(DepartmentDictionary.Folder.OID, root, Department.Category.OID, Templates.Department, "Imported " + suffix);

			BrowserForm browser = _Client.OnUi(() =>
			{
				var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
				var dictionary = _Client.Session.OpenObject(DepartmentDictionary.Folder.OID);
				dictionary.SetRoot();
				form.ObjectsTree.AppendRootObject(dictionary, null);
				form.Show();
				Application.DoEvents();
				form.ObjectsTree.SelectItems(new Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectedItem(dictionary));
				Application.DoEvents();
				return form;
			});
			try
			{
				// Tools > (the plug-in's command) opens the wizard, modal, on its file page.
				string text = new ResourceManager("Dravodor.JalmeZo.DepartmentImporter.Plugin.Resource", _PlugIn).GetString("Name");
				var started = _Client.BeginOnUi(() =>
				{
					var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
					tools.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
				});
				var wizard = (Master)_Client.WaitForForm(f => f is Master && f.GetType().Name == "Wizard" && f.Visible, 60, started);
				Page page = _Client.OnUi(() =>
				{
					// The file, then its sheet, then the root department and the department template, as the user fills them in.
					PluginClient.Find<TextBox>(wizard, "_TextBox_FileName").Text = _File;
					wizard.MoveNext();
					var sheets = wizard.CurrentPage.Controls.OfType<CheckedListBox>().Single();
					Assert.Equal(new[] { "Staff" }, sheets.Items.Cast<string>());
					sheets.SetItemChecked(0, true);
					wizard.MoveNext();
					Assert.Equal("SelectRoot", wizard.CurrentPage.GetType().Name);
					PluginClient.Find<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl>(
						wizard.CurrentPage, "objectRefRootDepartment").Value = root;
					PluginClient.Find<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl>(
						wizard.CurrentPage, "objectRefTemplate").Value = Templates.Department;
					// The import page makes the departments (in a worker thread, the wizard pumping its messages) and goes on to the end.
					wizard.MoveNext();
					return wizard.CurrentPage;
				});
				var error = page as Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage;
				Assert.True(error == null, error == null ? "" : error.Exception.ToString());
				Assert.Equal("FinishPage", page.GetType().Name);
				_Client.OnUi(() => wizard.Close());
				Assert.Null(started());
				// The command disposes the wizard once it closes; a second Dispose here does nothing more.
				_Client.OnUi(() => wizard.Dispose());
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}

			// Head office under the root, accounts and legal under the head office.
			DS.OID head = Assert.Single(Children(root));
			Assert.Equal("Head office " + suffix, Name(head));
			Assert.Equal(new[] { "Accounts " + suffix, "Legal " + suffix }, Children(head).Select(Name).OrderBy(n => n));
		}
	}
}
