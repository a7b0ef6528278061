// Stand-in for xsp4 (Mono.WebServer.XSP.exe): hands one request to ASP.NET and gathers its status, headers and body.
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Mono.WebServer.XSP
{
    public class WorkerRequest : SimpleWorkerRequest
    {
        private readonly RequestData _Request;
        private readonly ResponseData _Response = new ResponseData();
        private readonly MemoryStream _Body = new MemoryStream();
        private readonly ManualResetEvent _Ended = new ManualResetEvent(false);

        public WorkerRequest(RequestData request)
            : base(request.Path.TrimStart('/'), request.Query, TextWriter.Null)
        {
            _Request = request;
        }

        public ResponseData WaitForResponse()
        {
            _Ended.WaitOne();
            _Response.Body = _Body.ToArray();
            return _Response;
        }

        public override string GetHttpVerbName() => _Request.Verb;
        public override string GetHttpVersion() => _Request.Protocol;
        public override string GetUriPath() => _Request.Path;
        // The whole path is the file path (SimpleWorkerRequest would take all after its first segment for path info, so that
        // /Scripts/x.js asked for /Scripts): the static files, the bundles and the routes see the path as it was asked for.
        public override string GetFilePath() => _Request.Path;
        public override string GetPathInfo() => string.Empty;
        public override string GetFilePathTranslated() => Path.Combine(GetAppPathTranslated(), _Request.Path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        public override string GetRawUrl() => string.IsNullOrEmpty(_Request.Query) ? _Request.Path : _Request.Path + "?" + _Request.Query;
        public override string GetRemoteAddress() => _Request.RemoteAddress;
        public override int GetRemotePort() => _Request.RemotePort;
        public override string GetLocalAddress() => _Request.LocalAddress;
        public override int GetLocalPort() => _Request.LocalPort;

        public override string GetKnownRequestHeader(int index)
        {
            return _Header(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return _Header(name);
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            var result = new System.Collections.Generic.List<string[]>();
            for (int i = 0; i < _Request.HeaderNames.Length; i++)
                if (GetKnownRequestHeaderIndex(_Request.HeaderNames[i]) < 0)
                    result.Add(new[] { _Request.HeaderNames[i], _Request.HeaderValues[i] });
            return result.ToArray();
        }

        private string _Header(string name)
        {
            for (int i = 0; i < _Request.HeaderNames.Length; i++)
                if (string.Equals(_Request.HeaderNames[i], name, StringComparison.OrdinalIgnoreCase))
                    return _Request.HeaderValues[i];
            return null;
        }

        // Each response is sent whole with its length, as a CGI gateway's is: ASP.NET is told so and frames no chunks (the
        // listener dropped their Transfer-Encoding header, and the chunks' sizes stayed in a flushed body: an image was no image).
        public override string GetServerVariable(string name)
        {
            return name == "GATEWAY_INTERFACE" ? "CGI/1.1" : base.GetServerVariable(name);
        }

        public override byte[] GetPreloadedEntityBody() => _Request.Body;
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override int GetTotalEntityBodyLength() => _Request.Body.Length;
        public override int ReadEntityBody(byte[] buffer, int size) => 0;

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _Response.Status = statusCode;
            _Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            _Response.HeaderNames.Add(name);
            _Response.HeaderValues.Add(value);
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            _Body.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[length < 0 ? file.Length - offset : length];
                int read = file.Read(buffer, 0, buffer.Length);
                _Body.Write(buffer, 0, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException();
        }

        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            _Ended.Set();
        }
    }
}
