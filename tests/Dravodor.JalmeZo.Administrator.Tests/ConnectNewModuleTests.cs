using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ServerHarness;
using Xunit;

/// <summary>
/// 048's "Connect new module": the module packages the build lays out in the server's modules folder (EM beside the server), each
/// described by its shipped autoconfig.xml (003 Helper.ReadAutoconfig2), are offered in the dialog; Run registers the chosen one and
/// the server starts it. The package connected is the "Physical person subsystem" library module's, an embedded module.
/// </summary>
public class ConnectNewModuleTests : IClassFixture<ServerProcess>
{
	const string Name = "Physical person subsystem";

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	static T WaitForForm<T>(Func<Form, bool> match) where T : class
	{
		for (int i = 0; i < 240; i++)
		{
			Form form = null;
			// The console's thread opens and closes forms meanwhile: a changed list is read again.
			try { form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && f.Visible && match(f)); }
			catch (InvalidOperationException) { }
			if (form != null)
				return form as T;
			Thread.Sleep(500);
		}
		return null;
	}

	/// <summary>
	/// The console's Connect new module with the package of the named module chosen, Run, and the console's restart offer after the start
	/// answered Cancel: the package the dialog offered.
	/// </summary>
	internal static ExternalModule RunInTheDialog(string name)
	{
		var form = ConsolePagesTests.StartConsole();
		try
		{
			// Mono's WindowsFormsSynchronizationContext posts through one static control made on the process's first UI thread: a console
			// started after another one in this test process gets one on its own thread, as the console's own process has.
			form.Invoke((Action)(() =>
			{
				var control = new Control();
				control.CreateControl();
				typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, control);
			}));
			Control page = ConsolePagesTests.ShowPage<ExternalModulesControlHolder>(form);
			form.BeginInvoke((Action)(() => Field<ToolStripButton>(page, "_ConnectNewModuleToolStripButton").PerformClick()));
			var dialog = WaitForForm<ConnectNewModuleForm>(f => f is ConnectNewModuleForm);
			Assert.True(dialog != null, "no dialog");
			var combo = Field<ComboBox>(dialog, "_ExternalModuleComboBox");
			ExternalModule offered = (ExternalModule)dialog.Invoke((Func<object>)(() =>
				combo.Items.OfType<ExternalModule>().FirstOrDefault(m => m.UniqueName == name)));
			Assert.True(offered != null, "the package is not offered");

			dialog.Invoke((Action)(() => combo.SelectedItem = offered));
			dialog.BeginInvoke((Action)(() => Field<Button>(dialog, "_RunButton").PerformClick()));
			// After the start the dialog offers to restart the console (a message box); Cancel keeps it running.
			Form restart = WaitForForm<Form>(f => f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "ExceptionForm");
			Assert.True(restart != null, "no restart offer");
			string why = null;
			if (restart is Dravodor.FUIS.ErrorUI.ExceptionForm shown)
			{
				// The start failed: the console shows why, then offers the restart.
				why = (string)shown.Invoke((Func<object>)(() => shown.ExtendedMessage));
				shown.Invoke((Action)(() => shown.DialogResult = DialogResult.OK));
				restart = WaitForForm<Form>(f => f.GetType().Name == "MessageBoxForm");
			}
			restart.Invoke((Action)(() => restart.DialogResult = DialogResult.Cancel));
			Assert.True(why == null, why);
			return offered;
		}
		finally
		{
			ConsolePagesTests.CloseConsole(form);
		}
	}

	[Fact]
	public void APackageInTheModulesFolderIsListedConnectedAndStarted()
	{
		var modules = ((Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(
			ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl))).ExternalModulesManager;
		// Another test on this database may have registered the module: the dialog offers only packages not registered.
		ExternalModuleInformation registered = modules.GetExternalModules().SingleOrDefault(m => m.UniqueName == Name);
		if (registered != null)
			modules.UnregisterExternalModule(registered.ObjectID);

		try
		{
			ExternalModule offered = RunInTheDialog(Name);
			Assert.Equal("fdeem://Dravodor.JalmeZo.ExternalModules.PhysicalPerson/Dravodor.JalmeZo.ExternalModules.PhysicalPerson.dll", offered.RelativePath);

			ExternalModuleInformation connected = modules.GetExternalModules().SingleOrDefault(m => m.UniqueName == Name);
			Assert.True(connected != null, "not registered");
			Assert.Equal(ExternalModuleInformation.StatusEnum.Started, connected.Status);
		}
		finally
		{
			ExternalModuleInformation left = modules.GetExternalModules().SingleOrDefault(m => m.UniqueName == Name);
			if (left != null)
				modules.UnregisterExternalModule(left.ObjectID);
		}
	}
}
