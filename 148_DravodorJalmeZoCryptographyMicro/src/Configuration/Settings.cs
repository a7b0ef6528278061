/*
 * Persisted settings holding the serial number of the selected signing certificate.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.Cryptography.Microsoft.Configuration
{
    [Serializable]
    public class Settings
    {
        public string CertSerialNumber
        {
            get;
            set;
        }
    }
}
