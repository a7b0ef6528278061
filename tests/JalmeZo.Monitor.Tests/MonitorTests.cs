using System;
using System.Diagnostics;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using JalmeZo.ServerHarness;
using Xunit;

/// <summary>
/// The server with a process monitor account: the host's configuration names the monitor's users and passwords in its
/// appSettings (ProcessMonitor.Users, ProcessMonitor.Passwords, which the server's ProcessMonitor authentication reads).
/// </summary>
public sealed class ServerWithMonitorAccount : IDisposable
{
	public const string Login = "monitor", Password = "Monitor-1";
	readonly string _Folder = Path.Combine(Path.GetTempPath(), "monitor-server-" + Guid.NewGuid().ToString("N"));
	public readonly ServerProcess Server;

	public ServerWithMonitorAccount()
	{
		string harness = Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS")
			?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.ServerHarness"));
		Directory.CreateDirectory(_Folder);
		using (var copy = Process.Start("cp", "-r \"" + harness + "/.\" \"" + _Folder + "\""))
			copy.WaitForExit();
		string config = Path.Combine(_Folder, "JalmeZo.ServerHarness.exe.config");
		File.WriteAllText(config, File.ReadAllText(config).Replace("<appSettings>",
			"<appSettings>\n    <add key=\"ProcessMonitor.Users\" value=\"" + Login + "\" />\n    <add key=\"ProcessMonitor.Passwords\" value=\"" + Password + "\" />"));
		Environment.SetEnvironmentVariable("JALMEZO_SERVER_HARNESS", _Folder);
		try { Server = new ServerProcess(); }
		finally { Environment.SetEnvironmentVariable("JALMEZO_SERVER_HARNESS", harness == Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.ServerHarness")) ? null : harness); }
	}

	public void Dispose()
	{
		Server.Dispose();
		Directory.Delete(_Folder, true);
	}
}

/// <summary>The monitor (071) run as a process, as an administrator runs it, against the running server.</summary>
public class MonitorTests : IClassFixture<ServerWithMonitorAccount>
{
	static int Monitor(string arguments, out string output)
	{
		string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.Monitor"));
		var start = new ProcessStartInfo("mono", "JalmeZo.Monitor.exe " + arguments)
		{ WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true };
		using (Process monitor = Process.Start(start))
		{
			output = monitor.StandardOutput.ReadToEnd();
			Assert.True(monitor.WaitForExit(60000));
			return monitor.ExitCode;
		}
	}

	static string Server()
	{
		string rest = ServerProcess.IiopUrl.Substring(ServerProcess.IiopUrl.IndexOf('@') + 1);
		return rest.Substring(0, rest.IndexOf('/'));
	}

	[Fact]
	public void ThreadsOfTheServerArePrinted()
	{
		// A session's open transaction runs on one of the server's monitored threads.
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		session.TransactionManager.BeginTransaction();

		string output;
		Assert.Equal(0, Monitor("-s " + Server() + " -u " + ServerWithMonitorAccount.Login + " -p " + ServerWithMonitorAccount.Password + " thread", out output));

		Assert.Contains("Name: TransactionsManagment.ThreadBoundMessageDispatcher", output);
		Assert.Contains("ThreadState: ", output);
	}

	[Fact]
	public void WrongPasswordIsRefused()
	{
		string output;
		// -1, as the process's 8-bit exit status.
		Assert.Equal(255, Monitor("-s " + Server() + " -u " + ServerWithMonitorAccount.Login + " -p wrong info", out output));
		Assert.Contains("Invalid user login or password.", output);
	}

	[Fact]
	public void WithoutSettingsItShowsItsUsage()
	{
		string output;
		// -2, as the process's 8-bit exit status.
		Assert.Equal(254, Monitor("info", out output));
		Assert.Contains("JalmeZo Monitor syntax:", output);
	}
}
