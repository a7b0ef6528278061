using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.ServiceProcess;
using System.Threading;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL;
using Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Pages;
using Xunit;

/// <summary>
/// The MySQL solution deployer (067) in its unattended mode (-m, -fp, -pmi: the wizard goes through its pages by itself and
/// closes at its end page): the instance it finds under the application server's install folder is exported into the chosen file
/// by the mysqldump.exe beside the program (stubs/MySqlTools, the MariaDB client), and a dump is imported into it by mysql.exe
/// while the instance's service is stopped and the mysqld.exe beside the program serves its data.
/// </summary>
public class SolutionDeployerMySqlTests : IClassFixture<MySqlInstance>
{
	static readonly string ProgramFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL"));

	readonly MySqlInstance _Instance;

	public SolutionDeployerMySqlTests(MySqlInstance instance)
	{
		_Instance = instance;
	}

	[Fact]
	public void InstanceDatabaseIsExportedIntoTheChosenFile()
	{
		string file = Path.Combine(_Instance.Folder, "exported solution " + Guid.NewGuid().ToString("N") + ".sql");
		RunDeployer("export", file);
		string dump = File.ReadAllText(file);
		Assert.Contains("CREATE TABLE `Solution`", dump);
		Assert.Contains(_Instance.Marker, dump);
	}

	[Fact]
	public void DumpIsImportedIntoTheInstanceWhoseServiceRunsAgainAfterwards()
	{
		// No space in the name: mysql's source command reads the file name up to one.
		string marker = "imported " + Guid.NewGuid().ToString("N");
		string file = Path.Combine(_Instance.Folder, "imported-" + Guid.NewGuid().ToString("N") + ".sql");
		File.WriteAllText(file, "CREATE TABLE Imported (Name VARCHAR(64));\nINSERT INTO Imported VALUES ('" + marker + "');\n");
		RunDeployer("import", file);
		Assert.Equal(ServiceControllerStatus.Running, new ServiceController(_Instance.ServiceName).Status);
		_Instance.WaitUntilAccepting();
		Assert.Contains(marker, _Instance.Query("SELECT Name FROM JalmeZo.Imported"));
		Assert.Contains(_Instance.Marker, _Instance.Query("SELECT Name FROM JalmeZo.Solution"));
	}

	[Fact]
	public void ImportIntoAnInstanceWithoutItsServiceStopsAtTheServerPage()
	{
		// A second instance beside the fixture's, whose service was never registered.
		string instancePath = Path.Combine(Path.GetDirectoryName(_Instance.InstancePath), "Unregistered");
		Directory.CreateDirectory(instancePath);
		File.WriteAllText(Path.Combine(instancePath, "my.ini"), "[mysqld]\nport=" + _Instance.Port + "\n");
		string file = Path.Combine(_Instance.Folder, "not-imported.sql");
		File.WriteAllText(file, "CREATE TABLE NotImported (Name VARCHAR(64));\n");
		// The unattended wizard leaves the server page at once when the page lets it; this one keeps it there.
		int ticksOnServerPage = 0;
		bool passed = false;
		Thread ui = new Thread(delegate()
		{
			using (MainForm wizard = new MainForm(new[] { "-m", "import", "-fp", file, "-pmi", instancePath }))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					if (wizard.CurrentPage is ChooseServerPage)
						ticksOnServerPage++;
					else if (ticksOnServerPage > 0)
						passed = true;
					if (passed || ticksOnServerPage == 25)
						wizard.Close();
				};
				timer.Start();
				wizard.ShowDialog();
			}
		});
		ui.SetApartmentState(ApartmentState.STA);
		ui.Start();
		Assert.True(ui.Join(60000), "the wizard did not end");
		Directory.Delete(instancePath, true);

		Assert.False(passed, "the wizard went past the server page");
		Assert.Equal(25, ticksOnServerPage);
		Assert.DoesNotContain("NotImported", _Instance.Query("SHOW TABLES FROM JalmeZo"));
	}

	void RunDeployer(string mode, string file)
	{
		ProcessStartInfo start = new ProcessStartInfo("mono",
			"Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.exe -m " + mode + " -fp \"" + file + "\" -pmi \"" + _Instance.InstancePath + "\"")
		{ WorkingDirectory = ProgramFolder, UseShellExecute = false };
		start.EnvironmentVariables["MONO_REGISTRY_PATH"] = _Instance.RegistryFolder;
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		using (Process deployer = Process.Start(start))
		{
			if (!deployer.WaitForExit(120000))
			{
				// A thread dump of the deployer into the run's output, for what it was waiting on.
				Process.Start("kill", "-QUIT " + deployer.Id).WaitForExit();
				Thread.Sleep(5000);
				deployer.Kill();
				throw new TimeoutException("the deployer did not end (an error page or message box stays open)");
			}
			// The unattended wizard closes itself at its end page: the exit code of a wizard not ended with OK.
			Assert.Equal(2, deployer.ExitCode);
		}
	}

	[Fact]
	public void WithoutMysqldumpBesideTheProgramTheExportStopsAtTheErrorPage()
	{
		// The wizard run in this process: the program's folder (Application.StartupPath) is the test runner's, which has no
		// MySQL\bin\mysqldump.exe.
		string file = Path.Combine(_Instance.Folder, "not exported " + Guid.NewGuid().ToString("N") + ".sql");
		Exception failure = null;
		Thread ui = new Thread(delegate()
		{
			using (MainForm wizard = new MainForm(new[] { "-m", "export", "-fp", file, "-pmi", _Instance.InstancePath }))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					ActionsErrorPage error = wizard.CurrentPage as ActionsErrorPage;
					if (error != null)
					{
						failure = error.Exception;
						wizard.Close();
					}
				};
				timer.Start();
				wizard.ShowDialog();
			}
		});
		ui.SetApartmentState(ApartmentState.STA);
		ui.Start();
		Assert.True(ui.Join(60000), "the wizard did not end");

		string format = new ResourceManager("Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Resource", typeof(MainForm).Assembly).GetString("FileDoesNotExistErrorText");
		Assert.NotNull(failure);
		// The wizard names the file with Cyrillic letters in "ехе".
		Assert.Equal(string.Format(format, "mysqldump.ехе"), failure.Message);
		Assert.False(File.Exists(file));
	}
}
