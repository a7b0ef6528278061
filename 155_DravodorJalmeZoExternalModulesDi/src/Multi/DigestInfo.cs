/*
 * Identifies one digest block by its certificate serial number and signing time.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
    public class DigestInfo : BaseAsnData
    {
        public DateTime SigningTime { get; set; }
        public string CertificateSerialNumber { get; set; }

        /// <summary>
        /// Returns true only when both the serial (ordinal string equality) and the signing time
        /// match; a null argument throws NullReferenceException.
        /// </summary>
        public bool CompareTo(DigestInfo other)
        {
            if (this.CertificateSerialNumber != other.CertificateSerialNumber)
            {
                return false;
            }
            if (this.SigningTime != other.SigningTime)
            {
                return false;
            }
            return true;
        }
    }
}
