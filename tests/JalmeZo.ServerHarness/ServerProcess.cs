// For tests: runs the server harness (JalmeZo.ServerHarness.exe, built into build/JalmeZo.ServerHarness beside the test's own
// folder) as a process on this machine's MariaDB, waits until it has started and listens, and stops it by ending its input.
// JALMEZO_SERVER_HARNESS (a copy of that folder whose .config names other ports and another database), JALMEZO_TCP_URL and
// JALMEZO_IIOP_URL let several servers run side by side; without them the host's own ports and database are used.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace JalmeZo.ServerHarness
{
	public sealed class ServerProcess : IDisposable
	{
		public static readonly string TcpUrl = Environment.GetEnvironmentVariable("JALMEZO_TCP_URL") ?? "tcp://localhost:11302/AccessRoot";
		public static readonly string IiopUrl = Environment.GetEnvironmentVariable("JALMEZO_IIOP_URL") ?? "corbaloc::1.2@localhost:11301/AccessRoot";
		public const string AdministratorLogin = "Administrator";
		/// <summary>The administrator's password: the value the server's schema validator stores for it (133 AccessControl/SchemaValidator).</summary>
		public const string AdministratorPassword = "<DEFAULT_ADMIN_PASSWORD_HASH>";

		readonly Process _Process;
		readonly StringBuilder _Output = new StringBuilder();

		public ServerProcess()
		{
			_WaitUntilPortsAreFree();
			string folder = Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS")
				?? Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ServerProcess).Assembly.CodeBase).LocalPath), "..", "JalmeZo.ServerHarness"));
			_WaitUntilEnded(Path.Combine(folder, "JalmeZo.ServerHarness.exe"));
			var start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "JalmeZo.ServerHarness.exe") + "\"")
			{
				WorkingDirectory = folder,
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			var started = new ManualResetEventSlim();
			_Process = new Process { StartInfo = start };
			DataReceivedEventHandler read = (sender, e) =>
			{
				if (e.Data == null) return;
				lock (_Output) _Output.AppendLine(e.Data);
				if (e.Data == "Started") started.Set();
			};
			_Process.OutputDataReceived += read;
			_Process.ErrorDataReceived += read;
			_Process.Start();
			_Process.BeginOutputReadLine();
			_Process.BeginErrorReadLine();
			for (int waited = 0; !started.Wait(1000); waited++)
				if (_Process.HasExited || waited > 600)
					throw new InvalidOperationException("The server harness did not start:\n" + Output);
		}

		public string Output { get { lock (_Output) return _Output.ToString(); } }

		/// <summary>The server's process id (for a thread dump: kill -QUIT).</summary>
		public int ProcessId { get { return _Process.Id; } }

		public static string ConnectionString(string url, string login, string password)
		{
			return "URL=" + url + ";AuthenticationAlgorithm=JalmeZo;Login=" + login + ";Password=" + password;
		}

		public static string AdministratorConnectionString(string url)
		{
			return ConnectionString(url, AdministratorLogin, AdministratorPassword);
		}

		public void Dispose()
		{
			try { _Process.StandardInput.Close(); } catch (IOException) { }
			if (!_Process.WaitForExit(120000)) _Process.Kill();
			_Process.WaitForExit();
		}

		static void _WaitUntilPortsAreFree()
		{
			int tcp = _Port(TcpUrl), iiop = _Port(IiopUrl);
			for (int i = 0; i < 120 && (_Listening(tcp) || _Listening(iiop)); i++)
				Thread.Sleep(1000);
		}

		/// <summary>
		/// A server of the test assembly before this one may still be stopping (its runner ended, its input with it) after it has closed its
		/// ports; both on one database, its stopping work would meet this server's start.
		/// </summary>
		static void _WaitUntilEnded(string harness)
		{
			for (int i = 0; i < 120 && Directory.GetDirectories("/proc").Any(d => _CommandLine(d).Contains(harness)); i++)
				Thread.Sleep(1000);
		}

		static string _CommandLine(string process)
		{
			try { return File.ReadAllText(Path.Combine(process, "cmdline")); }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { return ""; }
		}

		static int _Port(string url)
		{
			string rest = url.Substring(url.LastIndexOf(':') + 1);
			return int.Parse(rest.Substring(0, rest.IndexOf('/')));
		}

		static bool _Listening(int port)
		{
			try { using (var client = new TcpClient("127.0.0.1", port)) return true; }
			catch (SocketException) { return false; }
		}
	}
}
