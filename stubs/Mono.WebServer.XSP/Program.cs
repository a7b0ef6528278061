// Stand-in for xsp4 (Mono.WebServer.XSP.exe, Mono's ASP.NET web server, which external module 076 starts with --port):
// the packaged xsp4 4.2 stops at start under Mono 6.8 (its TLS types are gone from Mono.Security). Serves one
// ASP.NET application over HTTP with HttpListener. Options: --port N (default 8080), --root DIR (default the current
// folder), --nonstop (run until killed; otherwise until Enter is pressed).
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace Mono.WebServer.XSP
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string root = Directory.GetCurrentDirectory();
            bool nonstop = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--root": root = Path.GetFullPath(args[++i]); break;
                    case "--nonstop": nonstop = true; break;
                    default:
                        Console.Error.WriteLine("Unknown option: " + args[i]);
                        return 1;
                }
            }

            // The host type must be loadable in the application's domain: this assembly lies in the site's bin folder.
            var host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", root);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on port: {0}", port);
            Console.WriteLine("Root directory: {0}", root);

            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { break; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(host, context));
                }
            }) { IsBackground = true }.Start();

            if (nonstop)
                Thread.Sleep(Timeout.Infinite);
            else
                Console.ReadLine();
            listener.Stop();
            return 0;
        }

        private static void Serve(SiteHost host, HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var data = new RequestData
                {
                    Verb = request.HttpMethod,
                    Path = request.Url.AbsolutePath,
                    Query = request.Url.Query.TrimStart('?'),
                    Protocol = "HTTP/" + request.ProtocolVersion,
                    RemoteAddress = request.RemoteEndPoint.Address.ToString(),
                    RemotePort = request.RemoteEndPoint.Port,
                    LocalAddress = request.LocalEndPoint.Address.ToString(),
                    LocalPort = request.LocalEndPoint.Port,
                    HeaderNames = request.Headers.AllKeys,
                };
                data.HeaderValues = Array.ConvertAll(data.HeaderNames, n => request.Headers[n]);
                using (var body = new MemoryStream())
                {
                    request.InputStream.CopyTo(body);
                    data.Body = body.ToArray();
                }

                var result = host.Process(data);
                response.StatusCode = result.Status;
                response.StatusDescription = result.StatusDescription ?? "";
                for (int i = 0; i < result.HeaderNames.Count; i++)
                {
                    string name = result.HeaderNames[i];
                    if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (string.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                        continue;
                    response.Headers.Add(name, result.HeaderValues[i]);
                }
                response.ContentLength64 = result.Body.Length;
                response.OutputStream.Write(result.Body, 0, result.Body.Length);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { response.StatusCode = 500; } catch { }
            }
            finally
            {
                try { response.Close(); } catch { }
            }
        }
    }
}
