using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

// A module program (090's MainClass.EntryPoint) run as a process of its own, the way it is deployed beside the server: its
// build output is copied into <folder>/EM/<project> (the modules folder the program looks in, 090's ExternalModuleHelper) and
// its shipped .config gets the given port for its channel (the one its package's URL names; a free one if none) and the given
// application settings. Ending its input stops it.
public sealed class ModuleProcess : IDisposable
{
	readonly Process _Process;
	readonly StringBuilder _Output = new StringBuilder();

	public readonly string Folder;
	public readonly int Port;
	/// <summary>The URL the module publishes itself at: tcp://localhost:port/uri.</summary>
	public readonly string Url;

	/// <summary>The test's build folder, beside which the module's build folder lies (a test run without application domains sets it).</summary>
	public static string TestFolder = AppDomain.CurrentDomain.BaseDirectory;

	public ModuleProcess(string modulesRoot, string project, string uri, IDictionary<string, string> appSettings = null, int port = 0)
	{
		string source = Path.GetFullPath(Path.Combine(TestFolder, "..", project));
		Folder = Path.Combine(modulesRoot, "EM", project);
		_Copy(source, Folder);
		string exe = Path.Combine(Folder, project + ".exe");
		Port = port > 0 ? port : FreePort();
		Url = "tcp://localhost:" + Port + "/" + uri;

		string configFile = exe + ".config";
		XDocument config = XDocument.Load(configFile);
		config.Descendants("channel").Single(c => (string)c.Attribute("ref") == "tcp").SetAttributeValue("port", Port);
		if (appSettings != null)
		{
			XElement settings = config.Root.Element("appSettings");
			if (settings == null)
				config.Root.AddFirst(settings = new XElement("appSettings"));
			foreach (var setting in appSettings)
			{
				settings.Elements("add").Where(e => (string)e.Attribute("key") == setting.Key).Remove();
				settings.Add(new XElement("add", new XAttribute("key", setting.Key), new XAttribute("value", setting.Value)));
			}
		}
		config.Save(configFile);

		var start = new ProcessStartInfo("mono", "\"" + exe + "\"")
		{
			WorkingDirectory = Folder,
			UseShellExecute = false,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		_Process = new Process { StartInfo = start };
		DataReceivedEventHandler read = (sender, e) => { if (e.Data != null) lock (_Output) _Output.AppendLine(e.Data); };
		_Process.OutputDataReceived += read;
		_Process.ErrorDataReceived += read;
		_Process.Start();
		_Process.BeginOutputReadLine();
		_Process.BeginErrorReadLine();
		for (int waited = 0; !_Listening(Port); waited++)
		{
			if (_Process.HasExited || waited > 120)
				throw new InvalidOperationException(project + " did not start:\n" + Output);
			Thread.Sleep(500);
		}
	}

	public string Output { get { lock (_Output) return _Output.ToString(); } }

	public bool HasExited { get { return _Process.HasExited; } }

	/// <summary>Ends the module's input (MainClass.EntryPoint's ReadLine returns) and waits for its exit code.</summary>
	public int Stop()
	{
		try { _Process.StandardInput.Close(); } catch (IOException) { }
		if (!_Process.WaitForExit(120000))
		{
			_Process.Kill();
			throw new TimeoutException("The module did not stop:\n" + Output);
		}
		_Process.WaitForExit();
		return _Process.ExitCode;
	}

	public void Dispose()
	{
		if (!_Process.HasExited)
		{
			try { Stop(); } catch (TimeoutException) { }
		}
	}

	public static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	static bool _Listening(int port)
	{
		try { using (new TcpClient("127.0.0.1", port)) return true; }
		catch (SocketException) { return false; }
	}

	static void _Copy(string source, string target)
	{
		Directory.CreateDirectory(target);
		foreach (string file in Directory.GetFiles(source))
			File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
		foreach (string folder in Directory.GetDirectories(source))
			_Copy(folder, Path.Combine(target, Path.GetFileName(folder)));
	}
}
