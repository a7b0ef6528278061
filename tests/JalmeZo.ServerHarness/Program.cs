// Test harness, for tests and tries only: starts the real application server (133) as the host (172) does, but begins
// behind the two checks of Server's constructor (the strong names of the dlls beside it and the vendor-signed licence),
// which stay in force for the host. The server gets a licence made here by 033's public constructor.
// Usage: mono JalmeZo.ServerHarness.exe [server arguments]; prints "Started" once Start has returned; a line on
// standard input, or its end, stops the server.
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
		var server = (Server)FormatterServices.GetUninitializedObject(typeof(Server));
		// What the constructor does besides the two checks: its component container and the time source.
		typeof(Server).GetField("components", Field).SetValue(server, new Container());
		typeof(Server).Assembly.GetType("Dravodor.JalmeZo.ApplicationServer.Time.UnhackableTimeSource")
			.GetMethod("Initialize", BindingFlags.Static | BindingFlags.Public).Invoke(null, null);
		var license = new License(Guid.NewGuid(), "Test", License.DATABASE_TYPE_FULL, 20, 20, 0, false, true,
			new Dictionary<string, LicenseModule>(), 0, DateTime.MinValue);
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
