// Stand-in for xsp4 (Mono.WebServer.XSP.exe): the answer ASP.NET gave to one request, carried back to the listener.
using System;
using System.Collections.Generic;

namespace Mono.WebServer.XSP
{
    [Serializable]
    public class ResponseData
    {
        public int Status = 200;
        public string StatusDescription;
        public List<string> HeaderNames = new List<string>();
        public List<string> HeaderValues = new List<string>();
        public byte[] Body;
    }
}
