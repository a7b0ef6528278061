using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Properties = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.DepartmentManagement.Plugin.Tests
{
	// The registry office page (136), loaded by the client from its Plugins folder, in the window of a business-logic department (134
	// running beside the server) whose category takes the EDMS department extender (deployed by the EDMS module, 034, started in the server's
	// embedded loader): the registry office, the index for registration numbers and the sending of incoming documents chosen on the page are stored
	// on the department; a department cannot be its own registry office; the page is the administrators' only (IFormInfoUserGroup).
	public class RegistryOfficeJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly BusinessLogicClient _Client;
		readonly string _Suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

		public RegistryOfficeJobTests(BusinessLogicClient client)
		{
			_Client = client;
			// The EDMS module (034), which deploys the department's EDMS extender as it starts, in the server's embedded loader.
			const string Edms = "Dravodor.JalmeZo.ExternalModules.EDMS.Components";
			var modules = _Client.Session.Session.ExternalModulesManager;
			if (!modules.GetExternalModules().Any(m => m.UniqueName == "EDMS"))
				modules.RegisterExternalModule(new ExternalModuleInformation
				{
					ObjectID = OIDs.Unspecified, UniqueName = "EDMS", DisplayName = "EDMS", UserAccount = OIDs.Unspecified,
					URL = _Client.PackageUrl(Edms), StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
				});
			ExternalModuleInformation edms = modules.GetExternalModules().First(m => m.UniqueName == "EDMS");
			if (edms.Status != ExternalModuleInformation.StatusEnum.Started)
				modules.StartExternalModule(edms.ObjectID);
			PluginClient.LoadPlugin("Dravodor.JalmeZo.DepartmentManagement.Plugin");
		}

		DS.OID NewDepartment(string name)
		{
			DS.OID department = OIDs.NewOID();
			using (var businessLogic = (IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
				businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, BL.Department.Category.OID, BL.Templates.Department, name + " " + _Suffix);
			return department;
		}

		IWindowForm Open(DS.OID department, Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession session = null)
		{
			session = session ?? _Client.Session;
			IWindowForm window = _Client.OnUi(() => session.ViewSite.CreateFormManager().OpenForm(session, null, department, null, true));
			_Client.WaitForWindow(window);
			return window;
		}

		[Fact]
		public void TheRegistryOfficeChosenOnTheDepartmentsPageIsStoredOnTheDepartment()
		{
			DS.OID office = NewDepartment("Registry office");
			DS.OID department = NewDepartment("Department");
			IWindowForm window = Open(department);
			try
			{
				_Client.OnUi(() =>
				{
					Control page = PluginClient.ShowPage(window, "ChangeCancelaria");
					PluginClient.Find<CheckBox>(page, "_CheckBox").Checked = true;
					PluginClient.Find<TextBox>(page, "indexTextBox").Text = "IX-" + _Suffix;
					PluginClient.Find<ObjectReferenceValueEditorControl>(page, "_ChanceryDepartment").Value = office;
				});
				_Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
				Assert.Empty(_Client.TakeShownErrors());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}

			DS.ObjectProperty[] stored = _Client.Session.Session.ObjectDataManager.GetProperties(department,
				EDMS.PropertyTags.Department_EDMS.SendIncomingForExecutionDocumentsForRegistration,
				EDMS.PropertyTags.Department_EDMS.IndexForRegistrationNumber, EDMS.PropertyTags.Department_EDMS.CancelariaDepartment);
			Assert.True(stored[0].Value.GetbVal());
			Assert.Equal("IX-" + _Suffix, stored[1].Value.GetstrVal());
			Assert.True(OIDs.Equals(office, stored[2].Value.GetoidVal()));
		}

		[Fact]
		public void ADepartmentCannotBeItsOwnRegistryOffice()
		{
			DS.OID department = NewDepartment("Own office");
			IWindowForm window = Open(department);
			try
			{
				_Client.OnUi(() =>
				{
					Control page = PluginClient.ShowPage(window, "ChangeCancelaria");
					var office = PluginClient.Find<ObjectReferenceValueEditorControl>(page, "_ChanceryDepartment");
					office.Value = department;
					Assert.Equal("A department cannot be its own registry office", ((ErrorProvider)page.GetType().GetField("_ErrorProvider",
						System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page)).GetError(office));
					Assert.False(((BasePropertiesControl)page).CanSave);
				});
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
			Assert.Equal(10, (int)_Client.Session.Session.ObjectDataManager.GetProperties(department,
				EDMS.PropertyTags.Department_EDMS.CancelariaDepartment)[0].PropertyTag.Type);
		}

		[Fact]
		public void ThePageIsShownToAdministratorsOnly()
		{
			DS.OID department = NewDepartment("Clerk's department");
			string login = "clerk" + _Suffix;
			DS.OID clerk = _Client.Session.Session.AccessControlManager.UserManagment.Create(new UserInfo { Login = login, FullName = "Clerk " + _Suffix });
			using (var changer = _Client.Session.Session.AccessControlManager.UserManagment.ChangePassword(clerk))
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(changer.ScramblingKeyXmlString);
				changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-5"), false);
			}
			var session = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, "Secret-5")));
			try
			{
				IWindowForm window = Open(department, session);
				try
				{
					Assert.True(_Client.OnUi(() => window.Form.Controls.Find("ChangeCancelaria", true).All(page => !(page.Parent is TabPage) || page.Parent.Parent == null)),
						_Client.OnUi(() => PluginClient.Dump(window.Form)));
				}
				finally
				{
					_Client.OnUi(() => window.Form.Close());
				}
			}
			finally
			{
				_Client.OnUi(() => session.Dispose());
			}
			IWindowForm own = Open(department);
			try
			{
				_Client.OnUi(() => PluginClient.ShowPage(own, "ChangeCancelaria"));
			}
			finally
			{
				_Client.OnUi(() => own.Form.Close());
			}
		}

		// 037's department page beside it: an employee chosen in the department's list opens in its own window (037
		// FormInfoManager.OpenForm(FormContext.Window)) with the employee's pages; an office typed there is stored on save.
		[Fact]
		public void AnEmployeeEditedFromTheDepartmentsPageIsStored()
		{
			DS.OID department = NewDepartment("Staff");
			var data = _Client.Session.Session.ObjectDataManager;
			DS.OID user = _Client.Session.Session.AccessControlManager.UserManagment.Create(new UserInfo { Login = "staff" + _Suffix, FullName = "Staff " + _Suffix });
			data.SetProperties(user, Properties.ObjectPropertyBuilder.Create(BL.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				Properties.ObjectPropertyBuilder.Create(BL.Templates.Employee, BL.Employee.Attributes.Template.Tag));
			data.AddChild(user, BL.Employee.Attributes.Department.Tag, department);
			IWindowForm window = Open(department);
			try
			{
				var page = (BasePropertiesControl)_Client.OnUi(() => PluginClient.ShowPage(window, "DepartmentPropertyControl"));
				var list = _Client.OnUi(() => PluginClient.Find<ListView>(page, "ActorsList"));
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => list.Items.Cast<ListViewItem>().Any(i => i.Text.Contains("Staff " + _Suffix))));
				_Client.OnUi(() => list.Items.Cast<ListViewItem>().First(i => i.Text.Contains("Staff " + _Suffix)).Selected = true);
				var editing = _Client.BeginOnUi(() => page.ActionManager.FindFUISAction("ActionEditUser").Do());
				var card = (IWindowForm)_Client.WaitForForm(f => f is IWindowForm && f.Visible && f.Controls.Find("EmployeePropertiesControl", true).Any(), 60, editing);
				var employee = _Client.OnUi(() => PluginClient.ShowPage(card, "EmployeePropertiesControl"));
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.Find<TextBox>(employee, "_DepartmentTextBox").Text == "Staff " + _Suffix));
				_Client.OnUi(() => PluginClient.Find<TextBox>(employee, "_OfficeTextBox").Text = "Room " + _Suffix);
				_Client.PerformWhenEnabled(card, StandardActionNames.ActionSaveObject);
				_Client.OnUi(() => card.Form.Close());
				Assert.Null(editing());
				Assert.Empty(_Client.TakeShownErrors());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
			Assert.Equal("Room " + _Suffix, _Client.OnUi(() => { using (var stored = _Client.Session.OpenObject(user)) return stored[BL.Employee.Attributes.Office.Name].StringValue; }));
		}

		// A department whose category the administrator derived from the department category is removed like any other.
		[Fact]
		public void ADepartmentOfADerivedCategoryIsRemoved()
		{
			var data = _Client.Session.Session.ObjectDataManager;
			DS.OID category = data.CategoriesManager.CreateCategory(new Categories.CategoryDescription
			{
				Name = "Branch " + _Suffix, DisplayName = "Branch " + _Suffix, Description = "", CategoryOID = OIDs.Unspecified,
				DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
				ParentCategoryOIDs = new[] { BL.Department.Category.OID }, Attributes = new[]
				{
					new Categories.AttributeDescription("Branch code", "Branch code", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptUnicodeString.ConstVal },
						(int)Categories.AttributeFormat.String, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified,
						Categories.Schema.Categories.CategoryAttributeOID)
				}
			}, Categories.CategoryDescription.Fields.All, Categories.AttributeDescription.Fields.All);
			DS.OID department = OIDs.NewOID();
			using (var businessLogic = (IBusinessLogic2)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(BusinessLogicClient.ModuleName, "Business logic 2"))
			{
				businessLogic.DepartmentManagement.Create(BL.DepartmentDictionary.Folder.OID, department, category, BL.Templates.Department, "Branch " + _Suffix);
				businessLogic.DepartmentManagement.Remove(BL.DepartmentDictionary.Folder.OID, department);
			}
			Assert.DoesNotContain(data.GetChildren(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag), d => OIDs.Equals(d, department));
		}
	}
}
