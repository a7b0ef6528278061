// Stand-in for xsp4 (Mono.WebServer.XSP.exe): lives in the ASP.NET application's domain and runs each request through it.
using System;
using System.Web;

namespace Mono.WebServer.XSP
{
    public class SiteHost : MarshalByRefObject
    {
        public ResponseData Process(RequestData request)
        {
            var worker = new WorkerRequest(request);
            HttpRuntime.ProcessRequest(worker);
            return worker.WaitForResponse();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
