using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using JalmeZo.ClientPluginJobs;
using Xunit;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EDISchema = Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDI.Plugin.Tests
{
	/// <summary>
	/// A client whose server has the business-logic module (134) running beside it and the EDI module (002) registered under its
	/// name "EDI" and started in the server's embedded loader (it is a library module, licensed by its entry): its schema makes the
	/// department inherit the EDI settings ("JalmeZo.EDI.Settings", the category of 176's settings page).
	/// </summary>
	public class EDIClient : BusinessLogicClient
	{
		static EDIClient()
		{
			Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "EDI=True;EDMS_DigitalSignature=True");
		}

		const string Project = "Dravodor.JalmeZo.ExternalModules.EDI";

		public EDIClient()
		{
			IManager modules = Session.Session.ExternalModulesManager;
			// EDI registers "EDMS" and "Digital signature" from their packages and starts them; on the shared test database other jobs leave
			// them registered and stopped (elsewhere, or under a licence without them): registered anew.
			foreach (string name in new[] { "EDMS", "Digital signature" })
			{
				ExternalModuleInformation other = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == name);
				if (other != null && other.Status != ExternalModuleInformation.StatusEnum.Started)
					modules.UnregisterExternalModule(other.ObjectID);
			}
			StartEmbedded("EDI", Project);
		}

		/// <summary>Registers a module from its package in the server's modules folder under its unique name and starts it.</summary>
		public void StartEmbedded(string uniqueName, string project)
		{
			IManager modules = Session.Session.ExternalModulesManager;
			string url = PackageUrl(project);
			ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == uniqueName);
			if (information == null)
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = uniqueName, DisplayName = uniqueName, URL = url,
					UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			else if (information.URL != url)
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(information.ObjectID);
				information.URL = url;
				modules.ChangeExternalModule(information);
			}
			information = modules.GetExternalModules().First(m => m.UniqueName == uniqueName);
			if (information.Status != ExternalModuleInformation.StatusEnum.Started)
			{
				try { modules.StartExternalModule(information.ObjectID); }
				catch (Exception e) { throw new InvalidOperationException("The module did not start: " + e.Message + "; the server's output: " + Server.Output, e); }
			}
		}
	}

	// The EDI settings page of a department (176 SettingsForm), loaded by the client from its Plugins folder, in the window of a
	// business-logic department whose category takes the EDI settings (002's schema) and the EDMS department extender (096's, which
	// holds the department's incoming (registration) folder, 0x81980F00): the administrator points the department at its
	// registration folder on the object's page (037's property grid, as its object reference editor sets a chosen object), then
	// enables EDI on the settings page with the provider's URL and the department's EDRPOU code; all of it is stored on the department.
	public class SettingsJobTests : IClassFixture<EDIClient>
	{
		readonly EDIClient _Client;
		readonly string _Suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

		public SettingsJobTests(EDIClient client)
		{
			_Client = client;
			// The EDMS module (034) deploys the department's EDMS extender as it starts.
			_Client.StartEmbedded("EDMS", "Dravodor.JalmeZo.ExternalModules.EDMS.Components");
			PluginClient.LoadPlugin("Dravodor.JalmeZo.EDI.Plugin");
		}

		DS.OID NewDepartment(string name)
		{
			DS.OID department = OIDs.NewOID();
			using (var businessLogic = (IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
				businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, name + " " + _Suffix);
			return department;
		}

		IWindowForm Open(DS.OID department)
		{
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, department, null, true));
			_Client.WaitForWindow(window);
			return window;
		}

		/// <summary>A department whose registration folder the administrator chose on its object page and saved.</summary>
		DS.OID DepartmentWithRegistrationFolder(string name)
		{
			DS.OID department = NewDepartment(name);
			DS.OID folder = _Client.Session.Session.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Incoming (registration) " + _Suffix, ObjectsSchema.PropertyTags.DisplayName));
			IWindowForm window = Open(department);
			try
			{
				_Client.OnUi(() =>
				{
					var grid = (PropertyGrid)PluginClient.ShowPage(window, "_PropertyGrid");
					((ObjectDescriptor)grid.SelectedObject).GetProperties().Cast<ObjectPropertyDescriptor>()
						.Single(p => DS.TPropertyTagExtensions.IsEquals(p.ObjectPropertyHolder.Tag, EDMS.PropertyTags.Department_EDMS.InboxFolderForRegistration)).SetValue(null, folder);
				});
				_Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
				Assert.Empty(_Client.TakeShownErrors());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
			Assert.True(OIDs.Equals(folder, _Client.Session.Session.ObjectDataManager.GetProperties(department,
				EDMS.PropertyTags.Department_EDMS.InboxFolderForRegistration)[0].Value.GetoidVal()));
			return department;
		}

		static ErrorProvider Errors(Control page)
		{
			return (ErrorProvider)page.GetType().GetField("_ErrorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
		}

		string NewEdrpou()
		{
			return (Math.Abs(Guid.NewGuid().GetHashCode()) % 90000000 + 10000000).ToString();
		}

		[Fact]
		public void EDIEnabledOnTheSettingsPageOfADepartmentIsStored()
		{
			DS.OID department = DepartmentWithRegistrationFolder("EDI department");
			string edrpou = NewEdrpou();
			IWindowForm window = Open(department);
			try
			{
				_Client.OnUi(() =>
				{
					Control page = PluginClient.ShowPage(window, "SettingsForm");
					var enable = PluginClient.Find<CheckBox>(page, "_CheckBoxEnable");
					Assert.True(enable.Enabled);
					enable.Checked = true;
					PluginClient.Find<TextBox>(page, "_URLTextBox").Text = "https://edi.example/api/";
					PluginClient.Find<TextBox>(page, "_EDRPOUTextBox").Text = edrpou;
				});
				_Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
				Assert.Empty(_Client.TakeShownErrors());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}

			DS.ObjectProperty[] stored = _Client.Session.Session.ObjectDataManager.GetProperties(department,
				EDISchema.Settings.IntegrationEnabled.Tag, EDISchema.Settings.URL.Tag, EDISchema.Settings.Edrpou.Tag);
			Assert.True(stored[0].Value.GetbVal());
			Assert.Equal("https://edi.example/api/", stored[1].Value.GetstrVal());
			Assert.Equal(edrpou, stored[2].Value.GetstrVal());
		}

		[Fact]
		public void EDICannotBeEnabledOnADepartmentWithoutARegistrationFolder()
		{
			DS.OID department = NewDepartment("No registration folder");
			IWindowForm window = Open(department);
			try
			{
				_Client.OnUi(() =>
				{
					Control page = PluginClient.ShowPage(window, "SettingsForm");
					var enable = PluginClient.Find<CheckBox>(page, "_CheckBoxEnable");
					Assert.False(enable.Enabled);
					Assert.False(enable.Checked);
					Assert.Equal("The folder is not a registration folder.", Errors(page).GetError(enable));
				});
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}

		[Fact]
		public void TwoDepartmentsWithEDICannotShareAnEDRPOUCode()
		{
			string edrpou = NewEdrpou();
			DS.OID first = DepartmentWithRegistrationFolder("First EDI department");
			_Client.Session.Session.ObjectDataManager.SetProperties(first, new[] {
				ObjectPropertyBuilder.Create(true, EDISchema.Settings.IntegrationEnabled.Tag), ObjectPropertyBuilder.Create(edrpou, EDISchema.Settings.Edrpou.Tag) });
			DS.OID second = DepartmentWithRegistrationFolder("Second EDI department");
			IWindowForm window = Open(second);
			try
			{
				_Client.OnUi(() =>
				{
					Control page = PluginClient.ShowPage(window, "SettingsForm");
					PluginClient.Find<CheckBox>(page, "_CheckBoxEnable").Checked = true;
					var code = PluginClient.Find<TextBox>(page, "_EDRPOUTextBox");
					code.Text = edrpou;
					Assert.False(((BasePropertiesControl)page).CanSave);
					Assert.Equal("Another department has the same EDRPOU code.", Errors(page).GetError(code));
				});
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
			Assert.Equal(10, (int)_Client.Session.Session.ObjectDataManager.GetProperties(second, EDISchema.Settings.IntegrationEnabled.Tag)[0].PropertyTag.Type);
		}

		[Fact]
		public void ADepartmentCannotTakeItsOwnEDISettings()
		{
			DS.OID department = NewDepartment("Own settings");
			IWindowForm window = Open(department);
			try
			{
				_Client.OnUi(() =>
				{
					Control page = PluginClient.ShowPage(window, "SettingsForm");
					var other = PluginClient.Find<ObjectReferenceValueEditorControl>(page, "_OtherDepartment");
					other.Value = department;
					Assert.Equal("A department cannot be its own EDI department.", Errors(page).GetError(other));
				});
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}
	}
}
