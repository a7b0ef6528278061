/*
 * Data about one digital signature of a file: the signer certificate name, serial number and
 * validity, the signing user's OID, and a time stamp that stays DateTime.MinValue unless
 * FileDigitSignPreload loads one.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.Cryptography;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect
{
    public class DigitSigner
    {
        public string SignerDisplayName { get; set; }

				public string SignerCertificateSerialNumber { get; set; }

				public DateTime CertificateValidFrom { get; set; }

        public DateTime CertificateValidTo { get; set; }

        public OID UserID { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
