/*
 * Produces the registration barcode image for a document page. GenerateCode asks
 * BarcodeImageCreator for a Code 128 image of the document's numeric id. It returns that image as
 * is, or, when text display is on, draws it on a larger white canvas with the organization name
 * above and the formatted registration number and date below. The composite goes to a JPEG path in
 * the temp folder through JpgImage, whose returned bytes become the result. All inputs come
 * through the constructor, and only the creator is required.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using Dravodor.JalmeZo.QRCodes.Plugin.Data;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.BarcodeImage
{
    /// <summary>
    /// One instance serves one document and its fixed registration data.
    /// </summary>
    class BarcodeGeneratorRegistration : ISelneRoGenerator
    {
        private BarcodeImageCreator _Creator;
        private OID _DocumentID;
        private string _RegNumber;
        private DateTime _RegDate;
        private string _OrgName;
        private bool _DisplayTextOnCode;
        private string _TempFolder;
        private DataImageSize _ImageSize;

        /// <summary>
        /// Monospaced font used for both the caption and the registration line.
        /// </summary>
        private const string _FONT_FAMILY = "Consolas";

        public BarcodeGeneratorRegistration(BarcodeImageCreator barCodeCreator, 
                                            DataImageSize imageSize,
                                            OID documentID, 
                                            string regNumber, 
                                            DateTime regDate, 
                                            string orgName,
                                            bool displayTextOnCode,
                                            string tempFolder)
        {
            _Creator = barCodeCreator ?? throw new ArgumentNullException("barCodeCreator");
            _ImageSize = imageSize;
            _DocumentID = documentID;
            _RegNumber = regNumber;
            _RegDate = regDate;
            _OrgName = orgName;
            _DisplayTextOnCode = displayTextOnCode;
            _TempFolder = tempFolder;
        }

        public byte[] GenerateCode(double pageWidth, double pageHeight)
        {
            // Neither a number nor a date means there is nothing to register, so no code is made;
            // this is the same check the creator makes.
            if (string.IsNullOrEmpty(_RegNumber) && _RegDate == DateTime.MinValue)
                return null;

            DataImage img = _Creator.CreateImageWithRegistrationInformation(
                _ImageSize,
                pageWidth,
                pageHeight,
                _DocumentID,
                _RegNumber,
                _RegDate);

            if (img == null)
                return null;

            byte[] barCodeImageBody = img.Image;

            // Without text the plain barcode bytes are returned and no file is written.
            if (!_DisplayTextOnCode)
                return barCodeImageBody;


            // The resource pattern gets the number as argument 0 and the date as argument 1.
            string regInfo = string.Format(Resource.BarCodeRegInfoPattern, _RegNumber, _RegDate);

            // A GUID without dashes keeps separate calls from sharing a file name in the temp
            // folder.
            string destFileName = "regqr." + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".jpg";
            string destFilePath = System.IO.Path.Combine(_TempFolder, destFileName);

            return _CreateImage(
                img.Image,
                img.Width,
                img.Height,
                _OrgName,
                regInfo,
                destFilePath);
        }

        private byte[] _CreateImage(
            byte[] barCodeImageBody,
            int barCodeImageWidth,
            int barCodeImageHeight,
            string topOrgCaption,
            string bottomRegText,
            string destImageFileName)
        {
            /*
             * Описание картинки:
             * +-----------------------------------+
             * | | PureBarCode             | | Text |
             * | |                              ----
             * | |                             |    |
             * | |                              ---- 
             * +-----------------------------------+
             * По x границы пурБаркода находятся между двух интервалов по 1/8 ширины пурБаркода 
             * по y границы пурБаркода находятся на 1/2 высоты пурБаркода ниже и 1/2 выше его
             */

            double extraSpaceTopAndBottomRelation = 0.25 + 0.0; //25%, space on left and right from barcode image
            float topRegistrationTextHeightRelation = 2; //Высота строки регистрации. Этот показатель является
            //pureBarCode относительно высоты строки регистрации.

            //обильные округления для иного размера QR-кода, которые
            //на текущий момент не задействованы. 

            int resultImageWidth = barCodeImageWidth + (int)Math.Round(barCodeImageWidth * extraSpaceTopAndBottomRelation);
            // Example for a 240 by 45 barcode: the width is 240 + 60 = 300 and the height 90, and
            // textHeight is Math.Round(22.5) = 22 by banker's rounding. The barcode then sits at x
            // 30 and y 22, the registration text fills y 68 to 90 and the caption y 0 to 22.
            int resultImageHeight = barCodeImageHeight * 2;
            int textHeight = (int)Math.Round(barCodeImageHeight / (float)2);
            // Although named as a top margin, this value is used as the x offset: half of the
            // extra width, which centers the barcode horizontally.
            int barCodeTopMargin = (int)Math.Round(barCodeImageWidth * extraSpaceTopAndBottomRelation / 2);
            int textTopMargin = (int)Math.Round(barCodeImageHeight / topRegistrationTextHeightRelation);

            Point barCodePosition = new Point(barCodeTopMargin, textTopMargin);
            RectangleF textOrgCaptionPosition = new RectangleF(0f, 0f, resultImageWidth, textHeight);
            RectangleF textRegInfoPosition = new RectangleF(0f, resultImageHeight - textHeight, resultImageWidth, textHeight);

            using (Bitmap bitmap = new Bitmap(resultImageWidth, resultImageHeight))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    string fontFamily = _FONT_FAMILY;
                    float fontSize = _GetMaxFontForRect(g, bottomRegText, fontFamily, textRegInfoPosition);// отсутствие регистрации вызывает пропуск этой строки

                    // font bitmap для Direct из 10 пт. у нас не работает - текста в картинке нет

                    using (SolidBrush brush = new SolidBrush(System.Drawing.Color.Black))
                    using (StringFormat stringFormat = new StringFormat())
                    {
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    using (Font f = new Font(fontFamily, fontSize))
                    {
                        // A new Bitmap starts transparent; filling it white gives the margins and
                        // the text background a white color in the JPEG.
                        g.Clear(System.Drawing.Color.White);
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(barCodeImageBody))
                        using (Image barCodeImage = Image.FromStream(ms))
                        {
                            g.DrawImage(barCodeImage, barCodePosition);
                        }
                        // Anti-aliasing is set after the barcode is drawn, so it affects only the
                        // text.
                        g.TextRenderingHint = TextRenderingHint.AntiAlias;
                        // Centered in both directions within the bottom band.
                        g.DrawString(bottomRegText, f, brush, textRegInfoPosition, stringFormat);

                        //http://stackoverflow.com/questions/3546959/c-sharp-is-it-possible-to-auto-fit-text-to-a-rectangle

                        if (!string.IsNullOrEmpty(topOrgCaption))
                        {
                            float topOrgCaptionFont = _GetMaxFontForRect(g, topOrgCaption, fontFamily, textOrgCaptionPosition);
                            using (Font fTop = new Font(fontFamily, topOrgCaptionFont))
                            {
                                g.DrawString(topOrgCaption, fTop, brush, textOrgCaptionPosition, stringFormat);
                            }
                        }
                    }
                    }
                }

                QRCodes.Plugin.Data.QRImage.JpgImage IJPGImage = new QRCodes.Plugin.Data.QRImage.JpgImage();
                // JpgImage gets the bitmap and the destination path, and what it returns is the
                // result of GenerateCode.
                return IJPGImage.SaveJPG(bitmap, destImageFileName);
            }
        }

        /// <summary>
        /// Searches down from 100 pt in 0.5 pt steps for the largest size whose measured text fits
        /// both the width and the height of rect. Each step creates and disposes a font, so a long
        /// text in a small rect can take up to 200 measurements.
        /// </summary>
        private float _GetMaxFontForRect(Graphics g, string text, string fontFamily, RectangleF rect)
        {
            float testSize = 100;
            SizeF textSize;
            using (Font testFont = new Font(fontFamily, testSize))
                textSize = g.MeasureString(text, testFont);
            while (textSize.Width > rect.Width || textSize.Height > rect.Height)
            {
                testSize -= 0.5F;
                if (testSize <= 0)
                    return testSize;

                using (Font testFont = new Font(fontFamily, testSize))
                    textSize = g.MeasureString(text, testFont);
            }

            return testSize;
        }
    }
}
