using System;
using System.Diagnostics;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

/// <summary>
/// The solution deployer (068, "JalmeZo Solution Deployer.exe") run as a process in its unattended mode (-cs, -f, -m; the wizard
/// goes through its pages by itself and closes at the end page) against the running server: it exports the server's solution into a
/// file, and importing that file (-c: the storage is cleared first) brings the server back to it.
/// </summary>
public class SolutionDeployerTests : IClassFixture<ServerProcess>
{
	static readonly string ProgramFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo Solution Deployer"));

	readonly ServerProcess _Server;

	public SolutionDeployerTests(ServerProcess server)
	{
		_Server = server;
	}

	static ISession Login()
	{
		return (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
	}

	static DS.OID Folder(ISession session, string name)
	{
		return session.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
			Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
	}

	static DS.OID[] RootChildren(ISession session)
	{
		return session.ObjectDataManager.GetChildren(new[] { ObjectsSchema.Objects.RootObjectOID },
			new[] { ObjectsSchema.PropertyTags.ObjectHierarchy }, default(DS.TableRestriction), default(DS.SortOrderSet));
	}

	int Deploy(string home, string arguments)
	{
		var start = new ProcessStartInfo("mono", "\"JalmeZo Solution Deployer.exe\" -cs \"" + ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl) + "\" " + arguments)
		{ WorkingDirectory = ProgramFolder, UseShellExecute = false };
		start.EnvironmentVariables["HOME"] = home;
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		using (Process deployer = Process.Start(start))
		{
			if (!deployer.WaitForExit(180000))
			{
				// Thread dumps of the deployer and the server into the run's output, for what they were waiting on.
				foreach (int id in new[] { deployer.Id, _Server.ProcessId })
					Process.Start("kill", "-QUIT " + id).WaitForExit();
				System.Threading.Thread.Sleep(5000);
				string output = _Server.Output;
				int dump = output.IndexOf("Full thread dump:", StringComparison.Ordinal);
				if (dump >= 0) Console.WriteLine("Server's " + output.Substring(dump));
				deployer.Kill();
				throw new TimeoutException("the deployer did not end: " + arguments);
			}
			return deployer.ExitCode;
		}
	}

	[Fact]
	public void ExportedSolutionIsImportedBack()
	{
		string home = Path.Combine(Path.GetTempPath(), "solution-deployer-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(home);
		string file = Path.Combine(home, "solution.fd");
		try
		{
			DS.OID exported = Folder(Login(), "Exported with the solution " + Guid.NewGuid().ToString("N"));

			// The unattended wizard closes itself at its end page: the exit code of a wizard not ended with OK.
			Assert.Equal(2, Deploy(home, "-f \"" + file + "\" -m export"));
			Assert.True(new FileInfo(file).Length > 0);

			DS.OID later = Folder(Login(), "Made after the export " + Guid.NewGuid().ToString("N"));

			Assert.Equal(2, Deploy(home, "-f \"" + file + "\" -m import -c"));

			DS.OID[] children = RootChildren(Login());
			Assert.Contains(exported, children, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			Assert.DoesNotContain(later, children, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
		}
		finally
		{
			Directory.Delete(home, true);
		}
	}
}
