/*
 * Composes a white JPEG canvas holding an existing QR image plus caption text, placed either to
 * the right of the code or beneath it. Both methods compute a text rectangle and shrink a font
 * from 100 in 0.5 steps until the measured text fits. They then draw the QR bytes and the text,
 * pass the bitmap to JpgImage.SaveJPG and return its bytes.
 */
using System;
using System.Drawing;
using System.IO;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage
{
    class QRWithText
    {
        /// <summary>
        /// Divisor for the caption margin: a 200-pixel QR gets a 10-pixel gap.
        /// </summary>
        const int _QR_WHITE_DISTANCE = 20;
        /// <summary>
        /// Fixed-width font used by Create for the side caption; the bottom-caption variant uses
        /// the generic sans-serif family instead.
        /// </summary>
        const string _FONT_FAMILY = "Consolas";

        public QRWithText()
        { }


        /// <summary>
        /// The canvas is qrCodeImageWidth times the multiplier wide and as tall as the QR, and the
        /// caption box starts at the QR's right edge. Example: a 200×200 QR with multiplier 3 gives
        /// a 600×200 canvas and a box at (200, 10) of size 390×150.
        /// </summary>
        public byte[] Create(byte[] qrCodeImageBody, double widthMupliplicator, int qrCodeImageWidth, int qrCodeImageHeight, double pageWidth, double pageHeight, string text, string destImageFileName)
        {
            int resultImageWidth = (int)Math.Round(qrCodeImageWidth * widthMupliplicator);
            int resultImageHeight = qrCodeImageHeight;

            double pixelsDelta1 = qrCodeImageWidth / _QR_WHITE_DISTANCE;
            double pixelsDelta2 = qrCodeImageHeight / _QR_WHITE_DISTANCE;

            float left = qrCodeImageWidth;
            float top = (int)Math.Round(pixelsDelta2);
            float width = resultImageWidth - qrCodeImageWidth - (int)Math.Round(pixelsDelta1);
            float height = (int)Math.Round(qrCodeImageHeight * 0.75f);
            var rect = new RectangleF(left, top, width, height);

            using ( Bitmap bitmap = new Bitmap(resultImageWidth, resultImageHeight) )
            {
                using ( Graphics graph = Graphics.FromImage(bitmap) )
                {
                    float fontSize = 100;
                    string fontFamily = _FONT_FAMILY;

                    SizeF size;
                    // MeasureString without a width measures each line unwrapped, so the chosen
                    // size fits every caption line inside the box without wrapping.
                    using ( Font measureFont = new Font(fontFamily, fontSize) ) { size = graph.MeasureString(text, measureFont); }
                    while ( size.Width > rect.Width || size.Height > rect.Height )
                    {
                        fontSize -= 0.5f;
                        if ( fontSize <= 0 ) { break; }

                        using ( Font measureFont = new Font(fontFamily, fontSize) ) { size = graph.MeasureString(text, measureFont); }
                    }

                    using ( Font font = new Font(fontFamily, fontSize) )
                    {
                        // Clearing to white first gives the JPEG an opaque background; the QR is
                        // then drawn at the origin at its native pixel size.
                        graph.Clear(Color.White);

                        using ( MemoryStream stream = new MemoryStream(qrCodeImageBody) )
                        {
                            using ( Image qrImage = Image.FromStream(stream) )
                            {
                                Point leftTopPoint = new Point(0, 0);
                                graph.DrawImage(qrImage, leftTopPoint);
                            }
                        }

                        // Anti-aliasing applies only to the text drawn from here on, not to the QR
                        // image already drawn.
                        graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                        using ( SolidBrush brush = new SolidBrush(Color.Black) )
                        using ( StringFormat format = new StringFormat() )
                        {
                            // Text is anchored top-left in the box, just below the top margin.
                            format.Alignment = StringAlignment.Near;
                            format.LineAlignment = StringAlignment.Near;

                            graph.DrawString(text, font, brush, rect, format);
                        }
                    }
                }

                // The Graphics is disposed before saving, so all drawing is complete when JpgImage
                // encodes the bitmap, which stays alive until SaveJPG returns.
                var ctor = new JpgImage();
                byte[] image = ctor.SaveJPG(bitmap, destImageFileName);

                return image;
            }
        }

        /// <summary>
        /// Puts the QR centred at the top with a centred caption strip below it, one fifth of the
        /// QR height tall, and reports the canvas size through the out parameters. Example: a
        /// 200×200 QR with multiplier 1.5 gives a 300×240 canvas, the QR at x 50, and a caption box
        /// at (2, 200) of size 298×40.
        /// </summary>
        public byte[] CreateWithCaptionAtBottom(byte[] qrCodeImageBody, double widthMultiplicator, int qrCodeImageWidth, int qrCodeImageHeight, double pageWidth, double pageHeight, string text, string destImageFileName, out int resultImageWidth, out int resultImageHeight)
        {
            int qrWidth = (int)Math.Round(qrCodeImageWidth * widthMultiplicator);
            int qrHeight = qrCodeImageHeight / 5;

            resultImageWidth = qrWidth;
            resultImageHeight = qrCodeImageHeight + qrHeight;

            int pixelsDelta1 = qrCodeImageWidth / 10;
            int pixelsDelta2 = qrCodeImageHeight / 10;

            int left = 2;
            int top = qrCodeImageHeight;
            int width = qrWidth - left;
            int height = qrHeight;
            var rect = new RectangleF(left, top, width, height);

            int qrLeft = (qrWidth - qrCodeImageWidth) / 2;

            using ( Bitmap bitmap = new Bitmap(resultImageWidth, resultImageHeight) )
            {
                using ( Graphics graph = Graphics.FromImage(bitmap) )
                {
                    FontFamily fontFamily = FontFamily.GenericSansSerif;

                    float fontSize = 100;

                    SizeF size;
                    using ( Font measureFont = new Font(fontFamily, fontSize) ) { size = graph.MeasureString(text, measureFont); }
                    while ( size.Width > rect.Width || size.Height > rect.Height )
                    {
                        fontSize -= 0.5f;
                        if ( fontSize <= 0 ) { break; }

                        using ( Font measureFont = new Font(fontFamily, fontSize) ) { size = graph.MeasureString(text, measureFont); }
                    }

                    using ( Font font = new Font(fontFamily, fontSize) )
                    {
                        graph.Clear(Color.White);

                        using ( MemoryStream stream = new MemoryStream(qrCodeImageBody) )
                        {
                            using ( Image qrImage = Image.FromStream(stream) )
                            {
                                Point leftTopPoint = new Point(qrLeft, 0);
                                graph.DrawImage(qrImage, leftTopPoint);
                            }
                        }

                        graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                        using ( SolidBrush brush = new SolidBrush(Color.Black) )
                        using ( StringFormat format = new StringFormat() )
                        {
                            // The caption is centred both horizontally and vertically inside the
                            // strip.
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;

                            graph.DrawString(text, font, brush, rect, format);
                        }
                    }
                }

                // Same save path as Create: drawing is finished before JpgImage encodes the
                // bitmap.
                var ctor = new JpgImage();
                byte[] image = ctor.SaveJPG(bitmap, destImageFileName);

                return image;
            }
        }
    }
}
