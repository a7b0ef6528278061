/*
 * Builds the multi-line signer caption for a signature QR image and passes it, with the width
 * multiplier for the chosen size, to QRWithText for drawing and JPEG output.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage
{
    public class QRSignImageCreator
    {
        public QRSignImageCreator()
        { }


        public byte[] Create(string orgName, byte[] signQRCodeImageBody, DataImageSize qrSize, int signQRCodeImageWidth, int signQRCodeImageHeight, double pageWidth, double pageHeight, string signerDisplayName, string signerCertificateSerialNumber, DateTime certValidFrom, DateTime certValidTo, string destImageFileName)
        {
            // Line order is the organisation if non-empty, then the signer, certificate serial and
            // validity range, all joined with Environment.NewLine.
            List<string> lines = new List<string>();

            if ( !string.IsNullOrEmpty(orgName) ) { lines.Add(orgName); }

            string lineSignerName = string.Format(Resource.SignerText, signerDisplayName);

            lines.Add(lineSignerName);

            var certLines = _GetCertLines(signerCertificateSerialNumber, lineSignerName, signerDisplayName);
            lines.AddRange(certLines);

            lines.Add(string.Format(Resource.ValidDatesRange, certValidFrom, certValidTo));

            string text = string.Join(Environment.NewLine, lines);

            // Size4 gives an image 4 times the QR width, every other size 5 times, so a 200-pixel
            // code becomes 800 or 1000 pixels wide.
            double qrTextWidthMulti = QRTextWidthMulti.GetSignatureQRTextWidthMulti(qrSize);

            var ctor = new QRWithText();

            byte[] image = ctor.Create(signQRCodeImageBody, qrTextWidthMulti, signQRCodeImageWidth, signQRCodeImageHeight, pageWidth, pageHeight, text, destImageFileName);

            return image;
        }


        /// <summary>
        /// Returns a single line with the certificate serial formatted by Resource.QRLabelCert.
        /// </summary>
        IList<string> _GetCertLines(string signerCertificateSerialNumber, string lineSignerName, string signerDisplayName)
        {
            List<string> lines = new List<string>();

            string s = string.Format(Resource.QRLabelCert, signerCertificateSerialNumber);
            lines.Add(s);

            return lines;
        }
    }
}
