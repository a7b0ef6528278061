using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using JalmeZo.ServerHarness;
using Xunit;
using RolesSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema;
using ServerOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Build = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using TaskSchema = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;

namespace JalmeZo.Client.Tests
{
	// The settings page "DistributionDelegated" (037) in the logged-in client lists the plans (employee, from, to) stored in the user's
	// plans, and the server's task manager runs a plan's grant task (133 DistributionDelegationTask) once its start has come: the
	// employee becomes one of the user's acting actors.
	[Collection(LoggedInClient.Collection)]
	public class DistributionDelegationJobTests
	{
		const string PageName = "Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.DistributionDelegated.DistributionDelegatedControl";
		readonly LoggedInClient _Client;

		public DistributionDelegationJobTests(LoggedInClient client)
		{
			_Client = client;
		}

		static IEnumerable<Control> Descendants(Control control)
		{
			foreach (Control child in control.Controls)
			{
				yield return child;
				foreach (Control descendant in Descendants(child)) yield return descendant;
			}
		}

		/// <summary>The page as the settings dialog makes it, in a form of its own; returns its plans' grid.</summary>
		DataGridView OpenPage(Form host)
		{
			// The client's own pages are registered with its forms (037 FormInfoManager), as soon as it shows an object.
			RuntimeHelpers.RunClassConstructor(typeof(FormsSupport).Assembly.GetType("Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormInfoManager", true).TypeHandle);
			var info = PluginManagment.GlobalSettingsInfosByPriority.Single(i => i.UniqueName == PageName);
			return _Client.OnUi(() =>
			{
				IGlobalSettingsControl page = info.CreateInstance();
				host.Controls.Add(page.SettingsControl);
				host.Show();
				page.Initialize(_Client.Session);
				page.Activate();
				return Descendants(host).OfType<PlanDistributionDelegationControl>().Single().Controls.Cast<Control>()
					.SelectMany(c => new[] { c }.Concat(Descendants(c))).OfType<ObjectContainerControl>().Single().DataGridView;
			});
		}

		string[] Rows(DataGridView grid)
		{
			return _Client.OnUi(() => Enumerable.Range(0, grid.RowCount).Select(r => Convert.ToString(grid[0, r].Value)).ToArray());
		}

		/// <summary>A new user of the server, the employee a plan names; returns its display name.</summary>
		static DS.OID NewEmployee(ISession server, out string name)
		{
			string login = "Delegate" + Guid.NewGuid().ToString("N").Substring(0, 6);
			IUserManagment users = server.AccessControlManager.UserManagment;
			DS.OID employee = users.Create(new UserInfo { Login = login, FullName = login });
			using (var changer = users.ChangePassword(employee))
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(changer.ScramblingKeyXmlString);
				changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-1"), false);
			}
			name = server.ObjectDataManager.GetObjectDisplayNames(new[] { employee })[0];
			return employee;
		}

