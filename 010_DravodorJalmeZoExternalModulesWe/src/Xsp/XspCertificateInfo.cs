/*
 * Serializable carrier for the XSP certificate file bytes and its password.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
    [Serializable()]
    public class XspCertificateInfo
    {
        public byte[] XspCertificateFile { get; set; }
        public string XspCertificatePassword { get; set; }
    }
}
