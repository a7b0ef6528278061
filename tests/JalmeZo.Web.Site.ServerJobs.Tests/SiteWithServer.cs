using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using JalmeZo.ServerHarness;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// One server (and its database) at a time: the test classes share one server and site (the collection "Site").
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	[CollectionDefinition("Site")]
	public sealed class SiteCollection : ICollectionFixture<SiteWithServer>
	{
	}

	/// <summary>
	/// The application server (the harness) with a user of its own, the token module and the business-logic module (134, run beside
	/// the server as its own program, as the web client's object cards need it: 154's LimitedSizeAttachedFileHelper) and the history
	/// module (144, its program beside the server: its schema holds the history the site's history panel shows) started, and a copy of the web site
	/// (build/JalmeZo.Web.Site) whose Web.config points at the server's IIOP port, served by its web server on a free port.
	/// </summary>
	public sealed class SiteWithServer : IDisposable
	{
		public const string Password = "Secret-1";

		public readonly ServerProcess Server;
		public readonly string Login = "web" + Guid.NewGuid().ToString("N").Substring(0, 8);
		public readonly string Url;
		readonly string _SiteFolder = Path.Combine(Path.GetTempPath(), "JalmeZo-site-" + Guid.NewGuid().ToString("N"));
		readonly Process _Site;
		readonly string _ModulesRoot = Path.Combine(Path.GetTempPath(), "JalmeZo-site-modules-" + Guid.NewGuid().ToString("N"));
		readonly ModuleProcess _BusinessLogic;
		readonly ModuleProcess _History;
		readonly StringBuilder _SiteOutput = new StringBuilder();

		public SiteWithServer()
		{
			// The server and the site start as from a plain shell (Mono's invariant culture), as the README's commands start them: the
			// harness gives the server a language, whose two-letter name the web client takes for the user's culture
			// (113 ApplicationController.ReloadCultureSettings).
			Environment.SetEnvironmentVariable("LANG", "C.UTF-8");
			// The licence's module entries the server reads as it starts: the business logic's (its licensed departments: any), the history's
			// and those of the library modules SchemaModulePagesTests and PortalApprovalTests start (document discussion, EDI, Vchasno, portal approval,
			// the digital signature module EDI starts),
			// the business logic's work statistics (whose operators see 196's statistics form), EDMS projects (152's create-project button) and the
			// internet-mail transport's (the account page's internal addresses, an external account's Test settings).
			Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=;EDMS_Projects=True;History=True;DocumentDiscussion=True;EDI=True;Vchasno=True;WebPortalApproval=True;WorkStatistics=True;InternetMailTransport=True;EDMS_DigitalSignature=True");
			Server = new ServerProcess();
			_BusinessLogic = new ModuleProcess(_ModulesRoot, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module", "JalmeZo/BusinessLogic");
			_History = new ModuleProcess(_ModulesRoot, "Dravodor.JalmeZo.ExternalModules.History", "JalmeZo/History");
			using (ISession administrator = Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				CreateUser(administrator, Login);
				StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.TokenAuthentication");
				StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport");
				StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module", _BusinessLogic.Url);
				StartPackage(administrator, "Dravodor.JalmeZo.ExternalModules.History", _History.Url);
			}

			string built = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.Web.Site"));
			_Copy(built, _SiteFolder);
			var iiop = new Uri(ServerProcess.IiopUrl.Replace("corbaloc::1.2@", "iiop://"));
			string webConfig = Path.Combine(_SiteFolder, "Web.config");
			XDocument config = XDocument.Load(webConfig);
			foreach (XElement setting in config.Root.Element("appSettings").Elements("add"))
			{
				if ((string)setting.Attribute("key") == "JalmeZoServerMachineName") setting.SetAttributeValue("value", iiop.Host);
				if ((string)setting.Attribute("key") == "JalmeZoServerPort") setting.SetAttributeValue("value", iiop.Port);
			}
			config.Save(webConfig);

			int port = _FreePort();
			Url = "http://localhost:" + port + "/";
			var start = new ProcessStartInfo("mono", "bin/Mono.WebServer.XSP.exe --port " + port + " --nonstop")
			{
				WorkingDirectory = _SiteFolder,
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			_Site = new Process { StartInfo = start };
			DataReceivedEventHandler read = (sender, e) => { if (e.Data != null) lock (_SiteOutput) _SiteOutput.AppendLine(e.Data); };
			_Site.OutputDataReceived += read;
			_Site.ErrorDataReceived += read;
			_Site.Start();
			_Site.BeginOutputReadLine();
			_Site.BeginErrorReadLine();
			// A browser does not wait for the site to listen, as SiteClient does: the tests start once it answers.
			new SiteClient(Url).Get("Authentication/Login");
		}

		/// <summary>A user made through the server's user management, its password set (RSA-scrambled) to <see cref="Password"/>.</summary>
		public static DS.OID CreateUser(ISession administrator, string login)
		{
			IUserManagment users = administrator.AccessControlManager.UserManagment;
			DS.OID user = users.Create(new UserInfo { Login = login, FullName = "Web user " + login });
			using (var changer = users.ChangePassword(user))
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(changer.ScramblingKeyXmlString);
				changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes(Password), false);
			}
			return user;
		}

		/// <summary>A module's package in the server's modules folder (its autoconfig.xml, which the console's Connect new module reads).</summary>
		static string _Autoconfig(string project)
		{
			return Path.Combine(Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS")
				?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.ServerHarness")), "EM", project, "autoconfig.xml");
		}

		/// <summary>
		/// Registers a module from its package in the server's modules folder (its autoconfig.xml: unique and display names, URL) as the
		/// console's Connect new module does, or finds it registered by the package's unique name, and starts it. The token module (025)
		/// runs inside the server (its embedded loader): the Web API's sign-in asks it for tokens, its authentication algorithm "JWT" signs
		/// the token's later requests in. The internet-mail transport (182) runs there too, as deployed (its account password changer reaches
		/// the server's own encryption). The business-logic and history modules deploy their schemas as they start; where the test runs a
		/// module's program itself, its url is the program's.
		/// </summary>
		public static void StartPackage(ISession administrator, string project, string url = null)
		{
			Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager modules = administrator.ExternalModulesManager;
			ExternalModuleInformation package = Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules.Helper.ReadAutoconfig(administrator, _Autoconfig(project));
			package.URL = url ?? package.URL;
			ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(i => i.UniqueName == package.UniqueName);
			if (information == null)
			{
				package.StartupType = ExternalModuleInformation.StartupTypeEnum.Manual;
				modules.RegisterExternalModule(package);
			}
			else if (information.URL != package.URL || information.DisplayName != package.DisplayName)
			{
				if (information.Status == ExternalModuleInformation.StatusEnum.Started)
					modules.StopExternalModule(information.ObjectID);
				information.URL = package.URL;
				information.DisplayName = package.DisplayName;
				modules.ChangeExternalModule(information);
			}
			information = modules.GetExternalModules().First(i => i.UniqueName == package.UniqueName);
			if (information.Status != ExternalModuleInformation.StatusEnum.Started)
				modules.StartExternalModule(information.ObjectID);
		}

		public static ISession Session(string login, string password)
		{
			return (ISession)Connector.Connect(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, password));
		}

		/// <summary>The site's user's own session with the server (to put data where the user keeps it, and to read what the site stored).</summary>
		public ISession UserSession()
		{
			return Session(Login, Password);
		}

		/// <summary>A browser that has signed in through the sign-in page.</summary>
		public SiteClient SignIn(string login = null)
		{
			var browser = new SiteClient(Url);
			SiteResponse page = browser.Post("Authentication/Login?ReturnUrl=%2fObjectBrowser", SiteClient.Form("Login", login ?? Login, "password", Password));
			Assert.True(page.Address.AbsolutePath.StartsWith("/ObjectBrowser/Show/"), page.Address + "\n" + page.Body);
			return browser;
		}

		public string SiteOutput { get { lock (_SiteOutput) return _SiteOutput.ToString(); } }

		public void Dispose()
		{
			if (!_Site.HasExited)
				_Site.Kill();
			_Site.WaitForExit(10000);
			_History.Dispose();
			_BusinessLogic.Dispose();
			Server.Dispose();
			try { Directory.Delete(_SiteFolder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
			try { Directory.Delete(_ModulesRoot, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}

		static void _Copy(string source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(source))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
			foreach (string folder in Directory.GetDirectories(source))
				_Copy(folder, Path.Combine(target, Path.GetFileName(folder)));
		}

		static int _FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}

	public sealed class SiteResponse
	{
		public HttpStatusCode Status;
		public Uri Address;
		public string ContentType;
		public string Disposition;
		public byte[] Bytes;
		public string Body { get { return Encoding.UTF8.GetString(Bytes); } }

		/// <summary>The text a user sees: the page without its tags and scripts.</summary>
		public string Text
		{
			get
			{
				string text = Regex.Replace(Body, "<script.*?</script>", " ", RegexOptions.Singleline);
				text = Regex.Replace(text, "<[^>]*>", " ");
				return WebUtility.HtmlDecode(Regex.Replace(text, "\\s+", " "));
			}
		}

		/// <summary>The panels the page's script loads into its form parts: each address and the model it posts ($.postify of a JSON literal).</summary>
		public IEnumerable<KeyValuePair<string, string>> Panels
		{
			get
			{
				foreach (Match panel in Regex.Matches(Body, "url: '/([^']*)',\\s*data: \\$\\.postify\\((\\{.*?\\})\\),\\r?\\n"))
					yield return new KeyValuePair<string, string>(panel.Groups[1].Value, panel.Groups[2].Value);
			}
		}

		/// <summary>
		/// What the browser sends for the page's form with the given action: its inputs (checkboxes when checked), an object reference's
		/// hidden value filled from its list's selected options (as the reference editors' script does when editing ends).
		/// </summary>
		public List<KeyValuePair<string, string>> FormFields(string action)
		{
			string form = Regex.Match(Body, "<form[^>]*action=\"" + Regex.Escape(action) + "\".*?</form>", RegexOptions.Singleline).Value;
			var fields = new List<KeyValuePair<string, string>>();
			foreach (Match input in Regex.Matches(form, "<input([^>]*)>"))
			{
				string attributes = input.Groups[1].Value;
				string name = Regex.Match(attributes, "name=\"([^\"]*)\"").Groups[1].Value;
				if (name.Length == 0 || (attributes.Contains("type=\"checkbox\"") && !attributes.Contains("checked")))
					continue;
				string value = Regex.Match(attributes, "value=\"([^\"]*)\"").Groups[1].Value;
				string id = Regex.Match(attributes, "id *=\"([^\"]*)_hiddden\"").Groups[1].Value;
				if (id.Length != 0)
				{
					string list = Regex.Match(form, "<select[^>]*id=\"" + Regex.Escape(id) + "\">.*?</select>", RegexOptions.Singleline).Value;
					value = string.Join(",", Regex.Matches(list, "<option value=\"([^\"]*)\" *selected").Cast<Match>().Select(m => m.Groups[1].Value));
				}
				fields.Add(new KeyValuePair<string, string>(WebUtility.HtmlDecode(name), WebUtility.HtmlDecode(value)));
			}
			return fields;
		}
	}

	/// <summary>A browser of the site: keeps its cookies (the sign-in), follows redirects, sends forms and JSON as the pages' scripts do.</summary>
	public sealed class SiteClient
	{
		readonly string _Url;
		readonly CookieContainer _Cookies = new CookieContainer();

		public SiteClient(string url)
		{
			_Url = url;
		}

		public static string Form(params string[] namesAndValues)
		{
			var form = new StringBuilder();
			for (int i = 0; i < namesAndValues.Length; i += 2)
				form.Append(form.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(namesAndValues[i])).Append('=').Append(Uri.EscapeDataString(namesAndValues[i + 1]));
			return form.ToString();
		}

		public SiteResponse Get(string path, IDictionary<string, string> headers = null)
		{
			return Send("GET", path, null, null, headers);
		}

		public SiteResponse Post(string path, IEnumerable<KeyValuePair<string, string>> fields)
		{
			return Post(path, string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
		}

		/// <summary>A form with a file, as the browser uploads it (multipart/form-data).</summary>
		public SiteResponse PostFile(string path, IDictionary<string, string> fields, string fileField, string fileName, byte[] content)
		{
			string boundary = "----JalmeZo" + Guid.NewGuid().ToString("N");
			var body = new MemoryStream();
			Action<string> write = text => { byte[] bytes = Encoding.UTF8.GetBytes(text); body.Write(bytes, 0, bytes.Length); };
			foreach (var field in fields)
				write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
			write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
			body.Write(content, 0, content.Length);
			write("\r\n--" + boundary + "--\r\n");
			return Send("POST", path, "multipart/form-data; boundary=" + boundary, body.ToArray(), null);
		}

		public SiteResponse Post(string path, string form)
		{
			return Send("POST", path, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(form), null);
		}

		public SiteResponse PostJson(string path, string json, IDictionary<string, string> headers = null)
		{
			return Send("POST", path, "application/json", Encoding.UTF8.GetBytes(json), headers);
		}

		public SiteResponse Send(string method, string path, string contentType, byte[] body, IDictionary<string, string> headers)
		{
			for (int attempt = 0; ; attempt++)
			{
				try
				{
					var request = (HttpWebRequest)WebRequest.Create(_Url + path);
					request.Timeout = 300000;
					// A new connection each time: a kept-alive one that the site's listener has closed while idle is reset when reused.
					request.KeepAlive = false;
					request.Method = method;
					request.CookieContainer = _Cookies;
					if (headers != null)
						foreach (var header in headers)
							request.Headers[header.Key] = header.Value;
					if (body != null)
					{
						request.ContentType = contentType;
						using (Stream stream = request.GetRequestStream())
							stream.Write(body, 0, body.Length);
					}
					HttpWebResponse response;
					try
					{
						response = (HttpWebResponse)request.GetResponse();
					}
					catch (WebException ex) when (ex.Response != null)
					{
						response = (HttpWebResponse)ex.Response;
					}
					using (response)
					using (var bytes = new MemoryStream())
					{
						response.GetResponseStream().CopyTo(bytes);
						return new SiteResponse { Status = response.StatusCode, Address = response.ResponseUri, ContentType = response.ContentType, Disposition = response.Headers["Content-Disposition"], Bytes = bytes.ToArray() };
					}
				}
				catch (WebException ex) when (ex.Status == WebExceptionStatus.ConnectFailure && attempt < 120)
				{
					System.Threading.Thread.Sleep(500);
				}
			}
		}
	}
}
