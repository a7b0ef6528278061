/*
 * Result of building an XML message: its message ID, the content stream and a temporary folder on
 * the server.
 */
using Dravodor.JalmeZo.ApplicationServer.IO;
using System;

namespace BrimeTro.ExternalModule
{
    [Serializable]
    public class MsgInfo
    {
        public string XMLMsgID { get; set; }
        public Dravodor.JalmeZo.ApplicationServer.IO.StreamEx XMLStream { get; set; }
        public string TempFolderOnServer { get; set; }
    }
}
