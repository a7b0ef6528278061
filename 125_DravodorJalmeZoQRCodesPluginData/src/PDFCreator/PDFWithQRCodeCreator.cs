/*
 * Builds a PDF of a document stamped with a registration code and digital-signature QR codes, and
 * returns the path of the result file in a new temp folder. CreatePDF picks the document's single
 * source file, loads its registration number and date, and then takes one of three paths. A PDF
 * source is downloaded and repacked with codes. An .rtf source, or any other source when
 * generatePDFFromDOCX is set, is first converted to PDF through Word and then repacked. In all
 * other cases a Word file, filled from a template when one is set, gets a footer with code images
 * and is written out as PDF. The two ISelneRoGenerator classes render the code images as JPEG
 * bytes and leave their intermediate files in the same temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.OfficeToPDF;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordFooter;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.BarcodeImage;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public class PDFWithQRCodeCreator : IPDFWithQRCodeCreator
    {
        #region ------------------------ FIELDS -------------------------------
        IJalmeZoSession _Session;
        ITemplateFill _TemplateFill;
        IFilesSelector _FilesSelector;
        IUniqFileNameComposer _UniqFileNameComposer;
        ISourceFileDownloader _SourceFileDownloader;
        IDataImageGenerationSettings _Settings;
        IDocumentRegistrationSupply _DocumentRegistrationSupply;
#endregion
#region ------------------------ CONSTRUCTOR -------------------------------
        public PDFWithQRCodeCreator(IJalmeZoSession session, IFilesSelector filesSelector, ITemplateFill templateFill,
            IUniqFileNameComposer uniqFileNameComposer, ISourceFileDownloader sourceFileDownloader, IDataImageGenerationSettings settings, IDocumentRegistrationSupply documentRegistrationSupply)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _FilesSelector = filesSelector ?? throw new ArgumentNullException("filesSelector");
            _TemplateFill = templateFill ?? throw new ArgumentNullException("templateFill");
            _UniqFileNameComposer = uniqFileNameComposer ?? throw new ArgumentNullException("uniqFileNameComposer");
            _SourceFileDownloader = sourceFileDownloader ?? throw new ArgumentNullException("sourceFileDownloader");
            _Settings = settings ?? throw new ArgumentNullException("settings");
            _DocumentRegistrationSupply = documentRegistrationSupply ?? throw new ArgumentNullException("documentRegistrationSupply");
        }
#endregion
#region ------------------ PUBLIC METHODS -----------------------

        /// <summary>
        /// Returns null when the selector finds no source file and throws ApplicationException when
        /// it finds more than one. In every other case the result describes one source file and the
        /// path of the output file.
        /// </summary>
        public PDFResult CreatePDF(IObjectHolder document, bool generatePDFFromDOCX, bool qrCodeFooterOnEachPage, bool dontDisplayTextOnCode, bool singleQRDigitSign, bool addListOfApproval, string orgName, bool generateQRSignaturesForAll)
        {
            OID docId = document.Id;
            Dictionary<string, object> tempalteContext;
            // tempalteContext is filled by the selector and later passed to the unique-name
            // composer, so the result file name is composed from the same context.
            DocumentFileInfo[] fileInfo = _FilesSelector.GetSourceFiles(docId, out tempalteContext);
            if (fileInfo == null || fileInfo.Length == 0)
            { return null; }
            if (fileInfo.Length > 1)
            {
                throw new ApplicationException(Resource.UnableToDetectSourceDocxTooManyFound);
            }
            DocumentFileInfo srcFileInfo = fileInfo[0];
            DocumentRegistration regQRCode = _DocumentRegistrationSupply.LoadFromDocument(docId);
            string registrationNumber = regQRCode.RegNumber;
            DateTime registrationDate = regQRCode.RegDate;
            // A registration number without a date gets the current local time. When neither a
            // number nor a date is present, the registration generators return null and no
            // registration code is drawn.
            if (!string.IsNullOrEmpty(registrationNumber) && registrationDate == DateTime.MinValue)
            {
                //setting default date to date when creating QR code
                registrationDate = DateTime.Now;
            }
            string tempPDFFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "PDF_CONV");
            QRImageCreator creator = new QRImageCreator();
            string resFullFileName;
            IUserShortNameCreator userShortNameCreator = new UserShortNameCreator();
            bool regCodeWithBarcode = _Settings.UseBarCodeFormatForRegistationCode;
            // The third argument true ignores case, so ".PDF" also takes this branch.
            if (string.Compare(Path.GetExtension(srcFileInfo.FileName), ".pdf", true) == 0)
            {
                //if source file is PDF, we don't need to convert it from DOCX, and we use the source PDF as a base document
                string downaloadedSrcFileName = _SourceFileDownloader.DownloadSourceFile(srcFileInfo.FileID, tempPDFFolder, ".pdf");
                string resFileName = _UniqFileNameComposer.GetUniqueFileName(tempalteContext, srcFileInfo.FileName);
                string repackFullFileName = Path.Combine(tempPDFFolder, resFileName);

                resFullFileName = _RepackPDFWithQRCodes(downaloadedSrcFileName, repackFullFileName, creator, tempPDFFolder, docId, orgName, registrationNumber, registrationDate, regCodeWithBarcode,
                    srcFileInfo, singleQRDigitSign, dontDisplayTextOnCode, qrCodeFooterOnEachPage, addListOfApproval, generateQRSignaturesForAll, userShortNameCreator);
            }
            else
            {
                string ext = Path.GetExtension(srcFileInfo.FileName);
                // An .rtf source is forced onto the conversion path, whatever the caller passed
                // for generatePDFFromDOCX.
                if (string.Compare(ext, ".rtf", true) == 0)
                {
                    generatePDFFromDOCX = true;
                }
                if (generatePDFFromDOCX)
                {
                    //first download source file to the temp location
                    string downaloadedSrcFileName = _SourceFileDownloader.DownloadSourceFile(srcFileInfo.FileID, tempPDFFolder, ext);
                    string reportName = Path.ChangeExtension(srcFileInfo.FileName, ".pdf");
                    string resFileName = _UniqFileNameComposer.GetUniqueFileName(tempalteContext, reportName);
                    string repackFullFileName = Path.Combine(tempPDFFolder, resFileName);
                    // The intermediate PDF gets its own "clean_" GUID name. The repack then reads
                    // this plain PDF and writes the codes into repackFullFileName.
                    string guidName = "clean_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".pdf";
                    string tempPDFNameWithoutSignatureQR = Path.Combine(tempPDFFolder, guidName);
                    // The converter works on the downloaded temp copy, so its in-place re-save of
                    // an older-format .docx changes only that copy.
                    DocxConverterToPDF converter = new DocxConverterToPDF();
                    converter.Convert(downaloadedSrcFileName, tempPDFNameWithoutSignatureQR);

                    resFullFileName = _RepackPDFWithQRCodes(tempPDFNameWithoutSignatureQR, repackFullFileName, creator, tempPDFFolder, docId, orgName, registrationNumber, registrationDate, regCodeWithBarcode,
                        srcFileInfo, singleQRDigitSign, dontDisplayTextOnCode, qrCodeFooterOnEachPage, addListOfApproval, generateQRSignaturesForAll, userShortNameCreator);
                }
                else
                {
                    // On this path, page width and height stay at zero and are passed unchanged to
                    // every image creator below.
                    double pageWidth = 0;
                    double pageHeight = 0;
                    byte[] signatureImage = null;

                    DataImageSize imageSize = _Settings.ImageSize;
                    ISelneRoGenerator registrationCodeGenerator;
                    if (regCodeWithBarcode)
                    {
                        registrationCodeGenerator = new BarcodeGeneratorRegistration(new BarcodeImageCreator(_Session.ObjectDataManager), imageSize, docId, registrationNumber, registrationDate, orgName, !dontDisplayTextOnCode, tempPDFFolder);
                    }
                    else
                    {
                        // Here the QR registration generator gets displayTextOnCode set to false
                        // and so returns the bare code image, while the barcode variant above
                        // still gets !dontDisplayTextOnCode.
                        registrationCodeGenerator = new QRGeneratorRegistration(creator, imageSize, docId, registrationNumber, registrationDate, false, tempPDFFolder);
                    }
                    byte[] regCodeImage = registrationCodeGenerator.GenerateCode(pageWidth, pageHeight);
                    // signatureImage stays null unless singleQRDigitSign is set and the creator
                    // returns data; in that case AddFooter receives null for it.
                    if (singleQRDigitSign)
                    {
                        DateTime validTo, validFrom;
                        srcFileInfo.GetCertificateValidDates(out validFrom, out validTo);
                        DataImage digitSignImageData = creator.CreateImageWithDigitalSignatureInformation(imageSize, pageWidth, pageHeight, srcFileInfo.SignerDisplayName, srcFileInfo.SignerCertificateSerialNumber, validFrom, validTo);
                        if (digitSignImageData != null)
                        {
                            signatureImage = digitSignImageData.Image;
                        }
                    }

                    string reportName = Path.ChangeExtension(srcFileInfo.FileName, ".pdf");
                    string resFileName = _UniqFileNameComposer.GetUniqueFileName(tempalteContext, reportName);
                    resFullFileName = Path.Combine(tempPDFFolder, resFileName);
                    string templFileName = null;
                    // A filled template takes precedence. When there is no template, or filling
                    // returns null or an empty string, the original file is downloaded into the
                    // temp folder under its own name.
                    if (!srcFileInfo.TemplateID.IsEmptyOrUnspecified())
                    {
                        templFileName = _TemplateFill.FillTemplateFile(srcFileInfo, docId, tempPDFFolder);
                    }
                    if (string.IsNullOrEmpty(templFileName))
                    {
                        templFileName = _SourceFileDownloader.DownloadSourceFileWithName(srcFileInfo.FileID, tempPDFFolder, srcFileInfo.FileName);
                    }

                    WordFooterCreator footer = new WordFooterCreator(_Session);
                    // AddFooter receives resFullFileName as its output path, so the file at the
                    // path returned below is the one this call writes.
                    footer.AddFooter(templFileName, srcFileInfo, qrCodeFooterOnEachPage, signatureImage, regCodeImage,
                        dontDisplayTextOnCode, document, registrationNumber, registrationDate, string.Empty, orgName,
                        addListOfApproval, resFullFileName, true, _Settings);
                }
            }
            return new PDFResult() { SourceFileID=srcFileInfo.FileID, ResultFileName=resFullFileName, Action=PDFActions.OpenFile };
        }

#endregion

        #region ------------------ PRIVATE METHODS -----------------------


        /// <summary>
        /// Builds the registration and signature generators and passes them to PDFRepackWithQR,
        /// which reads srcFullFileName and writes dstFullFileName. The method returns
        /// dstFullFileName as it was passed in.
        /// </summary>
        private string _RepackPDFWithQRCodes(string srcFullFileName, string dstFullFileName, QRImageCreator qrCreator, string tempPDFFolder, OID documentID, string orgName, string regNumber, DateTime regDate, bool barCodeFormatForRegistration,
           DocumentFileInfo sourceFile, bool singleQRDigitSign, bool dontDisplayTextOnCode, bool qrCodeFooterOnEachPage, bool addListOfApproval, bool generateAllSignaturesQRCodes,
            IUserShortNameCreator userShortNameCreator)
        {
            if (!singleQRDigitSign)
            {
                // This changes the caller's DocumentFileInfo. With Signers null, the signature
                // generator returns null when all signatures are requested, and otherwise still
                // builds one code from the file's own signer fields.
                sourceFile.Signers = null;
            }
            ISelneRoGenerator registrationCodeGenerator;
            if (barCodeFormatForRegistration)
            {
                registrationCodeGenerator = new BarcodeGeneratorRegistration(new BarcodeImageCreator(_Session.ObjectDataManager), _Settings.ImageSize, documentID, regNumber, regDate, orgName, !dontDisplayTextOnCode, tempPDFFolder);
            }
            else
            {
                // Unlike the Word-footer path, the QR registration generator here gets
                // !dontDisplayTextOnCode, so its caption is drawn whenever text display is on.
                registrationCodeGenerator = new QRGeneratorRegistration(qrCreator, _Settings.ImageSize, documentID, regNumber, regDate, !dontDisplayTextOnCode, tempPDFFolder);
            }
            QRGeneratorDigitalSignature signatureQrCodesGenerator = new QRGeneratorDigitalSignature(qrCreator, _Settings.ImageSize, orgName, sourceFile, !dontDisplayTextOnCode,
                generateAllSignaturesQRCodes, userShortNameCreator, tempPDFFolder);

            PDFRepackWithQR pdf = new PDFRepackWithQR(_Session);
            pdf.Repack(srcFullFileName, signatureQrCodesGenerator, registrationCodeGenerator, _Settings, dstFullFileName, qrCodeFooterOnEachPage, dontDisplayTextOnCode, addListOfApproval,
                documentID, sourceFile.FileID, orgName);

            return dstFullFileName;
        }
#endregion
        
    }
    class QRGeneratorDigitalSignature : ISelneRoGenerator
    {
        /// <summary>
        /// Caps the number of tiles. A file with 8 signers gives 6 tiles: the first 6 in Signers
        /// order.
        /// </summary>
        const int _MAX_SIGNATURES_QR_COUNT = 6;
        /// <summary>
        /// Width multiplier handed to the caption creator for each tile.
        /// </summary>
        const double _QR_WIDTH_MULTI_SIGNATURES = 1.3;
        QRImageCreator _Creator;
        string _OrgName;
        DataImageSize _ImageSize;
        DocumentFileInfo _SourceFile;
        bool _DisplayTextOnCode;
        bool _GenerateAllSignaturesQRCodes;
        string _TempFolder;
        IUserShortNameCreator _UserShortNameCreator;

        public QRGeneratorDigitalSignature(QRImageCreator qrCreator, DataImageSize imageSize, string orgName,
            DocumentFileInfo sourceFile, bool displayTextOnCode, bool generateAllSignaturesQRCodes, IUserShortNameCreator userShortNameCreator, string tempFolder)
        {
            _Creator = qrCreator ?? throw new ArgumentNullException("qrCreator");
            _ImageSize = imageSize;
            _OrgName = orgName;
            _SourceFile = sourceFile ?? throw new ArgumentNullException("sourceFile");
            _DisplayTextOnCode = displayTextOnCode;
            _GenerateAllSignaturesQRCodes = generateAllSignaturesQRCodes;
            _UserShortNameCreator = userShortNameCreator ?? throw new ArgumentNullException("userShortNameCreator");
            _TempFolder = tempFolder;
        }

        public byte[] GenerateCode(double pageWidth, double pageHeight)
        {
            if (_GenerateAllSignaturesQRCodes)
            {
                var signaturesArr = _SourceFile.Signers;
                if (signaturesArr == null || signaturesArr.Length == 0)
                {
                    return null;
                }
                // With exactly one signer, the single-signature path is used. That path reads the
                // signer fields on _SourceFile itself, not Signers[0].
                if (signaturesArr.Length == 1)
                {
                    return _GenerateQRCodeForOneSignature(pageWidth, pageHeight);
                }
                List<byte[]> imagesList = new List<byte[]>();
                int width = 0;
                int height = 0;
                signaturesArr = signaturesArr.Take(_MAX_SIGNATURES_QR_COUNT).ToArray();
                for (int i = 0; i < signaturesArr.Length; i++)
                {
                    // Indexing _SourceFile.Signers gives the same entries as signaturesArr,
                    // because Take keeps the first entries in order.
                    var signature = _SourceFile.Signers[i];
                    var itemData = _Creator.CreateImageWithDigitalSignatureInformation(_ImageSize, pageWidth, pageHeight, signature.SignerDisplayName, signature.SignerCertificateSerialNumber, signature.CertificateValidFrom, signature.CertificateValidTo);
                    var shortName = _UserShortNameCreator.GetShortDisplayName(signature.SignerDisplayName);
                    QRWithText qrCreator = new QRWithText();
                    double widthMulti = _QR_WIDTH_MULTI_SIGNATURES;
                    string tempName = string.Format("qr{0}.jpg", Guid.NewGuid());
                    string fullTempName = Path.Combine(_TempFolder, tempName);
                    // width and height are overwritten on every pass, so only the last tile's size
                    // reaches _CombineQRImages, and every tile is laid out as if it had that size.
                    var item = qrCreator.CreateWithCaptionAtBottom(itemData.Image, widthMulti, itemData.Width, itemData.Height, pageWidth, pageHeight, shortName, fullTempName, out width, out height);
                    imagesList.Add(item);
                }
                string destTempName = string.Format("qr_complex{0}.jpg", Guid.NewGuid());
                string destFullName = Path.Combine(_TempFolder, destTempName);
                return _CombineQRImages(imagesList, width, height, destFullName);
            }
            else
            {
                return _GenerateQRCodeForOneSignature(pageWidth, pageHeight);
            }
        }

        /// <summary>
        /// Lays the tiles left to right on a white canvas whose width is singleImageWidth times the
        /// tile count. For 3 tiles of 120 by 150 pixels, the canvas is 360 by 150 and the tiles
        /// start at x = 0, 120 and 240. The canvas is saved as a JPEG to destImageFileName, and
        /// that JPEG's bytes are returned.
        /// </summary>
        private byte[] _CombineQRImages(IList<byte[]> qrImages, int singleImageWidth, int singleImageHeight, string destImageFileName)
        {
            int totalWidth = singleImageWidth * qrImages.Count;
            int totalHeight = singleImageHeight;

            using (var bitmap = new System.Drawing.Bitmap(totalWidth, totalHeight))
            {
                using (var graph = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graph.Clear(System.Drawing.Color.White);
                    for (int i = 0; i < qrImages.Count; i++)
                    {
                        using (var stream = new System.IO.MemoryStream(qrImages[i]))
                        {
                            using (var img = System.Drawing.Image.FromStream(stream))
                            {
                                int x = singleImageWidth * i;
                                System.Drawing.Point p = new System.Drawing.Point(x, 0);
                                graph.DrawImage(img, p);
                            }
                        }
                    }
                }

                JpgImage imgCreator = new JpgImage();
                byte[] jpgData = imgCreator.SaveJPG(bitmap, destImageFileName);
                return jpgData;
            }
        }

        /// <summary>
        /// Returns null when the creator yields no image. When text display is on, the bare QR is
        /// redrawn with the org name, signer name, serial number and validity dates into a new temp
        /// JPEG, whose bytes replace it.
        /// </summary>
        private byte[] _GenerateQRCodeForOneSignature(double pageWidth, double pageHeight)
        {
            byte[] barcodeData;
            DateTime validFrom, validTo;
            _SourceFile.GetCertificateValidDates(out validFrom, out validTo);
            var imageData = _Creator.CreateImageWithDigitalSignatureInformation(_ImageSize, pageWidth, pageHeight, _SourceFile.SignerDisplayName, _SourceFile.SignerCertificateSerialNumber, validFrom, validTo);
            if (imageData == null)
            {
                return null;
            }
            barcodeData = imageData.Image;

            if (_DisplayTextOnCode)
            {
                string tempName = "signqr." + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".jpg";
                string fullTempName = Path.Combine(_TempFolder, tempName);
                QRSignImageCreator signCreator = new QRSignImageCreator();
                barcodeData = signCreator.Create(_OrgName, barcodeData, _ImageSize, imageData.Width, imageData.Height, pageWidth, pageHeight,
                    _SourceFile.SignerDisplayName, _SourceFile.SignerCertificateSerialNumber, validFrom, validTo, fullTempName);
            }
            return barcodeData;
        }
    }

    class QRGeneratorRegistration : ISelneRoGenerator
    {
        QRImageCreator _Creator;
        DataImageSize _ImageSize;
        OID _DocumentID;
        string _RegNumber;
        DateTime _RegDate;
        bool _DisplayTextOnCode;
        string _TempFolder;

        public QRGeneratorRegistration(QRImageCreator qrCreator, DataImageSize imageSize, OID documentID, string regNumber, DateTime regDate, bool displayTextOnCode, string tempFolder)
        {
            _Creator = qrCreator ?? throw new ArgumentNullException("qrCreator");
            _ImageSize = imageSize;
            _DocumentID = documentID;
            _RegNumber = regNumber;
            _RegDate = regDate;
            _DisplayTextOnCode = displayTextOnCode;
            _TempFolder = tempFolder;
        }

        public byte[] GenerateCode(double pageWidth, double pageHeight)
        {
            // Nothing is produced only when the number is empty and the date is DateTime.MinValue;
            // a date alone still yields a code.
            if (string.IsNullOrEmpty(_RegNumber) && _RegDate == DateTime.MinValue)
            { return null; }


            byte[] barcodeData;
            var imageData = _Creator.CreateImageWithRegistrationInformation(_ImageSize, pageWidth, pageHeight, _DocumentID, _RegNumber, _RegDate);
            if (imageData == null)
            {
                return null;
            }
            barcodeData = imageData.Image;

            if (_DisplayTextOnCode)
            {
                string tempName = "regqr." + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".jpg";
                string fullTempName = Path.Combine(_TempFolder, tempName);
                QRDocumentRegImageCreator regCreator = new QRDocumentRegImageCreator();
                // The dots in the format are literal, so the caption date reads as two-digit day,
                // two-digit month and four-digit year, separated by dots.
                barcodeData = regCreator.Create(barcodeData, _ImageSize, imageData.Width, imageData.Height, pageWidth, pageHeight,
                    _RegNumber, string.Format("{0:dd.MM.yyyy}", _RegDate), fullTempName);
            }
            return barcodeData;
        }
    }
}
