/*
 * Serializable snapshot of the XSP server's host, port, HTTPS flag and certificate check result.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
    [Serializable()]
    public class XspConfiguration
    {
        public string HostName { get; set; }
        public int Port { get; set; }
        public bool UseHTTPS { get; set; }
        public HTTPSCertificateState HTTPSCertificateState { get; set; }
    }
}
