using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;

/// <summary>
/// An installed application server as the MySQL solution deployer (067) finds it: the server's install folder in the registry
/// (HKLM\SOFTWARE\DRAVODOR\JalmeZo Application Server, InstallPath, as its installer writes it; Mono's registry, kept in a folder
/// of this fixture through MONO_REGISTRY_PATH) and under it one MySQL instance, Instances\&lt;name&gt;\my.ini, served by a
/// MariaDB server of its own (this machine's mariadbd on a free port, a data folder made by mariadb-install-db) that holds the
/// instance's database JalmeZo with one row to find in a dump. The machine's shared MariaDB is not used.
/// </summary>
public sealed class MySqlInstance : IDisposable
{
	const string ServerKey = @"SOFTWARE\DRAVODOR\JalmeZo Application Server";

	Process _Server;

	public readonly string Folder = Path.Combine(Path.GetTempPath(), "mysql-deployer-" + Guid.NewGuid().ToString("N"));
	public readonly string RegistryFolder;
	public readonly string InstancePath;
	public readonly int Port = FreePort();
	public readonly string Marker = "row " + Guid.NewGuid().ToString("N");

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
			"skip-log-bin",
			"innodb_log_file_size=8M",
			"innodb_buffer_pool_size=16M",
			"",
		}));
		Run("mariadb-install-db", "--defaults-file=\"" + myIni + "\" --user=" + Environment.UserName + " --auth-root-authentication-method=normal --skip-test-db");
		_Server = Process.Start(new ProcessStartInfo("mariadbd", "--defaults-file=\"" + myIni + "\" --user=" + Environment.UserName) { UseShellExecute = false });
		for (int i = 0; !Accepts(Port); i++)
		{
			if (i == 60 || _Server.HasExited)
				throw new InvalidOperationException("the instance's MariaDB did not start: " + File.ReadAllText(Path.Combine(InstancePath, "error.log")));
			Thread.Sleep(500);
		}
		Run("mysql", "--protocol=TCP -P " + Port + " -u root -e \"CREATE DATABASE JalmeZo; CREATE TABLE JalmeZo.Solution (Name VARCHAR(64)); INSERT INTO JalmeZo.Solution VALUES ('" + Marker + "')\"");

		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryFolder);
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ServerKey))
		{
			key.SetValue("InstallPath", installPath);
			// Mono writes a changed key to its folder a while later; the program started next reads the folder.
			key.Flush();
		}
		if (!Directory.Exists(RegistryFolder) || Directory.GetFiles(RegistryFolder, "values.xml", SearchOption.AllDirectories).Length == 0)
			throw new InvalidOperationException("Mono's registry was opened elsewhere before MONO_REGISTRY_PATH was set");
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

	static void Run(string program, string arguments)
	{
		ProcessStartInfo start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
		using (Process process = Process.Start(start))
		{
			string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
			process.WaitForExit();
			if (process.ExitCode != 0)
				throw new InvalidOperationException(program + " " + arguments + ": " + output);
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
			if (_Server != null)
			{
				if (!_Server.HasExited)
					_Server.Kill();
				_Server.WaitForExit();
			}
			Directory.Delete(Folder, true);
		}
	}
}