		static ISession Server()
		{
			return (ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		}

		[Fact]
		public void ThePageListsTheUsersPlanAndItsGrantTaskMakesTheEmployeeAnActingActor()
		{
			var server = Server();
			DS.OID employee = NewEmployee(server, out string name);

			// A plan in the user's plans, with its grant task, as the page's create command stores them (037
			// PlanDistributionDelegationControl._CreatePlanDistribution, _CreateTaskDistributionDelegation).
			DS.OID user = _Client.Session.ActAsUserOID;
			DateTime from = DateTime.Now.AddSeconds(5);
			var objects = server.ObjectDataManager;
			DS.OID plan = objects.CreateObject(user, RolesSchema.PropertyTags.DistributionDelegatedForTime,
				Build.Create(RolesSchema.Categories.PlanOfDistributionDelegation.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				Build.Create(name, ObjectsSchema.PropertyTags.DisplayName),
				Build.Create(employee, RolesSchema.PropertyTags.ProvisionDelegationToEmployee),
				Build.Create(from, RolesSchema.PropertyTags.ProvisionDelegationFromDate),
				Build.Create(from.AddDays(1), RolesSchema.PropertyTags.ProvisionDelegationByDate));
			objects.CreateObject(plan, RolesSchema.PropertyTags.TaskOfProvisionDelegation,
				Build.Create(RolesSchema.Categories.TaskDistributionDelegation.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				Build.Create("Provision", ObjectsSchema.PropertyTags.DisplayName),
				Build.Create(from, TaskSchema.PropertyTags.StartTime),
				Build.Create(true, TaskSchema.PropertyTags.Enabled),
				Build.Create("Dravodor.JalmeZo.ApplicationServer.Tasks.DistributionDelegation.DistributionDelegationTask", TaskSchema.PropertyTags.ResponsibleExternalModuleName),
				Build.Create(true, RolesSchema.PropertyTags.GrantDelegation));

			// The page opens on the user's plans (before the category stood in the schema it failed on its columns) and lists it.
			var host = _Client.OnUi(() => new Form { ShowInTaskbar = false, Width = 700, Height = 500 });
			try
			{
				DataGridView grid = OpenPage(host);
				LoggedInClient.WaitUntil(60, () => Rows(grid).Contains(name));
			}
			finally
			{
				_Client.OnUi(() => host.Dispose());
			}

			// The server runs its tasks as its task manager's timer comes round; UpdateNow asks for the next round at once.
			LoggedInClient.WaitUntil(120, () =>
			{
				if (DateTime.Now > from) server.TaskManager.UpdateNow();
				var actors = server.ObjectDataManager.GetProperties(user, new[] { RolesSchema.PropertyTags.ActingActors })[0];
				return actors.Value.Discriminator != DS.ptError.ConstVal && actors.Value.GetMVoidVal().Any(a => ServerOID.Equals(a, employee));
			});
		}

		[Fact]
		public void APlanAddedThroughThePagesFormIsKeptWithItsEmployeeAndItsGrantTaskMakesTheEmployeeAnActingActor()
		{
			var server = Server();
			DS.OID employee = NewEmployee(server, out string name);
			DateTime from = DateTime.Now.AddSeconds(10);
			var objects = server.ObjectDataManager;
			DS.OID user = _Client.Session.ActAsUserOID;

			// The page's Add button opens the plan's form (modal); the employee is chosen in its picker, the period set, the form saved.
			var host = _Client.OnUi(() => new Form { ShowInTaskbar = false, Width = 700, Height = 500 });
			try
			{
				OpenPage(host);
				Button add = _Client.OnUi(() => Descendants(Descendants(host).OfType<PlanDistributionDelegationControl>().Single()).OfType<Button>().Single(b => b.Name == "_AddButton"));
				_Client.BeginOnUi(() => add.PerformClick());
				Form window = LoggedInClient.WaitForForm(f => f.Visible && Descendants(f).OfType<PlanDistributionDelegationForm>().Any(), 60);
				// The plan's form is one of the window's tabs; its controls are set up when its tab is opened (037
				// InplaceFormCollectionContainerControl loads and activates a tab's form on its first activation).
				LoggedInClient.OnUi(window, () =>
				{
					Control page = Descendants(window).OfType<PlanDistributionDelegationForm>().Single();
					while (!(page is TabPage)) page = page.Parent;
					((TabControl)page.Parent).SelectedTab = (TabPage)page;
				});
				object chosen = LoggedInClient.OnUi(window, () =>
				{
					var form = Descendants(window).OfType<PlanDistributionDelegationForm>().Single();
					var picker = (ObjectReferenceValueEditorControl)form.Controls.Find("_User", true).Single();
					picker.Value = employee;
					((DateTimePicker)form.Controls.Find("_FromDate", true).Single()).Value = from;
					((DateTimePicker)form.Controls.Find("_ByDate", true).Single()).Value = from.AddDays(1);
					return picker.Value;
				});
				Assert.True(chosen is DS.OID && ServerOID.Equals((DS.OID)chosen, employee), "the picker dropped the employee");
				// The window hands its commands to the inplace forms it holds (037 DefaultWindowForm).
				var commands = ((IDefaultWindowForm)window).InplaceFormCollectionContainer as IToolStripProvider ?? (IToolStripProvider)window;
				_Client.BeginOnUi(() => commands.ActionManager.FindFUISAction("ActionSaveObjectAndCloseForm").Do());
				LoggedInClient.WaitUntil(30, () => window.IsDisposed || !LoggedInClient.OnUi(window, () => window.Visible));
				// The user's plans hold it with its employee, and the page gives it its grant task once the form has closed.
				LoggedInClient.WaitUntil(30, () => objects.GetProperties(user, new[] { RolesSchema.PropertyTags.DistributionDelegatedForTime })[0].Value.GetMVoidVal().Any(plan =>
					ServerOID.Equals(objects.GetProperties(plan, new[] { RolesSchema.PropertyTags.ProvisionDelegationToEmployee })[0].Value.GetoidVal(), employee)
					&& objects.GetProperties(plan, new[] { RolesSchema.PropertyTags.TaskOfProvisionDelegation })[0].Value.Discriminator != DS.ptError.ConstVal));
			}
			finally
			{
				_Client.OnUi(() =>
				{
					foreach (var left in LoggedInClient.OpenForms().OfType<DefaultWindowForm>()) left.Close();
					host.Dispose();
				});
			}

			// The page lists the plan when opened again.
			var again = _Client.OnUi(() => new Form { ShowInTaskbar = false, Width = 700, Height = 500 });
			try
			{
				DataGridView grid = OpenPage(again);
				LoggedInClient.WaitUntil(60, () => Rows(grid).Contains(name));
			}
			finally
			{
				_Client.OnUi(() => again.Dispose());
			}

			// Its grant task, run by the server's task manager once the plan's start has come, makes the employee an acting actor.
			LoggedInClient.WaitUntil(120, () =>
			{
				if (DateTime.Now > from) server.TaskManager.UpdateNow();
				var actors = objects.GetProperties(user, new[] { RolesSchema.PropertyTags.ActingActors })[0];
				return actors.Value.Discriminator != DS.ptError.ConstVal && actors.Value.GetMVoidVal().Any(a => ServerOID.Equals(a, employee));
			});
		}
	}
}
