/*
 * Encodes registration or signature details as a delimited string and renders it as a QR bitmap
 * with QRCoder. The result is returned as JPEG bytes in a DataImage with the bitmap's pixel size.
 * Both public methods funnel into _GetQRCode, which sets the pixels per module from the requested
 * size and the page width.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using QRCoder;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage
{
    public class QRImageCreator : IDataImageCreator
    {
        const double _PAGE_WIDTH_A4 = 595;
        const double _PAGE_HEIGHT_A4 = 841;

        public const string DELIM = "; ";

        public QRImageCreator()
        { }

        public DataImage CreateImageWithRegistrationInformation(DataImageSize qrSize, double pageWidth, double pageHeight, OID documentID, string regNumber, DateTime regDate)
        {
            if ( string.IsNullOrEmpty(regNumber) && regDate == DateTime.MinValue ) { return null; }

            StringBuilder sb = new StringBuilder();

            if ( !string.IsNullOrEmpty(regNumber) ) { sb.Append(regNumber); }
            if ( sb.Length > 0 ) { sb.Append(DELIM); }
            if ( regDate != DateTime.MinValue ) { sb.Append(regDate); }
            if ( sb.Length > 0 ) { sb.Append(DELIM); }
            sb.Append(documentID.ToStringRepresentation());

            return _GetQRCode(qrSize, sb.ToString(), pageWidth, pageHeight);
        }

        public DataImage CreateImageWithDigitalSignatureInformation(DataImageSize qrSize, double pageWidth, double pageHeight, string signerDisplayName, string signerCertificateSerialNumber, DateTime signerCertificateValidFrom, DateTime signerCertificateValidTo)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(signerDisplayName);
            if ( sb.Length > 0 ) { sb.Append(DELIM); }
            sb.Append(signerCertificateSerialNumber);
            if ( sb.Length > 0 ) { sb.Append(DELIM); }
            // The date range is always appended, so this text is never empty; an empty display
            // name just drops the first delimiter.
            string s = string.Format("{0:dd.MM.yyyy}-{1:dd.MM.yyyy}", signerCertificateValidFrom, signerCertificateValidTo);
            sb.Append(s);

            return _GetQRCode(qrSize, sb.ToString(), pageWidth, pageHeight);
        }

        DataImage _GetQRCode(DataImageSize qrSize, string text, double pageWidth, double pageHeight)
        {
            if ( string.IsNullOrEmpty(text) ) { return null; }
            // A page width of 0 or less, as the signature sheet passes, means A4 width in points.
            if ( pageWidth <= 0 ) { pageWidth = _PAGE_WIDTH_A4; }

            int qrSizeInPixels = (int)qrSize;
            // The size value is the pixels per QR module, scaled up only for pages wider than A4.
            // For example, size 3 on a 1190-point page gives 1190 / 595 * 3 = 6.
            if ( pageWidth > _PAGE_WIDTH_A4 ) { qrSizeInPixels = (int)Math.Round((pageWidth / _PAGE_WIDTH_A4) * (double)qrSizeInPixels); }

            // ECC level Q lets the code survive roughly a quarter of its modules being damaged.
            using ( QRCodeGenerator qrGenerator = new QRCodeGenerator() )
            using ( QRCodeData qrCodeData = qrGenerator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q) )
            using ( QRCode qCode = new QRCode(qrCodeData) )
            {
                Color color = Color.Black;
                Color bgColor = Color.White;

                using ( Bitmap qrCodeImage = qCode.GetGraphic(qrSizeInPixels, color, bgColor, null) )
                using ( MemoryStream stream = new MemoryStream() )
                {
                    qrCodeImage.Save(stream, ImageFormat.Jpeg);
                    var bitmapBytes = stream.ToArray();

                    // Width and height are read from the bitmap, so they include QRCoder's quiet
                    // zone and grow with the module count as well as with the size.
                    return new DataImage(qrCodeImage.Width, qrCodeImage.Height, bitmapBytes);
                }
            }
        }
    }
}
