// Test harness, for tests and tries only: starts the real application server (133) as the host (172) does, but begins
// behind the two checks of Server's constructor (the strong names of the dlls beside it and the vendor-signed licence),
// which stay in force for the host. The server gets a licence made here by 033's public constructor.
// Usage: mono JalmeZo.ServerHarness.exe [server arguments]; prints "Started" once Start has returned; a line on
// standard input, or its end, stops the server.
// JALMEZO_LICENSE_MODULES ("Name=Value;Name=Value", e.g. "History=True") names the licence's module entries, which the
// external modules read (LicensingManager.GetLicenseUserValue); without it the licence has none and licensed modules refuse to start.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using Dravodor.JalmeZo.ApplicationServer;
using License = Dravodor.JalmeZo.ApplicationServer.Licensing.License;
using Dravodor.JalmeZo.ApplicationServer.Licensing;

static class Program
{
	const BindingFlags Field = BindingFlags.Instance | BindingFlags.NonPublic;

	static int Main(string[] arguments)
	{
		// The host runs on Windows, whose user always has a language; Mono started from a plain shell (LANG=C) has only its invariant
		// culture, which the server would keep as its solution culture and the web client could take no language from.
		if (CultureInfo.CurrentCulture.Name == "")
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture =
				CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		var server = (Server)FormatterServices.GetUninitializedObject(typeof(Server));
		// What the constructor does besides the two checks: its component container and the time source.
		typeof(Server).GetField("components", Field).SetValue(server, new Container());
		typeof(Server).Assembly.GetType("Dravodor.JalmeZo.ApplicationServer.Time.UnhackableTimeSource")
			.GetMethod("Initialize", BindingFlags.Static | BindingFlags.Public).Invoke(null, null);
		var modules = new Dictionary<string, LicenseModule>();
		foreach (string entry in (Environment.GetEnvironmentVariable("JALMEZO_LICENSE_MODULES") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = entry.Split(new[] { '=' }, 2);
			modules[pair[0]] = new LicenseModule { Name = pair[0], Value = pair.Length > 1 ? pair[1] : "", ExpireDate = DateTime.MaxValue };
		}
		// User accounts: the test assemblies, one after another on one database, make more than twenty; the server counts them
		// against this number (and disables those over it as it starts).
		var license = new License(Guid.NewGuid(), "Test", License.DATABASE_TYPE_FULL, 1000, 20, 0, false, true,
			modules, 0, DateTime.MinValue);
		typeof(Server).GetField("_License", Field).SetValue(server, license);

		server.CommandLineArguments = arguments;
		server.Start();
		Console.WriteLine("Started");
		Console.In.ReadLine();
		server.Stop();
		Console.WriteLine("Stopped");
		return 0;
	}
}
