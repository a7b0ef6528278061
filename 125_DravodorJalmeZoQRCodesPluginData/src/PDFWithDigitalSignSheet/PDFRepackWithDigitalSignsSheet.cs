/*
 * Produces a new PDF that holds every page of a source PDF followed by a generated signature
 * sheet. Repack copies the source pages, asks IUserPositions for the signers' position names, and
 * has _CreateECPSheetFile lay out the sheet with MigraDoc and render it to a temporary PDF. It
 * then appends that file's pages and saves the result. The sheet has a document-details table and
 * a signer table with a row per signer: position, a QR image made by QRImageCreator, and a text
 * description. Temporary JPEG and PDF files are written into the given temp folder and read back
 * by path, so that folder must be writable.
 */
using DS;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFWithDigitalSignSheet
{
    public class PDFRepackWithDigitalSignsSheet
    {
        public PDFRepackWithDigitalSignsSheet()
        { }


        /// <summary>
        /// The sheet is built from sourceDocumentFile.Signers. regDateStr appears on it only when
        /// regNumber is non-blank, and content appears only when it is non-blank itself.
        /// </summary>
        public void Repack(IDataImageGenerationSettings settings, string sourceFileNamePDF, string destFileNamePDF, DocumentFileInfo sourceDocumentFile, string tempFolder, IUserPositions userPositions, string docName, string docCatName, string regNumber, string regDateStr, string content)
        {
            if ( settings == null ) { throw new ArgumentNullException(nameof(settings)); }


            // Import mode is what lets PdfSharp add these pages to a different document; the
            // source file itself is only read.
            PdfDocument sourceDocument = PdfReader.Open(sourceFileNamePDF, PdfDocumentOpenMode.Import);
            PdfPages sourceDocumentPages = sourceDocument.Pages;

            PdfDocument destDocument = new PdfDocument();

            for ( int i = 0; i < sourceDocumentPages.Count; i++ )
            {
                PdfPage page = sourceDocumentPages[i];
                destDocument.Pages.Add(page);
            }

            // The same signer array drives both the position lookup and the sheet rows, so
            // positions are matched to rows by signer UserID.
            var documentSigns = sourceDocumentFile.Signers;

            var userPositionsColletion = userPositions.GetUsersPositionNames(documentSigns);

            string ecpSheetFileName = _CreateECPSheetFile(tempFolder, documentSigns, userPositionsColletion, settings, docName, docCatName, regNumber, regDateStr, content);

            // The sheet is rendered to a file first and reopened in Import mode so its pages can
            // be appended after the source pages.
            PdfDocument ecpSheetDocument = PdfReader.Open(ecpSheetFileName, PdfDocumentOpenMode.Import);
            PdfPages ecpSheetDocumentPages = ecpSheetDocument.Pages;

            if ( ecpSheetDocumentPages.Count > 0 )
            {
                for ( int i = 0; i < ecpSheetDocumentPages.Count; i++ )
                {
                    destDocument.Pages.Add(ecpSheetDocumentPages[i]);
                }
            }

            // Page order in the output is all source pages, then all sheet pages.
            destDocument.Save(destFileNamePDF);
        }


        /// <summary>
        /// Lays out the sheet as a MigraDoc document, renders it to a GUID-named .pdf in
        /// tempPDFFolder and returns that path. A null signers array yields a signer table with
        /// only its header row, and null entries are skipped. A null userPositionNames leaves every
        /// position cell empty.
        /// </summary>
        string _CreateECPSheetFile(string tempPDFFolder, DigitSigner[] signers, Dictionary<OID, string> userPositionNames, IDataImageGenerationSettings settings, string docName, string docCatName, string regNumber, string regDateStr, string content)
        {
            string orgName = null;

            Document document = new Document();

            Section section = document.AddSection();

            Unit unit1_5_2 = new Unit(1.5, UnitType.Centimeter);

            section.PageSetup.LeftMargin = unit1_5_2;
            section.PageSetup.RightMargin = unit1_5_2;
            section.PageSetup.TopMargin = unit1_5_2;
            section.PageSetup.BottomMargin = unit1_5_2;

            string signatoriesHeader = Resource.DocumentSignatoriesHeader;

            Paragraph paragraph = section.AddParagraph();

            paragraph.Format.Alignment = ParagraphAlignment.Center;
            paragraph.Format.Font.Size = new Unit(14, UnitType.Point);
            paragraph.Format.Font.Bold = true;
            paragraph.AddFormattedText(signatoriesHeader);

            // Empty paragraphs act as vertical spacers between the header and the two tables.
            section.AddParagraph();

            Table tblInfo = PdfMigraHelpers.AddTable(section);
            tblInfo.Borders.Visible = true;

            var columnWidth1 = new Unit(6.6, UnitType.Centimeter);
            var columnWidth2 = new Unit(12, UnitType.Centimeter);

            // Name column 6.6 cm, value column 12 cm; _AddRowDocProp fills them by the ColumnData
            // indexes.
            tblInfo.AddColumn(columnWidth1);
            tblInfo.AddColumn(columnWidth2);

            // The document name row is always present. The registration number and date rows come
            // as a pair, keyed only on the number.
            _AddRowDocProp(tblInfo, Resource.DocumentCaption, docName);
            if ( !string.IsNullOrWhiteSpace(regNumber) )
            {
                _AddRowDocProp(tblInfo, Resource.DocumentIndexCaption, regNumber);
                _AddRowDocProp(tblInfo, Resource.DocumentDateCaption, regDateStr);
            }
            if ( !string.IsNullOrWhiteSpace(content) )
            {
                _AddRowDocProp(tblInfo, Resource.DocumentContentCaption, content);
            }

            section.AddParagraph();

            Table table = PdfMigraHelpers.AddTable(section);
            table.Borders.Visible = true;

            // The three widths follow the Column indexes used below: position 3.6 cm, QR image 3
            // cm and signature details 12 cm.
            table.AddColumn(new Unit(3.6, UnitType.Centimeter));
            table.AddColumn(new Unit(3, UnitType.Centimeter));
            table.AddColumn(new Unit(12, UnitType.Centimeter));

            Row row = table.AddRow();
            PdfMigraHelpers.AddCellText(row, Resource.PositionCaption, (int)Column.Position);
            PdfMigraHelpers.AddCellText(row, Resource.DecodingDGCaption, (int)Column.QR);
            PdfMigraHelpers.AddCellText(row, Resource.SignatureDetailsCaption, (int)Column.Detail);

            if ( signers != null )
            {
                QRImageCreator qrImageCreator = new QRImageCreator();

                foreach ( var signer in signers )
                {
                    if ( signer != null )
                    {
                        var tableRow = table.AddRow();

                        string userPosition = string.Empty;
                        // An empty or unspecified UserID, or one missing from the dictionary,
                        // leaves the position cell as an empty string.
                        if ( userPositionNames != null && !signer.UserID.IsEmptyOrUnspecified())
                        {
                            if ( userPositionNames.TryGetValue(signer.UserID, out string postString) )
                            {
                                userPosition = postString;
                            }
                        }

                        PdfMigraHelpers.AddCellText(tableRow, userPosition, (int)Column.Position);

                        //создаем картинку-штрихкод
                        DataImage image = qrImageCreator.CreateImageWithDigitalSignatureInformation(settings.ImageSize, 0, 0, signer.SignerDisplayName, signer.SignerCertificateSerialNumber, signer.CertificateValidFrom, signer.CertificateValidTo);
                        // The page width and height of 0 passed above make _GetQRCode fall back to
                        // A4 width with no scaling, so the configured size is used unchanged. A
                        // null image leaves the QR cell blank.
                        if ( image != null )
                        {
                            // MigraDoc takes images by file path, so the JPEG bytes go to a
                            // uniquely named file such as signqr.<32 hex digits>.jpg. The file has
                            // to stay in place until RenderDocument runs after the loop.
                            string imageName = @"signqr." + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".jpg";
                            string tempFileName = Path.Combine(tempPDFFolder, imageName);

                            File.WriteAllBytes(tempFileName, image.Image);

                            Paragraph p = tableRow.Cells[(int)Column.QR].AddParagraph();
                            p.Format.Alignment = ParagraphAlignment.Center;

                            Image im = p.AddImage(MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.FromFile(tempFileName));

                            // Shown at 50 by 50 points regardless of the bitmap's pixel size.
                            im.Width = 50;
                            im.Height = 50;
                            im.LockAspectRatio = true;

                            im.WrapFormat.Style = WrapStyle.Through;
                        }

                        string signInfo = _GetDigitalSignDescriptiveText(orgName, signer);

                        Paragraph p1 = tableRow.Cells[(int)Column.Detail].AddParagraph();
                        p1.Format.Font.Size = new Unit(8, UnitType.Point);
                        // Details use 8 pt text with a 1-point left indent.
                        p1.Format.LeftIndent = 1;

                        p1.AddText(signInfo);
                    }
                }
            }

            // The true argument selects Unicode text encoding in the rendered PDF.
            MigraDocCore.Rendering.PdfDocumentRenderer ecpSheetRenderer = new MigraDocCore.Rendering.PdfDocumentRenderer(true) { Document = document };

            string fileName = Path.Combine(tempPDFFolder, Guid.NewGuid().ToString() + ".pdf");

            // Rendering must happen after all rows are added and while the temporary JPEG files
            // still exist.
            ecpSheetRenderer.RenderDocument();
            ecpSheetRenderer.PdfDocument.Save(fileName);

            return fileName;
        }

        /// <summary>
        /// Builds up to four lines: the organisation (only if non-empty), the signer, the
        /// certificate serial and the validity range. They are joined by Environment.NewLine with
        /// no trailing break, and the Resource format strings decide the wording and date
        /// formatting.
        /// </summary>
        string _GetDigitalSignDescriptiveText(string orgName, DigitSigner signer)
        {
            StringBuilder sb = new StringBuilder();

            if ( !string.IsNullOrEmpty(orgName) )
            {
                sb.Append(orgName);
                sb.Append(Environment.NewLine);
            }

            sb.AppendFormat(Resource.SignerText, signer.SignerDisplayName);

            sb.Append(Environment.NewLine);

            sb.AppendFormat(Resource.CertificateText, signer.SignerCertificateSerialNumber);

            sb.Append(Environment.NewLine);

            sb.AppendFormat(Resource.ValidDatesRange, signer.CertificateValidFrom, signer.CertificateValidTo);

            return sb.ToString();
        }

        /// <summary>
        /// Adds one name/value row to the details table, using the ColumnData indexes for its two
        /// cells.
        /// </summary>
        void _AddRowDocProp(Table tblDocInfo, string name, string content)
        {
            Row tableRow = tblDocInfo.AddRow();

            PdfMigraHelpers.AddCellText(tableRow, name, (int)ColumnData.DataName);
            PdfMigraHelpers.AddCellText(tableRow, content, (int)ColumnData.DataValue);
        }
    }
}
