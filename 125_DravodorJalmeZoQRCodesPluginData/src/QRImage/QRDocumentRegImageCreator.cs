/*
 * Builds a registration caption and hands it, with the QR bytes, to QRWithText, which draws the
 * text to the right of the code and saves a JPEG.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using System;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage
{
    public class QRDocumentRegImageCreator
    {
        public QRDocumentRegImageCreator()
        { }


        public byte[] Create(byte[] regQRCodeImageBody, DataImageSize qrSize, int regQRCodeImageWidth, int regQRCodeImageHeight, double pageWidth, double pageHeight, string regNumber, string regDate, string destImageFileName)
        {
            string lineRegNum = string.Empty;
            if ( !string.IsNullOrEmpty(regNumber) ) { lineRegNum = string.Format(Resource.QRLabelRegNumber, regNumber); }

            // With a number, the caption is the formatted number line, a line break, then regDate;
            // without one it is regDate alone.
            string text = lineRegNum;
            if ( !string.IsNullOrEmpty(text) ) { text += Environment.NewLine; }

            text += regDate;

            double qrTextWidthMulti = QRTextWidthMulti.GetRegistrationQRTextWidthMulti(qrSize);

            var ctor = new QRWithText();

            byte[] image = ctor.Create(regQRCodeImageBody, qrTextWidthMulti, regQRCodeImageWidth, regQRCodeImageHeight, pageWidth, pageHeight, text, destImageFileName);

            return image;
        }
    }
}
