using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using DocumentProject = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document;
using EDMSTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using HomeFolders = Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.ManagerDocumentsProjects.Plugin.Tests
{
	// The participants' document projects wizard (207), loaded by the client from its Plugins folder, run from the Tools menu of a
	// client logged in to a server with the business-logic module, which deploys the document project category (015) as it starts. The
	// users' project subsystem (096) is deployed by the EDMS module (034), started in the server's embedded loader. An employee gets its projects
	// folder ("Projects") from its template through the module (EmployeeManagement.ChangeTemplate). In the wizard the user picks add or
	// remove, ticks employees on the route wizard's participants page and document project types (the children of the document project
	// category) on the next page; the progress page adds them to (or removes them from) the document types available to create of each
	// ticked employee's projects folder.
	public class ManagerDocumentsProjectsJobTests : IClassFixture<BusinessLogicClient>
	{
		const string Command = "Documents of the participants projects";
		readonly BusinessLogicClient _Client;

		public ManagerDocumentsProjectsJobTests(BusinessLogicClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.ManagerDocumentsProjects.Plugin");
			// The EDMS module (034), which deploys the users' project subsystem as it starts, in the server's embedded loader, from its
			// package in the server's EM folder as the console's Connect new module reads it.
			string url = _Client.PackageUrl("Dravodor.JalmeZo.ExternalModules.EDMS.Components");
			var modules = _Client.Session.Session.ExternalModulesManager;
			ExternalModuleInformation edms = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == "EDMS");
			if (edms == null)
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = "EDMS", DisplayName = "EDMS", UserAccount = OIDs.Unspecified,
					URL = url, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			else if (edms.URL != url)
			{
				if (edms.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(edms.ObjectID);
				edms.URL = url;
				modules.ChangeExternalModule(edms);
			}
			edms = modules.GetExternalModules().First(m => m.UniqueName == "EDMS");
			if (edms.Status != ExternalModuleInformation.StatusEnum.Started)
				modules.StartExternalModule(edms.ObjectID);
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

		/// <summary>A document type as the administrator makes it: a document category (with a subject) under the given parent categories.</summary>
		DS.OID MakeDocumentType(string name, params DS.OID[] parents)
		{
			return Data.CategoriesManager.CreateCategory(new CategoryDescription
			{
				Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
				CategoryCategoryOID = OIDs.Unspecified, ParentCategoryOIDs = parents,
				Attributes = new[]
				{
					new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)AttributeFormat.String,
						OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, CategoriesSchema.Categories.CategoryAttributeOID)
				}
			}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
		}

		/// <summary>
		/// A new employee template whose employees get a home folder (the home folder template) holding their projects folder: a
		/// required folder whose unique name is the name of the project subsystem's attribute.
		/// </summary>
		DS.OID MakeTemplate(string suffix)
		{
			DS.OID template = Data.CreateObject(EmployeeTemplateDictionary.Folder.OID, EmployeeTemplateDictionary.Attributes.Templates.Tag,
				ObjectPropertyBuilder.Create(EmployeeTemplate.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Projects template " + suffix, ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(HomeFolders.Objects.HomeFolderTemplate, EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag));
			Data.CreateObject(template, EmployeeTemplate.Attributes.RequiredFolders.Tag,
				ObjectPropertyBuilder.Create(Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Projects", ObjectsSchema.PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(EDMSTags.User_ProjectSubsystem.Projects_Name, CategoriesSchema.PropertyTags.UniqueName));
			return template;
		}

		DS.OID MakeDepartment(string name)
		{
			DS.OID department = OIDs.NewOID();
			BusinessLogic.DepartmentManagement.Create(DepartmentDictionary.Folder.OID, department, Department.Category.OID, Templates.Department, name);
			return department;
		}

		/// <summary>An active employee of the department; with a template, the module applies it (its projects folder).</summary>
		DS.OID MakeEmployee(string name, DS.OID department, DS.OID? template)
		{
			DS.OID employee = _Client.Session.Session.AccessControlManager.UserManagment.Create(
				new UserInfo { Login = "projects" + Guid.NewGuid().ToString("N").Substring(0, 8), FullName = name });
			Data.SetProperties(employee, ObjectPropertyBuilder.Create(Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
			Data.AddChild(employee, Employee.Attributes.Department.Tag, department);
			// The participants' lists show the active employees only.
			Data.SetProperties(employee, ObjectPropertyBuilder.Create(EmployeeState.States.Active.OID, Employee.Attributes.State.Tag));
			if (template.HasValue)
				BusinessLogic.EmployeeManagement.ChangeTemplate(employee, Employee.Category.OID, template.Value);
			return employee;
		}

		/// <summary>The employee's projects folder, or null when it has none.</summary>
		DS.OID? ProjectsOf(DS.OID employee)
		{
			DS.ObjectProperty property = Data.GetProperties(employee, EDMSTags.User_ProjectSubsystem.Projects)[0];
			if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(property.PropertyTag, EDMSTags.User_ProjectSubsystem.Projects)) return null;
			return property.Value.GetoidVal();
		}

		DS.OID[] AvailableToCreate(DS.OID folder)
		{
			return Data.GetChildren(folder, Folder.Attributes.DocumentTypesAvailableToCreate.Tag);
		}

		/// <summary>Tools > the command in an object browser: the wizard (modal) on its welcome page; the steps drive it, then it is closed.</summary>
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
					tools.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Command).PerformClick();
				});
				var wizard = (Dravodor.FUIS.Wizard.Master)_Client.WaitForForm(f => f.GetType().Name == "ManagerDocumentsProjects" && f.Visible, 60, started);
				try
				{
					Assert.Equal(Command, _Client.OnUi(() => wizard.Text));
					Assert.Equal("WelcomePage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
					steps(wizard);
				}
				finally
				{
					_Client.OnUi(() => wizard.Close());
				}
				Assert.Null(started());
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}
		}

		/// <summary>Next (Finish on the last page), as the user clicks it; from the types page the progress page runs the change.</summary>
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

		/// <summary>On the action page the user picks add (the default) or remove.</summary>
		void ChooseAction(Dravodor.FUIS.Wizard.Master wizard, bool remove)
		{
			Assert.Equal("SelectAction", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
			_Client.OnUi(() => PluginClient.Find<RadioButton>(wizard, remove ? "DeleteDocuments" : "AddDocuments").Checked = true);
		}

		/// <summary>On the participants page the user opens the department in the tree and ticks the employees in its list.</summary>
		void TickEmployees(Dravodor.FUIS.Wizard.Master wizard, string department, params string[] employees)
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
				var items = list.Items.Cast<ListViewItem>().Where(i => employees.Contains(i.Text)).ToArray();
				if (items.Length < employees.Length) return false;
				foreach (var item in items) item.Checked = true;
				return true;
			}), () => _Client.OnUi(() => string.Join(", ", list.Items.Cast<ListViewItem>().Select(i => i.Text))));
		}

		/// <summary>The document types the types page lists (its rows, in order).</summary>
		DS.OID[] ListedTypes(Dravodor.FUIS.Wizard.Master wizard)
		{
			return _Client.OnUi(() =>
			{
				var control = Descendants(wizard.CurrentPage).OfType<CategorySelectionControl>().Single();
				var rows = control.ContainerControl.ObjectContainer;
				rows.Position = 0;
				return rows.QueryObjects(rows.Count, true).Select(row => row.Id).ToArray();
			});
		}

		/// <summary>The types ticked on the types page.</summary>
		DS.OID[] TickedTypes(Dravodor.FUIS.Wizard.Master wizard)
		{
			return _Client.OnUi(() => Descendants(wizard.CurrentPage).OfType<CategorySelectionControl>().Single().SelectedItems);
		}

		/// <summary>On the types page the user clicks the check box of each given type's row (ticks it, or unticks a ticked one).</summary>
		void ClickTypes(Dravodor.FUIS.Wizard.Master wizard, params DS.OID[] types)
		{
			Assert.Equal("SelectedDocuments", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
			DS.OID[] listed = ListedTypes(wizard);
			_Client.OnUi(() =>
			{
				var grid = Descendants(wizard.CurrentPage).OfType<CategorySelectionControl>().Single().ContainerControl.DataGridView;
				MethodInfo click = typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (DS.OID type in types)
				{
					int row = Array.FindIndex(listed, t => OIDs.Equals(t, type));
					Assert.True(row >= 0, "not listed: " + OIDs.ToString(type));
					click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row) });
				}
			});
		}

		[Fact]
		public void TheWizardAddsTheTickedDocumentProjectTypesToTheProjectsFoldersOfTheTickedEmployees()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID contract = MakeDocumentType("Contract project " + suffix, Document.Category.OID, DocumentProject.Category.OID);
			DS.OID order = MakeDocumentType("Order project " + suffix, Document.Category.OID, DocumentProject.Category.OID);
			DS.OID letter = MakeDocumentType("Letter " + suffix, Document.Category.OID);
			DS.OID template = MakeTemplate(suffix);
			DS.OID department = MakeDepartment("Department " + suffix);
			DS.OID author = MakeEmployee("Author " + suffix, department, template);
			// An employee without a projects folder (no template) is ticked too: it gets nothing and stops nothing.
			DS.OID other = MakeEmployee("Other " + suffix, department, null);
			DS.OID projects = ProjectsOf(author).Value;
			Assert.Null(ProjectsOf(other));
			Assert.Empty(AvailableToCreate(projects));

			InTheWizard(wizard =>
			{
				ClickNext(wizard);
				ChooseAction(wizard, false);
				ClickNext(wizard);
				TickEmployees(wizard, "Department " + suffix, "Author " + suffix, "Other " + suffix);
				ClickNext(wizard);
				// The page lists the children of the document project category only.
				DS.OID[] listed = ListedTypes(wizard);
				Assert.Contains(contract, listed, OIDs.EqualityComparer.Instance);
				Assert.Contains(order, listed, OIDs.EqualityComparer.Instance);
				Assert.DoesNotContain(letter, listed, OIDs.EqualityComparer.Instance);
				Assert.False(_Client.OnUi(() => wizard.NextEnabled));
				ClickTypes(wizard, contract);
				ClickNext(wizard);
				Assert.Equal("FinishPage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
			});

			Assert.Equal(new[] { contract }, AvailableToCreate(projects), OIDs.EqualityComparer.Instance);
			Assert.Null(ProjectsOf(other));
		}

		[Fact]
		public void AgainOnTheFinishPageGoesBackToTheActionAndRemovingTakesTheTickedTypesOut()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID contract = MakeDocumentType("Contract project " + suffix, Document.Category.OID, DocumentProject.Category.OID);
			DS.OID order = MakeDocumentType("Order project " + suffix, Document.Category.OID, DocumentProject.Category.OID);
			DS.OID department = MakeDepartment("Department " + suffix);
			DS.OID author = MakeEmployee("Author " + suffix, department, MakeTemplate(suffix));
			DS.OID projects = ProjectsOf(author).Value;

			InTheWizard(wizard =>
			{
				ClickNext(wizard);
				ChooseAction(wizard, false);
				ClickNext(wizard);
				TickEmployees(wizard, "Department " + suffix, "Author " + suffix);
				ClickNext(wizard);
				ClickTypes(wizard, contract, order);
				ClickNext(wizard);
				Assert.Equal(2, AvailableToCreate(projects).Length);
				// Again, then Finish: the wizard stays open and goes back to the action page; the user picks remove this time.
				_Client.OnUi(() => PluginClient.Find<CheckBox>(wizard, "_CheckBox_Again").Checked = true);
				ClickNext(wizard);
				Assert.True(_Client.OnUi(() => wizard.Visible));
				ChooseAction(wizard, true);
				ClickNext(wizard);
				TickEmployees(wizard, "Department " + suffix, "Author " + suffix);
				ClickNext(wizard);
				// The types page keeps the ticks of the first pass: the user unticks the order project.
				Assert.Equal(2, TickedTypes(wizard).Length);
				ClickTypes(wizard, order);
				Assert.Equal(new[] { contract }, TickedTypes(wizard), OIDs.EqualityComparer.Instance);
				ClickNext(wizard);
				Assert.Equal("FinishPage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
			});

			Assert.Equal(new[] { order }, AvailableToCreate(projects), OIDs.EqualityComparer.Instance);
		}

		[Fact]
		public void BackToTheActionPageKeepsRemoveWhenTheUserLeavesItChecked()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID contract = MakeDocumentType("Contract project " + suffix, Document.Category.OID, DocumentProject.Category.OID);
			DS.OID department = MakeDepartment("Department " + suffix);
			DS.OID author = MakeEmployee("Author " + suffix, department, MakeTemplate(suffix));
			DS.OID projects = ProjectsOf(author).Value;
			Data.AddChild(projects, Folder.Attributes.DocumentTypesAvailableToCreate.Tag, contract);

			InTheWizard(wizard =>
			{
				ClickNext(wizard);
				ChooseAction(wizard, true);
				ClickNext(wizard);
				// Back to the action page and on again, remove still checked.
				_Client.OnUi(() => PluginClient.Find<Button>(wizard, "_BackButton").PerformClick());
				Assert.Equal("SelectAction", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
				ClickNext(wizard);
				TickEmployees(wizard, "Department " + suffix, "Author " + suffix);
				ClickNext(wizard);
				ClickTypes(wizard, contract);
				ClickNext(wizard);
			});

			Assert.Empty(AvailableToCreate(projects));
		}
	}
}
