// Stand-in for xsp4 (Mono.WebServer.XSP.exe): one HTTP request, carried from the listener into the application's domain.
using System;

namespace Mono.WebServer.XSP
{
    [Serializable]
    public class RequestData
    {
        public string Verb;
        public string Path;
        public string Query;
        public string Protocol;
        public string RemoteAddress;
        public int RemotePort;
        public string LocalAddress;
        public int LocalPort;
        public string[] HeaderNames;
        public string[] HeaderValues;
        public byte[] Body;
    }
}
