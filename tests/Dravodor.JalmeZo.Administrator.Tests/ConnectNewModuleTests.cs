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
/// 048's "Connect new module": a module package in the server's modules folder (EM beside the server), described by its
/// autoconfig.xml (003 Helper.ReadAutoconfig2), is offered in the dialog; Run registers it and the server starts it. The package is
/// the "Physical person subsystem" library module's build output under a name of its own, an embedded module.
/// </summary>
public class ConnectNewModuleTests : IClassFixture<ServerProcess>
{
	const string Project = "Dravodor.JalmeZo.ExternalModules.PhysicalPerson";

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	static T WaitForForm<T>(Func<Form, bool> match) where T : class
	{
		for (int i = 0; i < 240; i++)
		{
			Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && f.Visible && match(f));
			if (form != null)
				return form as T;
			Thread.Sleep(500);
		}
		return null;
	}

	[Fact]
	public void APackageInTheModulesFolderIsListedConnectedAndStarted()
	{
		string built = Path.GetDirectoryName(Path.GetDirectoryName(typeof(ConnectNewModuleTests).Assembly.Location));
		string harness = Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS") ?? Path.Combine(built, "JalmeZo.ServerHarness");
		string package = "Package" + Guid.NewGuid().ToString("N");
		string name = "Package module " + package;
		string folder = Path.Combine(harness, "EM", package);
		Directory.CreateDirectory(folder);
		foreach (string file in Directory.GetFiles(Path.Combine(built, Project)))
			File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
		File.WriteAllText(Path.Combine(folder, "autoconfig.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<AutoconfigParameters>" +
			"<UniqName>" + name + "</UniqName><DisplayNames><DisplayName>" + name + "</DisplayName></DisplayNames>" +
			"<Descriptions><Description>A module package</Description></Descriptions>" +
			"<RelativePath>" + package + "\\" + Project + ".dll</RelativePath><ModuleType>Embedded</ModuleType></AutoconfigParameters>");
		var modules = ((Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(
			ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl))).ExternalModulesManager;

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
			Assert.Equal("MessageBoxForm", restart.GetType().Name);
			restart.Invoke((Action)(() => restart.DialogResult = DialogResult.Cancel));

			ExternalModuleInformation connected = modules.GetExternalModules().SingleOrDefault(m => m.UniqueName == name);
			Assert.True(connected != null, "not registered");
			Assert.Equal(ExternalModuleInformation.StatusEnum.Started, connected.Status);
		}
		finally
		{
			form.Invoke((Action)form.Close);
			ExternalModuleInformation left = modules.GetExternalModules().SingleOrDefault(m => m.UniqueName == name);
			if (left != null)
				modules.UnregisterExternalModule(left.ObjectID);
			try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}
