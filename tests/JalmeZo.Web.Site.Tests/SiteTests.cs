using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace JalmeZo.Web.Site.Tests
{
    /// <summary>The host site of build/JalmeZo.Web.Site, run by its web server on a free port for the tests.</summary>
    public class RunningSite : IDisposable
    {
        private readonly Process _Server;
        public readonly string Url;

        public RunningSite()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://localhost:" + port + "/";

            string siteDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.Web.Site"));
            _Server = Process.Start(new ProcessStartInfo("mono", "bin/Mono.WebServer.XSP.exe --port " + port + " --nonstop")
            {
                WorkingDirectory = siteDir,
                UseShellExecute = false,
            });
        }

        public string Request(string path, string form, out HttpStatusCode status, out Uri address)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(Url + path);
                    request.Timeout = 180000;
                    request.CookieContainer = new CookieContainer();
                    if (form != null)
                    {
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        var body = Encoding.UTF8.GetBytes(form);
                        using (var stream = request.GetRequestStream())
                            stream.Write(body, 0, body.Length);
                    }
                    using (var response = (HttpWebResponse)request.GetResponse())
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        status = response.StatusCode;
                        address = response.ResponseUri;
                        return reader.ReadToEnd();
                    }
                }
                catch (WebException ex) when (ex.Status == WebExceptionStatus.ConnectFailure && attempt < 60)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        public void Dispose()
        {
            if (!_Server.HasExited)
                _Server.Kill();
            _Server.WaitForExit(10000);
        }
    }

    public class SiteTests : IClassFixture<RunningSite>
    {
        private readonly RunningSite _Site;

        public SiteTests(RunningSite site)
        {
            _Site = site;
        }

        [Fact]
        public void FirstPageIsTheLoginPageOfTheObjectBrowser()
        {
            // Home redirects to the object browser, which asks an anonymous visitor to sign in first.
            string page = _Site.Request("", null, out var status, out var address);

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("/Authentication/Login", address.AbsolutePath);
            Assert.Contains("ReturnUrl=%2fObjectBrowser", address.Query);
            Assert.Contains("<title>Sign in</title>", page);
            Assert.Contains("id=\"connectButton\"", page);
        }

        [Fact]
        public void LoginWithoutApplicationServerShowsTheConnectionError()
        {
            string page = _Site.Request("Authentication/Login", "Login=admin&password=secret", out var status, out _);

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Contains("alert-danger", page);
            Assert.Contains("The server is unavailable.", page);
        }
    }
}
