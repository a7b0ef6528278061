using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Nomenclature = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Nomenclature;
using NomenclatureFolder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.Folder;
using ObjectWithNomenclature = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema.ObjectWithNomenklature;
using Routes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using RegisteredDocument = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Tests
{
	// The nomenclature transfer (210), loaded by the client from its Plugins folder beside the EDMS plug-ins (112: the nomenclature
	// dictionary's chooser), run from the Tools menu of an object browser of a client logged in to a server with the business-logic
	// module: for the chosen nomenclature (134's nomenclature categories and dictionary, which the module deploys as it starts) and
	// folder, the progress page moves the folder's registered documents of the period (the nomenclature's year, last year) that are not
	// in work (a started, unfinished route) from the folder's documents into the nomenclature's.
	public class NomenclatureTransferJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly BusinessLogicClient _Client;

		public NomenclatureTransferJobTests(BusinessLogicClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.NomenclatureTransfer.Plugin");
			const string Edms = "Dravodor.JalmeZo.EDMS.Plugins";
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.PluginManagment.LoadExtensionsFromAssembly(
				Assembly.LoadFrom(System.IO.Path.Combine(PluginClient.ClientFolder, "Plugins", Edms, Edms + ".dll")));
		}

		IObjectDataManager Data
		{
			get { return _Client.Session.Session.ObjectDataManager; }
		}

		IBusinessLogic2 BusinessLogic
		{
			get { return (IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"); }
		}

		DS.OID MakeDepartment(string name)
		{
			DS.OID department = OIDs.NewOID();
			BusinessLogic.DepartmentManagement.Create(DepartmentDictionary.Folder.OID, department, Department.Category.OID, Templates.Department, name);
			return department;
		}

		DS.OID MakeFolder(DS.OID parent, DS.TPropertyTag hierarchy, DS.OID category, string name, params DS.ObjectProperty[] properties)
		{
			return Data.CreateObject(parent, hierarchy, new[] {
				ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName) }.Concat(properties).ToArray());
		}

		DS.OID MakeDocument(DS.OID folder, string name, DateTime registered)
		{
			return MakeFolder(folder, Folder.Attributes.Documents.Tag, RegisteredDocument.Category.OID, name,
				ObjectPropertyBuilder.Create(registered, RegisteredDocument.Attributes.RegDate.Tag));
		}

		bool Holds(DS.OID folder, DS.OID document)
		{
			return Data.GetChildren(folder, Folder.Attributes.Documents.Tag).Contains(document, OIDs.EqualityComparer.Instance);
		}

		static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
		}

		/// <summary>Next (Finish on the last page), as the user clicks it; from the choices page the progress page moves the documents.</summary>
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
		public void TheWizardMovesTheFoldersDocumentsOfThePeriodIntoTheNomenclature()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID department = MakeDepartment("Department " + suffix);
			// The department's folder (the folder browser's root) with the folder of documents in it; the department's nomenclature
			// folder of last year with the nomenclature in it.
			DS.OID departmentFolder = MakeFolder(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, Folder.Category.OID,
				"Department folder " + suffix);
			Data.SetProperties(department, ObjectPropertyBuilder.Create(departmentFolder, Department.Attributes.Folder.Tag));
			DS.OID folder = MakeFolder(departmentFolder, Folder.Attributes.Folders.Tag, Folder.Category.OID, "Folder " + suffix);
			int lastYear = DateTime.Now.Year - 1;
			DS.OID year = MakeFolder(department, ObjectWithNomenclature.Attributes.Folders.Tag, NomenclatureFolder.Category.OID, lastYear.ToString());
			DS.OID nomenclature = MakeFolder(year, NomenclatureFolder.Attributes.Nomenklatures.Tag, Nomenclature.Category.OID, "Nomenclature " + suffix,
				ObjectPropertyBuilder.Create(department, Nomenclature.Attributes.Department.Tag));
			DS.OID ofThePeriod = MakeDocument(folder, "Of the period " + suffix, new DateTime(lastYear, 6, 15));
			DS.OID later = MakeDocument(folder, "Later " + suffix, new DateTime(lastYear + 1, 1, 15));
			// In work: its route has started and not finished.
			DS.OID inWork = MakeDocument(folder, "In work " + suffix, new DateTime(lastYear, 6, 15));
			MakeFolder(inWork, Routes.Document.Attributes.Routes.Tag, Routes.Route.Category.OID, "Route " + suffix,
				ObjectPropertyBuilder.Create(DateTime.Now, Routes.Route.Attributes.StartDate.Tag));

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
				// Tools > the transfer ("Номенклатурный Перевод"): the wizard (modal) on its welcome page.
				var started = _Client.BeginOnUi(() =>
				{
					var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
					tools.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Номенклатурный Перевод").PerformClick();
				});
				var wizard = (Dravodor.FUIS.Wizard.Master)_Client.WaitForForm(f => f.GetType().Name == "NomenclatureTransferWizard" && f.Visible, 60, started);
				Assert.Equal("WelcomePage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
				ClickNext(wizard);
				Assert.Equal("SelectPage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
				// The nomenclature's chooser: the nomenclature dictionary's window, its departments' tree and the nomenclatures of the
				// selected department and year; the year typed, the department's node clicked, its nomenclature's row clicked, Choose.
				var choosing = _Client.BeginOnUi(() => PluginClient.Find<Button>(wizard, "_Button_Nomenklature").PerformClick());
				var chooser = _Client.WaitForForm(f => f.GetType().Name == "DefaultWindowForm" && f.Visible, 60, choosing);
				Control form = null;
				PluginClient.WaitUntil(30, () => (form = _Client.OnUi(() => Controls(chooser).FirstOrDefault(c => c.GetType().Name == "NomenklatureChooseInplaceForm"))) != null,
					() => _Client.OnUi(() => PluginClient.Dump(chooser)));
				_Client.OnUi(() => Controls(form).OfType<NumericUpDown>().Single().Value = lastYear);
				TreeNode departmentNode = null;
				PluginClient.WaitUntil(30, () => (departmentNode = _Client.OnUi(() => Controls(form).OfType<TreeView>().Single().Nodes.Cast<TreeNode>()
					.SelectMany(n => n.Nodes.Cast<TreeNode>()).FirstOrDefault(n => n.Text == "Department " + suffix))) != null,
					() => _Client.OnUi(() => PluginClient.Dump(form)));
				_Client.OnUi(() => departmentNode.TreeView.SelectedNode = departmentNode);
				var nomenclatures = _Client.OnUi(() => Controls(form).OfType<ObjectContainerControl>().Single());
				// The list may still show the rows it listed before the department was selected: wait for the nomenclature's own row.
				DataGridViewCell cell = null;
				PluginClient.WaitUntil(30, () => (cell = _Client.OnUi(() => nomenclatures.DataGridView.Rows.Cast<DataGridViewRow>()
					.SelectMany(r => r.Cells.Cast<DataGridViewCell>()).SingleOrDefault(c => Equals(c.FormattedValue, "Nomenclature " + suffix)))) != null,
					() => _Client.OnUi(() => PluginClient.Dump(form)));
				_Client.OnUi(() => nomenclatures.DataGridView.CurrentCell = cell);
				// The window's Choose button ("Выбрать"), which chooses the selected row.
				ToolStripItem choose = null;
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => (choose = Controls(chooser).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripButton>())
					.FirstOrDefault(i => i.Text == "Выбрать" && i.Available)) != null && choose.Enabled),
					() => _Client.OnUi(() => string.Join(", ", Controls(chooser).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
						.Select(i => i.Text + (i.Enabled ? "" : " (disabled)") + (i.Available ? "" : " (hidden)")))));
				_Client.OnUi(() => choose.PerformClick());
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => !chooser.Visible));
				Assert.Null(choosing());
				Assert.Equal("Nomenclature " + suffix, _Client.OnUi(() => PluginClient.Find<TextBox>(wizard, "_TextBox_Nomenklature").Text));
				Assert.Equal("Department " + suffix, _Client.OnUi(() => PluginClient.Find<TextBox>(wizard, "_TextBox_Department").Text));
				// Without a folder the page refuses to go on.
				_Client.OnUi(() => PluginClient.Find<Button>(wizard, "_NextButton").PerformClick());
				Assert.Equal("SelectPage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));

				// The department again: its dialog (the department dictionary's tree, the nomenclature's department preselected), the
				// department's node picked, OK.
				var picking = _Client.BeginOnUi(() => PluginClient.Find<Button>(wizard, "_Button_Department").PerformClick());
				var departments = _Client.WaitForForm(f => f.GetType().Name == "SelectDepartmentDialog" && f.Visible, 60, picking);
				// The dialog opens with the dictionary's node expanded; the department's node, as the user clicks it.
				TreeNode node = null;
				PluginClient.WaitUntil(30, () => (node = _Client.OnUi(() => Controls(departments).OfType<TreeView>().Single().Nodes.Cast<TreeNode>()
					.SelectMany(n => n.Nodes.Cast<TreeNode>()).FirstOrDefault(n => n.Text == "Department " + suffix))) != null,
					() => PluginClient.Dump(departments));
				_Client.OnUi(() =>
				{
					node.TreeView.SelectedNode = node;
					PluginClient.Find<Button>(departments, "_OKButton").PerformClick();
				});
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => !departments.Visible));
				Assert.Null(picking());
				Assert.Equal("Department " + suffix, _Client.OnUi(() => PluginClient.Find<TextBox>(wizard, "_TextBox_Department").Text));

				// The folder: a browser rooted at the department's folder; its Folders node clicked, the folder's row chosen (Enter).
				picking = _Client.BeginOnUi(() => PluginClient.Find<Button>(wizard, "_Button_Folder").PerformClick());
				var folders = (BrowserForm)_Client.WaitForForm(f => f is BrowserForm && f != browser && f.Visible, 60, picking);
				_Client.OnUi(() =>
				{
					var tree = Controls(folders).OfType<TreeView>().Single();
					tree.Nodes[0].Expand();
					var container = tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == Folder.Attributes.Folders.Name);
					Assert.True(container != null, "The tree shows: " + string.Join(" | ", tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.GetType().Name + " " + n.Text)));
					tree.SelectedNode = container;
				});
				ObjectContainerInplaceForm list = null;
				PluginClient.WaitUntil(30, () => (list = _Client.OnUi(() => Controls(folders).OfType<ObjectContainerInplaceForm>()
					.FirstOrDefault(f => f.ContainerAttribute != null && f.ContainerAttribute.Name == Folder.Attributes.Folders.Name))) != null,
					() => "The browser shows no list of folders:\n" + _Client.OnUi(() => PluginClient.Dump(folders)));
				_Client.OnUi(() =>
				{
					Control page = list;
					while (!(page is TabPage)) page = page.Parent;
					((TabControl)page.Parent).SelectedTab = (TabPage)page;
				});
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => list.ObjectContainerView.DataGridView.RowCount > 0));
				_Client.OnUi(() =>
				{
					list.SetSelection(new[] { folder });
					list.GetType().GetMethod("OpenOrChooseSelectedObjects", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, null);
				});
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => !folders.Visible));
				// The page fills its box once the browser's modal loop has returned (and the folder is opened on the server).
				PluginClient.WaitUntil(30, () => picking() != null || _Client.OnUi(() => PluginClient.Find<TextBox>(wizard, "_TextBox_Folder").Text) != "");
				Assert.Null(picking());
				Assert.Equal("Folder " + suffix, _Client.OnUi(() => PluginClient.Find<TextBox>(wizard, "_TextBox_Folder").Text));
				ClickNext(wizard);
				Assert.Equal("FinishPage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
				Assert.Equal(1, _Client.OnUi(() => (int)wizard.GetType().GetField("DocumentsCount").GetValue(wizard)));
				ClickNext(wizard);
				Assert.Null(started());
				// The command disposes the closed wizard.
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => wizard.IsDisposed));
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}

			Assert.True(Holds(nomenclature, ofThePeriod));
			Assert.False(Holds(folder, ofThePeriod));
			Assert.True(Holds(folder, later));
			Assert.False(Holds(nomenclature, later));
			Assert.True(Holds(folder, inWork));
			Assert.False(Holds(nomenclature, inWork));
		}
	}
}
