/*
 * Describes one attachment picked for code stamping: its OID, name, matching report template,
 * preferred flag and loaded signers. The signer shortcuts read only Signers[0]. With all
 * signatures loaded in ascending creation order they give the oldest signer, and with only the
 * last one loaded they give the newest.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.OfficeToPDF;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using OID = DS.OID;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect
{
    public class DocumentFileInfo
    {
        /// <summary>
        /// OID аттача
        /// </summary>
        public OID FileID { get; set; }

        /// <summary>
        /// Полное имя файла, включая расширение, с учетом регистра.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// OID шаблона данного документа. Любой 
        /// </summary>
        public OID TemplateID { get; set; }

        /// <summary>
        /// Null when no signers are loaded, as is SignerCertificateSerialNumber.
        /// </summary>
        public string SignerDisplayName
        {
            get
            {
                if (Signers == null || Signers.Length == 0)
                    return null;

                return Signers[0].SignerDisplayName;
            }
        }

        public string SignerCertificateSerialNumber
        {
            get
            {
                if (Signers == null || Signers.Length == 0)
                    return null;

                return Signers[0].SignerCertificateSerialNumber;
            }
        }

        /// <summary>
        /// Both dates are DateTime.MinValue when there are no signers, so callers need not check
        /// Signers first.
        /// </summary>
        public void GetCertificateValidDates(out DateTime validFrom, out DateTime validTo)
        {
            validFrom = DateTime.MinValue;
            validTo = DateTime.MinValue;

            if (Signers == null || Signers.Length == 0)
                return;

            DigitSigner s = Signers[0];
            validFrom = s.CertificateValidFrom;
            validTo = s.CertificateValidTo;
        }

        /// <summary>
        /// The file selectors set this from FileDigitSignPreload; it may be empty, and it is null
        /// until set.
        /// </summary>
        public DigitSigner[] Signers { get; set; }

        /// <summary>
        /// true, если данный файл является основным для печати регистрационного и иного QR-кода.
        /// </summary>
        public bool Preffered { get; set; }



        public override string ToString()
        {
            return FileName;
        }

        public const string DOCX_EXT = ".docx";
        public bool IsDocx()
        {
            // ToLower lets ".DOCX" match as well.
            return Path.GetExtension(FileName).ToLower() == DOCX_EXT;
        }
    }
}
