using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ViewUpdater.Plugin.Tests
{
	// The employees update (214), loaded by the client from its Plugins folder, run from the Tools menu of a client logged in to a
	// server with the business-logic module: on the route wizard's participants page the user ticks an employee of a department,
	// the progress page updates the employee through the module (EmployeeManagement.UpdateEmployee), which re-applies the
	// employee's template: the employee gets the roles (groups) the template names.
	public class ViewUpdaterJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly BusinessLogicClient _Client;

		public ViewUpdaterJobTests(BusinessLogicClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.ViewUpdater.Plugin");
		}

		IObjectDataManager Data
		{
			get { return _Client.Session.Session.ObjectDataManager; }
		}

		IBusinessLogic2 BusinessLogic
		{
			get { return (IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"); }
		}

		static IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control control in Descendants(child)) yield return control;
			}
		}

		static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in Nodes(node.Nodes)) yield return child;
			}
		}

		/// <summary>A new employee template whose roles are one new group (the role).</summary>
		DS.OID MakeTemplate(string suffix, out DS.OID role)
		{
			role = _Client.Session.Session.AccessControlManager.GroupManagment.Create("Updated role " + suffix, string.Empty);
			DS.OID template = Data.CreateObject(EmployeeTemplateDictionary.Folder.OID, EmployeeTemplateDictionary.Attributes.Templates.Tag,
				ObjectPropertyBuilder.Create(EmployeeTemplate.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Template " + suffix, ObjectsSchema.PropertyTags.DisplayName));
			Data.AddChild(template, EmployeeTemplate.Attributes.Roles.Tag, role);
			return template;
		}

		DS.OID MakeDepartment(string name)
		{
			DS.OID department = OIDs.NewOID();
			BusinessLogic.DepartmentManagement.Create(DepartmentDictionary.Folder.OID, department, Department.Category.OID, Templates.Department, name);
			return department;
		}

		/// <summary>An active employee of the department with the template, not yet in the template's roles.</summary>
		DS.OID MakeEmployee(string name, DS.OID template, DS.OID department)
		{
			DS.OID employee = _Client.Session.Session.AccessControlManager.UserManagment.Create(
				new UserInfo { Login = "employee" + Guid.NewGuid().ToString("N").Substring(0, 8), FullName = name });
			Data.SetProperties(employee, ObjectPropertyBuilder.Create(Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(template, Employee.Attributes.Template.Tag));
			Data.AddChild(employee, Employee.Attributes.Department.Tag, department);
			// The participants' lists show the active employees only.
			Data.SetProperties(employee, ObjectPropertyBuilder.Create(EmployeeState.States.Active.OID, Employee.Attributes.State.Tag));
			return employee;
		}

		bool HasRole(DS.OID employee, DS.OID role)
		{
			return _Client.Session.Session.AccessControlManager.UserManagment.GetUserGroups(employee).Contains(role, OIDs.EqualityComparer.Instance);
		}

		/// <summary>
		/// Tools > Updating the selected employees in an object browser: the route wizard (modal) on its participants page; the
		/// steps drive it, then it is closed.
		/// </summary>
		void InTheWizard(Action<Dravodor.FUIS.Wizard.Master> steps)
		{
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
				var started = _Client.BeginOnUi(() =>
				{
					var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
					tools.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Updating the selected employees").PerformClick();
				});
				var wizard = (Dravodor.FUIS.Wizard.Master)_Client.WaitForForm(f => f is RouteWizard && f.Visible, 60, started);
				Assert.Equal("Updating the selected employees", _Client.OnUi(() => wizard.Text));
				Assert.IsType<SelectRouteActors>(_Client.OnUi(() => wizard.CurrentPage));
				steps(wizard);
				_Client.OnUi(() => wizard.Close());
				Assert.Null(started());
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}
		}

		/// <summary>On the participants page the user opens the department in the tree and ticks the employee in its list.</summary>
		void Tick(Dravodor.FUIS.Wizard.Master wizard, string department, string employee)
		{
			var page = _Client.OnUi(() => (SelectRouteActors)wizard.CurrentPage);
			var tree = _Client.OnUi(() => Descendants(page).OfType<TreeView>().First());
			PluginClient.WaitUntil(60, () => _Client.OnUi(() =>
			{
				foreach (TreeNode node in Nodes(tree.Nodes).ToArray())
				{
					if (node.Text == department)
					{
						tree.SelectedNode = node;
						return true;
					}
					if (!node.IsExpanded && node.Nodes.Count > 0) node.Expand();
				}
				return false;
			}), () => _Client.OnUi(() => string.Join(", ", Nodes(tree.Nodes).Select(n => n.Text))));
			var list = _Client.OnUi(() => Descendants(page).OfType<ListView>().First());
			PluginClient.WaitUntil(30, () => _Client.OnUi(() =>
			{
				var item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == employee);
				if (item == null) return false;
				item.Checked = true;
				return true;
			}), () => _Client.OnUi(() => string.Join(", ", list.Items.Cast<ListViewItem>().Select(i => i.Text))));
		}

		/// <summary>
		/// Next (Finish on the last page), as the user clicks it; from the participants page the progress page updates the ticked
		/// employees (in a worker thread) and the wizard goes on to its finish page, or to its error page.
		/// </summary>
		void ClickNext(Dravodor.FUIS.Wizard.Master wizard)
		{
			_Client.OnUi(() =>
			{
				Assert.True(wizard.NextEnabled);
				PluginClient.Find<Button>(wizard, "_NextButton").PerformClick();
			});
			PluginClient.WaitUntil(60, () => _Client.OnUi(() => !(wizard.CurrentPage is Dravodor.FUIS.Wizard.Blocks.ActionsPage)));
			var error = _Client.OnUi(() => wizard.CurrentPage as Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage);
			Assert.True(error == null, error == null ? "" : error.Exception.ToString());
		}

		[Fact]
		public void TheWizardGivesTheTickedEmployeeTheRolesOfItsTemplate()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID role;
			DS.OID template = MakeTemplate(suffix, out role);
			DS.OID department = MakeDepartment("Department " + suffix);
			DS.OID employee = MakeEmployee("Employee " + suffix, template, department);
			DS.OID other = MakeEmployee("Other employee " + suffix, template, department);
			Assert.False(HasRole(employee, role));

			InTheWizard(wizard =>
			{
				Tick(wizard, "Department " + suffix, "Employee " + suffix);
				ClickNext(wizard);
				Assert.Equal("FinishPage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
			});

			Assert.True(HasRole(employee, role));
			Assert.False(HasRole(other, role));
		}

		[Fact]
		public void AgainOnTheFinishPageGoesBackToTheParticipantsAndUpdatesThoseTickedThen()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID role;
			DS.OID template = MakeTemplate(suffix, out role);
			DS.OID department = MakeDepartment("Department " + suffix);
			DS.OID first = MakeEmployee("First employee " + suffix, template, department);
			DS.OID second = MakeEmployee("Second employee " + suffix, template, department);

			InTheWizard(wizard =>
			{
				Tick(wizard, "Department " + suffix, "First employee " + suffix);
				ClickNext(wizard);
				Assert.True(HasRole(first, role));
				Assert.False(HasRole(second, role));
				// Again, then Finish: the wizard stays open on the participants page; the second employee is ticked too.
				_Client.OnUi(() => PluginClient.Find<CheckBox>(wizard, "_CheckBox_Again").Checked = true);
				ClickNext(wizard);
				Assert.IsType<SelectRouteActors>(_Client.OnUi(() => wizard.CurrentPage));
				Assert.True(_Client.OnUi(() => wizard.Visible));
				Tick(wizard, "Department " + suffix, "Second employee " + suffix);
				ClickNext(wizard);
				Assert.Equal("FinishPage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
			});

			Assert.True(HasRole(second, role));
		}
	}
}
