/*
 * Makes Code 128 barcode images with ZXing for the registration code. The object data manager
 * turns the document OID into its integer id, and that number is encoded as decimal text at a
 * pixel size chosen by the configured image size. The result is a JPEG in a DataImage that carries
 * the bitmap's actual width and height. Signature information is not supported by this creator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using ZXing;
using ZXing.Common;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.BarcodeImage
{
    class BarcodeImageCreator : IDataImageCreator
    {
        /// <summary>
        /// Pixel width and height requested from ZXing for each supported size; any other size
        /// makes _GetBarCode throw NotSupportedException.
        /// </summary>
        private static readonly Dictionary<DataImageSize, Size> _BarCodeSizes = new Dictionary<DataImageSize, Size>()
        {
            { DataImageSize.Size2, new System.Drawing.Size(240, 45)},
            { DataImageSize.Size3, new System.Drawing.Size(340, 65)},
            { DataImageSize.Size4,  new System.Drawing.Size(400, 90)}
        };

        private const double _PAGE_WIDTH_A4 = 595d;
        private const double _PAGE_HEIGHT_A4 = 841d;

        private IObjectDataManager _Obj;
      
        public BarcodeImageCreator(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        public DataImage CreateImageWithRegistrationInformation(DataImageSize imageSize, 
                                                                double pageWidth, 
                                                                double pageHeight, 
                                                                OID documentID, 
                                                                string regNumber, 
                                                                DateTime regDate)
        {
            // Returns null when neither a number nor a date is set; otherwise the code encodes
            // only the document id, not the number or the date.
            if (string.IsNullOrEmpty(regNumber) && regDate == DateTime.MinValue)
                return null;

            int docIntID = _Obj.GetIdByOID(documentID);
            // For example, id 4711 gives the text "4711".
            string imageText = string.Format("{0}", docIntID);
            return _GetBarCode(imageSize, imageText, pageWidth, pageHeight);
        }

        public DataImage CreateImageWithDigitalSignatureInformation(DataImageSize qrSize, 
                                                    double pageWidth, double pageHeight, 
                                                    string signerDisplayName, 
                                                    string signerCertificateSerialNumber, 
                                                    DateTime signerCertificateValidFrom, 
                                                    DateTime signerCertificateValidTo)
        {
            // Always throws, so a signature code must come from another IDataImageCreator.
            throw new NotImplementedException("CreateImageWithDigitalSignatureInformation not supports Barcode format");
        }

        #region private
        private DataImage _GetBarCode(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes.DataImageSize imageSize, string text, double pageWidth, double pageHeight)
        {
            if (string.IsNullOrEmpty(text))
                return null;

            Size codeImageSize;
            if(!_BarCodeSizes.TryGetValue(imageSize, out codeImageSize))
                throw new NotSupportedException(string.Format("Unsupported DataImageSize: {0}", imageSize));

            ZXing.BarcodeWriter bw = new ZXing.BarcodeWriter();
            bw.Format = ZXing.BarcodeFormat.CODE_128;
            bw.Options.Height = codeImageSize.Height;
            bw.Options.Width = codeImageSize.Width;
            bw.Options.PureBarcode = true; //Скрывает display на самом баркоде (а то он тоже 'разлочивает' картинку)

            using (Bitmap pureBarCode = bw.Write(text))
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                pureBarCode.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

                byte[] imageBody = ms.ToArray();

                // Width and height come from the bitmap ZXing produced, which
                // BarcodeGeneratorRegistration uses for its layout.
                return new DataImage(pureBarCode.Width, pureBarCode.Height, imageBody);
            }
        }

        #endregion private
    }
}
