using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using VchasnoSchema = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Vchasno.Plugin.Tests
{
	// The Vchasno settings form (163), loaded by the client from its Plugins folder, on a department of the business logic (134 running
	// beside the server) whose category takes the Vchasno module's settings and department extenders (190's own schema XML, imported as
	// its SchemaLoader imports it): the integration switched on with the service's URL and token in the department's window is stored on
	// the department; a department without a Vchasno inbox folder cannot have it switched on.
	public class SettingsJobTests : IClassFixture<BusinessLogicClient>
	{
		const string Schema = "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.";

		readonly BusinessLogicClient _Client;
		readonly string _Suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

		public SettingsJobTests(BusinessLogicClient client)
		{
			_Client = client;
			var module = Assembly.LoadFile(Path.GetFullPath(Path.Combine(PluginClient.TestFolder, "..", "Dravodor.JalmeZo.ExternalModules.Vchasno",
				"Dravodor.JalmeZo.ExternalModules.Vchasno.dll")));
			_Client.DeployCategories(module, Schema + "Category.Vchasno.Department.Settings.xml");
			_Client.DeployCategories(module, Schema + "Category.Department.xml");
			PluginClient.LoadPlugin("Dravodor.JalmeZo.Vchasno.Plugin");
		}

		DS.OID NewDepartment(bool withInbox)
		{
			var session = _Client.Session.Session;
			DS.OID department = OIDs.NewOID();
			using (var businessLogic = (IBusinessLogic2)session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
				businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, "Vchasno " + _Suffix);
			if (withInbox)
			{
				// The administrator names the folder the module puts the department's incoming Vchasno documents in.
				DS.OID inbox = session.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Vchasno inbox " + _Suffix, ObjectsSchema.PropertyTags.DisplayName));
				session.ObjectDataManager.SetProperties(department, ObjectPropertyBuilder.Create(inbox, VchasnoSchema.Department.Attributes.VchasnoInboxFolder.Tag));
			}
			return department;
		}

		IWindowForm Open(DS.OID department)
		{
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, department, null, true));
			_Client.WaitForWindow(window);
			return window;
		}

		[Fact]
		public void TheIntegrationSwitchedOnInTheDepartmentsWindowIsStoredOnTheDepartment()
		{
			DS.OID department = NewDepartment(true);
			IWindowForm window = Open(department);
			try
			{
				_Client.OnUi(() =>
				{
					Control form = PluginClient.ShowPage(window, "SettingsForm");
					var enable = PluginClient.Find<CheckBox>(form, "_CheckBoxEnable");
					Assert.True(enable.Enabled);
					enable.Checked = true;
					PluginClient.Find<TextBox>(form, "_URLTextBox").Text = "https://vchasno.example/" + _Suffix;
					PluginClient.Find<TextBox>(form, "_TokenTextBox").Text = "token-" + _Suffix;
				});
				_Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
				Assert.Empty(_Client.TakeShownErrors());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}

			DS.ObjectProperty[] stored = _Client.Session.Session.ObjectDataManager.GetProperties(department,
				VchasnoSchema.Settings.Attributes.IntegrationEnabled.Tag, VchasnoSchema.Settings.Attributes.URL.Tag, VchasnoSchema.Settings.Attributes.Token.Tag);
			Assert.True(stored[0].Value.GetbVal());
			Assert.Equal("https://vchasno.example/" + _Suffix, stored[1].Value.GetstrVal());
			Assert.Equal("token-" + _Suffix, stored[2].Value.GetstrVal());
		}

		[Fact]
		public void ADepartmentWithoutAnInboxFolderCannotSwitchTheIntegrationOn()
		{
			IWindowForm window = Open(NewDepartment(false));
			try
			{
				_Client.OnUi(() =>
				{
					Control form = PluginClient.ShowPage(window, "SettingsForm");
					Assert.False(PluginClient.Find<CheckBox>(form, "_CheckBoxEnable").Enabled);
					Assert.False(PluginClient.Find<TextBox>(form, "_URLTextBox").Enabled);
				});
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}
	}
}
