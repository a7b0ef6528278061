using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ExternalModules.WebXsp.IO;
using Dravodor.JalmeZo.IISConfigurator;
using JalmeZo.ServerHarness;
using Xunit;

/// <summary>
/// The IIS site of this server (a copy of build/JalmeZo.Web.Site under the IIS root, in FD_&lt;server name&gt;, with the configurator in its bin
/// folder, its server settings still empty) is configured as the WebXsp module (076 IISController) configures it: its site configuration
/// loads the site's *.Configurator.dll and runs it against the session. The configurator writes the server's IIOP port and this machine's
/// name into the site's Web.config, and the site started with them signs a user of that server in.
/// </summary>
public class SiteSettingsTests : IClassFixture<ServerProcess>
{
	static readonly string Build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));

	[Fact]
	public void ConfiguredSiteSignsInAUserOfTheServer()
	{
		string root = Path.Combine(Path.GetTempPath(), "web-client-configurator-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(root);
		string previous = Environment.CurrentDirectory;
		// The IIS root folder (c:\inetpub\wwwroot) is relative here: it stands under the current folder.
		Environment.CurrentDirectory = root;
		// The IIS stand-in's sites of this run only: other jobs on this machine keep theirs (other folders) in the shared file.
		Environment.SetEnvironmentVariable("IIS_CONFIG_FILE", Path.Combine(root, "applicationHost.xml"));
		Process site = null;
		try
		{
			string login = "site" + Guid.NewGuid().ToString("N").Substring(0, 8);
			var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
			IUserManagment users = session.AccessControlManager.UserManagment;
			using (var changer = users.ChangePassword(users.Create(new UserInfo { Login = login, FullName = "Site user " + login })))
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(changer.ScramblingKeyXmlString);
				changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-1"), false);
			}

			var locator = new PathLocator(((FD.IUserSession)session).AccessRoot.ServerName, WebSiteConfigurator.IISRootFolder);
			string folder = Path.GetFullPath(locator.WebSiteDirectoryPath);
			Copy(Path.Combine(Build, "JalmeZo.Web.Site"), folder);
			File.Copy(Path.Combine(Build, "Dravodor.WebClient.Configurator", "Dravodor.WebClient.Configurator.dll"), Path.Combine(folder, "bin", "Dravodor.WebClient.Configurator.dll"));
			LinkWrittenRoot();
			string webConfig = Path.Combine(folder, "Web.config");
			SetServer(webConfig, "", "");

			object configuration = typeof(Dravodor.JalmeZo.ExternalModules.WebXsp.WebLockManager).Assembly
				.GetType("Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites.WebSitesConfiguration").GetConstructors()[0].Invoke(new object[] { session, locator.WebSiteDirectoryPath });
			configuration.GetType().GetMethod("ConfigureIIS").Invoke(configuration, null);

			var iiop = new Uri(ServerProcess.IiopUrl.Replace("corbaloc::1.2@", "iiop://"));
			XElement appSettings = Load(webConfig).Root.Element("appSettings");
			Assert.Equal(iiop.Port.ToString(), Setting(appSettings, "JalmeZoServerPort"));
			Assert.Equal(Dns.GetHostEntry(Dns.GetHostName()).HostName, Setting(appSettings, "JalmeZoServerMachineName"));

			int port = FreePort();
			// The configured site is served from a copy of a plain name: ASP.NET under Mono reads the backslash of the IIS root's name (c:\)
			// as a path separator, even through a link.
			string served = Path.Combine(root, "site");
			Copy(folder, served);
			site = Process.Start(new ProcessStartInfo("mono", "bin/Mono.WebServer.XSP.exe --port " + port + " --nonstop")
				{ WorkingDirectory = served, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			var output = new StringBuilder();
			DataReceivedEventHandler read = (sender, e) => { lock (output) output.AppendLine(e.Data); };
			site.OutputDataReceived += read;
			site.ErrorDataReceived += read;
			site.BeginOutputReadLine();
			site.BeginErrorReadLine();
			Uri signedIn = SignIn(site, "http://localhost:" + port + "/Authentication/Login?ReturnUrl=%2fObjectBrowser", login, "Secret-1");
			Assert.True(signedIn != null && signedIn.AbsolutePath.StartsWith("/ObjectBrowser/Show/"), signedIn + "\n" + output);
		}
		finally
		{
			if (site != null && !site.HasExited) site.Kill();
			Environment.CurrentDirectory = previous;
			// rm takes the link of the IIS root's written name as it is (under MONO_IOMAP Mono's own delete looks for c:/inetpub through it).
			using (Process remove = Process.Start(new ProcessStartInfo("rm", "-rf \"" + root + "\"") { UseShellExecute = false }))
				remove.WaitForExit();
		}
	}

	/// <summary>Read as a file: the IIS root folder's name (c:\\inetpub\\wwwroot) is no URI here.</summary>
	static XDocument Load(string file)
	{
		using (Stream stream = File.OpenRead(file))
			return XDocument.Load(stream);
	}

	static string Setting(XElement appSettings, string key)
	{
		foreach (XElement setting in appSettings.Elements("add"))
			if ((string)setting.Attribute("key") == key) return (string)setting.Attribute("value");
		return null;
	}

	static void SetServer(string webConfig, string machineName, string port)
	{
		XDocument config = Load(webConfig);
		foreach (XElement setting in config.Root.Element("appSettings").Elements("add"))
		{
			if ((string)setting.Attribute("key") == "JalmeZoServerMachineName") setting.SetAttributeValue("value", machineName);
			if ((string)setting.Attribute("key") == "JalmeZoServerPort") setting.SetAttributeValue("value", port);
		}
		config.Save(webConfig);
	}

	/// <summary>Posts the sign-in form (retrying while the site starts) and gives the page it ends on.</summary>
	static Uri SignIn(Process site, string url, string login, string password)
	{
		byte[] form = Encoding.UTF8.GetBytes("Login=" + Uri.EscapeDataString(login) + "&password=" + Uri.EscapeDataString(password));
		for (int attempt = 0; ; attempt++)
		{
			try
			{
				var request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "POST";
				request.Timeout = 300000;
				request.CookieContainer = new CookieContainer();
				request.ContentType = "application/x-www-form-urlencoded";
				using (Stream body = request.GetRequestStream())
					body.Write(form, 0, form.Length);
				using (var response = (HttpWebResponse)request.GetResponse())
					return response.ResponseUri;
			}
			catch (WebException e) when (e.Status == WebExceptionStatus.ConnectFailure && attempt < 120)
			{
				if (site.HasExited) return null;
				Thread.Sleep(1000);
			}
		}
	}

	/// <summary>
	/// Under MONO_IOMAP=all (as tools/build-and-test.sh runs the tests) Mono makes and opens the IIS root's name (c:\inetpub) with its
	/// backslash as a separator (c:/inetpub), while File.Exists, with which the configurator looks for the site's Web.config, takes the
	/// name as written: a link under the written name lets both find the same folder. Without MONO_IOMAP both take the name as written.
	/// </summary>
	static void LinkWrittenRoot()
	{
		string written = WebSiteConfigurator.IISRootFolder.Split('/')[0];
		if (Directory.Exists(written)) return;
		using (Process link = Process.Start(new ProcessStartInfo("ln", "-s \"" + written.Replace('\\', '/') + "\" \"" + written + "\"") { UseShellExecute = false }))
			link.WaitForExit();
	}

	static void Copy(string source, string target)
	{
		Directory.CreateDirectory(target);
		foreach (string file in Directory.GetFiles(source))
			File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
		foreach (string folder in Directory.GetDirectories(source))
			Copy(folder, Path.Combine(target, Path.GetFileName(folder)));
	}

	static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
