/*
 * Serializable carrier for a remoting object URI, sent in place of a proxy.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    [Serializable]
    public class ObjRefStr
    {
        public ObjRefStr(string uri)
        {
            URI = uri;
        }

        public string URI { get; private set; }
    }
}
