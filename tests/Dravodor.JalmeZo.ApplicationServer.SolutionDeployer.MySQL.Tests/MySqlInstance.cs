using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Pages;
using Microsoft.Win32;

/// <summary>
/// An installed application server as the MySQL solution deployer (067) finds it: the server's install folder in the registry
/// (HKLM\SOFTWARE\DRAVODOR\JalmeZo Application Server, InstallPath, as its installer writes it; Mono's registry, kept in a folder
/// of this fixture through MONO_REGISTRY_PATH) and under it one MySQL instance, Instances\&lt;name&gt;\my.ini, served by a
/// MariaDB server of its own (this machine's mariadbd on a free port, a data folder made by mariadb-install-db) that holds the
/// instance's database JalmeZo with one row to find in a dump. The server runs as the instance's Windows service, registered
/// under the name the deployer gives it, in the service manager's stand-in (stubs/ServiceControlManager). The machine's shared
/// MariaDB is not used.
/// </summary>
public sealed class MySqlInstance : IDisposable
{
	const string ServerKey = @"SOFTWARE\DRAVODOR\JalmeZo Application Server";

	public readonly string Folder = Path.Combine(Path.GetTempPath(), "mysql-deployer-" + Guid.NewGuid().ToString("N"));
	public readonly string RegistryFolder;
	public readonly string InstancePath;
	public readonly int Port = FreePort();
	public readonly string Marker = "row " + Guid.NewGuid().ToString("N");
	public string ServiceName;

	public MySqlInstance()
	{
		RegistryFolder = Path.Combine(Folder, "registry");
		// No space in the path: mariadb-install-db (a shell script) breaks on one.
		string installPath = Path.Combine(Folder, "ApplicationServer");
		InstancePath = Path.Combine(installPath, "Instances", "Solution");
		Directory.CreateDirectory(Path.Combine(InstancePath, "data"));
		try
		{
			Start(installPath);
		}
		catch
		{
			Dispose();
			throw;
		}
	}

	void Start(string installPath)
	{
		string myIni = Path.Combine(InstancePath, "my.ini");
		File.WriteAllText(myIni, string.Join("\n", new[]
		{
			"[mysqld]",
			"port=" + Port,
			"bind-address=127.0.0.1",
			"datadir=" + Path.Combine(InstancePath, "data"),
			"socket=" + Path.Combine(InstancePath, "mysqld.sock"),
			"pid-file=" + Path.Combine(InstancePath, "mysqld.pid"),
			"log-error=" + Path.Combine(InstancePath, "error.log"),
			"user=" + Environment.UserName,
			// Few files, so that the server asks for no more than this machine allows and writes no warning to its error stream,
			// which the deployer takes for a failure.
			"max_connections=20",
			"table_open_cache=400",
			"open_files_limit=1024",
			"skip-log-bin",
			"innodb_log_file_size=8M",
			"innodb_buffer_pool_size=16M",
			"",
		}));
		Run("mariadb-install-db", "--defaults-file=\"" + myIni + "\" --user=" + Environment.UserName + " --auth-root-authentication-method=normal --skip-test-db");
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryFolder);
		Type instance = typeof(ChooseServerPage).GetNestedType("Instance", BindingFlags.NonPublic);
		ServiceName = (string)instance.GetProperty("ServiceName").GetValue(Activator.CreateInstance(instance, InstancePath, Port));
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName))
			key.SetValue("ImagePath", "mariadbd --defaults-file=\"" + myIni + "\"");
		new ServiceController(ServiceName).Start();
		WaitUntilAccepting();
		Run("mysql", "--protocol=TCP -P " + Port + " -u root -e \"CREATE DATABASE JalmeZo; CREATE TABLE JalmeZo.Solution (Name VARCHAR(64)); INSERT INTO JalmeZo.Solution VALUES ('" + Marker + "')\"");

		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServerKey))
		{
			key.SetValue("InstallPath", installPath);
			// Mono writes a changed key to its folder a while later; the program started next reads the folder.
			key.Flush();
		}
		if (!Directory.Exists(RegistryFolder) || Directory.GetFiles(RegistryFolder, "values.xml", SearchOption.AllDirectories).Length == 0)
			throw new InvalidOperationException("Mono's registry was opened elsewhere before MONO_REGISTRY_PATH was set");
	}

	public void WaitUntilAccepting()
	{
		for (int i = 0; !Accepts(Port); i++)
		{
			if (i == 60 || new ServiceController(ServiceName).Status != ServiceControllerStatus.Running)
				throw new InvalidOperationException("the instance's MariaDB did not start: " + File.ReadAllText(Path.Combine(InstancePath, "error.log")));
			Thread.Sleep(500);
		}
	}

	public string Query(string sql)
	{
		return Run("mysql", "--protocol=TCP -P " + Port + " -u root -N -e \"" + sql + "\"");
	}

	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	static bool Accepts(int port)
	{
		try
		{
			using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
				socket.Connect(IPAddress.Loopback, port);
			return true;
		}
		catch (SocketException)
		{
			return false;
		}
	}

	static string Run(string program, string arguments)
	{
		ProcessStartInfo start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
		using (Process process = Process.Start(start))
		{
			string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
			process.WaitForExit();
			if (process.ExitCode != 0)
				throw new InvalidOperationException(program + " " + arguments + ": " + output);
			return output;
		}
	}

	public void Dispose()
	{
		try
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServerKey, true))
				if (key != null)
					key.DeleteValue("InstallPath", false);
		}
		finally
		{
			if (ServiceName != null && new ServiceController(ServiceName).Status == ServiceControllerStatus.Running)
				new ServiceController(ServiceName).Stop();
			// The server removes its pid file last as it shuts down.
			for (int i = 0; i < 120 && File.Exists(Path.Combine(InstancePath, "mysqld.pid")); i++)
				Thread.Sleep(500);
			Directory.Delete(Folder, true);
		}
	}
}
