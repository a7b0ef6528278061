using System;

namespace Dravodor.JalmeZo.Cryptography.VegaCom.Configuration
{
    /// <summary>
    /// Represents settings of VegaCom plug-in.
    /// </summary>
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// <see cref="VegaCOM.ICertificate.SerialNumber"/>
        /// </summary>
        public string CertSerialNumber
        {
            // Empty or null means no certificate is chosen.
            get;
            set;
        }
    }
}
