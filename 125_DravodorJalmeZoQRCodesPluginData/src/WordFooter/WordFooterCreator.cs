/*
 * Adds a QR-code footer to a Word file through Word automation and can export the result to PDF.
 * AddFooter opens the file in a new Word instance, brings it to the current compatibility mode,
 * sets up first-page footers and moves the view into the footer. It then places a 1x2 table at the
 * selection, with the signature QR code on the left and the registration code on the right. It can
 * append an approval sheet and saves the file. In every case it closes the document, quits Word
 * and releases both COM objects.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.WordFooter
{
    using System;
    using System.IO;
    using System.Reflection;
    using DS;
    using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.QRCodes.Plugin.Data.Approval;
    using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
    using Microsoft.Office.Interop.Word;

    public class WordFooterCreator
    {
        private IJalmeZoSession _Session;

        public WordFooterCreator(IJalmeZoSession session)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
        }

        #pragma warning disable 0219
        public void AddFooter(
            string pathFileName,
            DocumentFileInfo fileInfo,
            bool footerOnEachPage,
            byte[] signQrCode,
            byte[] registrationQrCode,
            bool notDisplayTextOnCode,
            IObjectHolder document,
            string regNumber,
            DateTime regDate,
            string content,
            string orgName,
            bool addListOfApproval,
            string pdfExportFileName,
            bool needToCustomizeSections,
            IDataImageGenerationSettings settings)
        {
            string directory = Path.GetDirectoryName(pathFileName);

            // word changes
            ApplicationClass application = null;
            Microsoft.Office.Interop.Word.Document document2Index = null;

            try
            {
                application = new ApplicationClass();
                Microsoft.Office.Interop.Word.Documents documents = application.Documents;
                object iLinkToFile, iSaveWithDocument, iRange;
                Table footerTable;
                // A document in an older mode is saved over the same path in .docx XML format with
                // current compatibility before any edits are made.
                document2Index = documents.Open(pathFileName);
                if (document2Index.CompatibilityMode != (int)WdCompatibilityMode.wdCurrent)
                {
                    document2Index.SaveAs2(pathFileName, WdSaveFormat.wdFormatXMLDocument, CompatibilityMode: WdCompatibilityMode.wdCurrent);
                }

                iLinkToFile = true;
                iSaveWithDocument = false;
                iRange = Missing.Value;
                // The footer table starts null and _AddFooterTable creates it at most once, so
                // both code blocks share one table.
                footerTable = null;

                // Устанавливаем оффсет для документов, в которых не формировались секции
                if (needToCustomizeSections && document2Index.Sections != null)
                {
                    // Word uses -1 for true and 0 for false here. The first-page flag is cleared,
                    // then set only when QR codes go on the title page, and the view seeks the
                    // first-page footer in that case or the primary footer otherwise. When
                    // needToCustomizeSections is false no seek happens, and the table lands
                    // wherever the selection already is.
                    if (document2Index.Sections.Count == 1)
                    {
                        document2Index.PageSetup.DifferentFirstPageHeaderFooter = -0;

                        if (footerOnEachPage)
                        {
                            application.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekPrimaryFooter;
                        }
                        else
                        {
                            // Если QR коды только на титульнике, то оффсет должен быть таким
                            document2Index.PageSetup.DifferentFirstPageHeaderFooter = -1;
                            application.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekFirstPageFooter;
                        }
                    }
                    else
                    {
                        // Word collections are 1-based, so j runs from 1 to Count, and each
                        // section gets the same first-page setting before one seek is made in the
                        // active pane.
                        for (int j = 1; j <= document2Index.Sections.Count; j++)
                        {
                            document2Index.Sections[j].PageSetup.DifferentFirstPageHeaderFooter = -0;
                            if (!footerOnEachPage)
                            {
                                // Если QR коды только на титульнике, то оффсет должен быть таким
                                document2Index.Sections[j].PageSetup.DifferentFirstPageHeaderFooter = -1;
                            }
                        }

                        if (footerOnEachPage)
                        {
                            application.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekPrimaryFooter;
                        }
                        else
                        {
                            application.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekFirstPageFooter;
                        }
                    }
                }

                // Each code image is written to a file with a new GUID name because AddPicture
                // inserts from a path. A null byte array skips that cell.
                if (signQrCode != null)
                {
                    string sigQrPath = Path.Combine(directory, Guid.NewGuid().ToString() + ".jpg");
                    File.WriteAllBytes(sigQrPath, signQrCode);
                    this._AddFooterTable(application, ref footerTable);
                    // The signature goes into the wider left cell at 50 by 50 points, with its
                    // certificate validity dates read from fileInfo.
                    Cell cell = footerTable.Cell(1, 1);
                    fileInfo.GetCertificateValidDates(out DateTime from, out DateTime to);
                    MSWordHelpers.CreateDigitalSignatureValueInTableCell(cell, orgName, fileInfo.SignerDisplayName, fileInfo.SignerCertificateSerialNumber, from, to, sigQrPath, notDisplayTextOnCode, 50f, 50f);
                }

                if (registrationQrCode != null)
                {
                    string regQrPath = Path.Combine(directory, Guid.NewGuid().ToString() + ".jpg");
                    File.WriteAllBytes(regQrPath, registrationQrCode);
                    // If the signature block was skipped, the table is created here instead and
                    // the left cell stays empty.
                    this._AddFooterTable(application, ref footerTable);
                    Cell cell2 = footerTable.Cell(1, 2);
                    var useBarCode = settings.UseBarCodeFormatForRegistationCode;
                    // Text appears only when text display is on and a QR code rather than a bar
                    // code is used. For example, number 15 gives "№ 15" with the short date on the
                    // next line, and an empty number gives only the date.
                    if (!notDisplayTextOnCode && !useBarCode)
                    {
                        if (!string.IsNullOrEmpty(regNumber))
                        {
                            cell2.Range.Text = string.Format("№ {0}{1}{2}", regNumber, Environment.NewLine, regDate.ToShortDateString());
                        }
                        else
                        {
                            cell2.Range.Text = string.Format("{0}", regDate.ToShortDateString());
                        }
                    }

                    // As in MSWordHelpers, this argument order embeds the picture rather than
                    // linking to regQrPath.
                    InlineShape shape2 = cell2.Range.InlineShapes.AddPicture(regQrPath, ref iSaveWithDocument, ref iLinkToFile, ref iRange);

                    // Если используется формат штрихкода, то не указываем размеры, чтобы не было скоростей по размеру
                    if (!useBarCode)
                    {
                        shape2.Height = 50f;
                        shape2.Width = 50f;
                    }

                    Shape shape3 = shape2.ConvertToShape();
                    shape3.WrapFormat.Type = WdWrapType.wdWrapSquare;
                    shape3.RelativeHorizontalPosition = WdRelativeHorizontalPosition.wdRelativeHorizontalPositionColumn;
                    shape3.LeftRelative = 0f;
                    shape3.RelativeVerticalPosition = WdRelativeVerticalPosition.wdRelativeVerticalPositionParagraph;
                    shape3.TopRelative = 0f;
                }

                if (addListOfApproval)
                {
                    // The approval sheet is added to the open Word document before saving, so it
                    // is part of the saved file and of any exported PDF.
                    ApprovalSheet approvalSheet = new ApprovalSheet(this._Session.Session, fileInfo.FileID, settings);
                    approvalSheet.AddApprovalSheet(document, application, document2Index, content, directory);
                }

                // Saving here keeps the footer, because the finally block later closes the
                // document without saving.
                document2Index.Save();

                if (!string.IsNullOrEmpty(pdfExportFileName))
                {
                    // The whole document is exported, optimized for print, not opened afterwards
                    // and not as PDF/A. The 1, 1 page bounds matter only for a from-to range.
                    document2Index.ExportAsFixedFormat(pdfExportFileName, WdExportFormat.wdExportFormatPDF, false, WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange.wdExportAllDocument, 1, 1, WdExportItem.wdExportDocumentContent, false, true, WdExportCreateBookmarks.wdExportCreateNoBookmarks, true, true, false);
                }

            }
            finally
            {
                // Nested finally blocks let Quit and each ReleaseComObject run even when Close
                // throws. Close(false) drops any changes made after the last Save, including all
                // edits if an exception came before Save.
                if (application != null)
                {
                    try
                    {
                        if (document2Index != null)
                        {
                            try
                            {
                                document2Index.Close(false);
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(document2Index);
                            }
                        }
                    }
                    finally
                    {
                        try
                        {
                            application.Quit(false);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(application);
                        }
                    }
                }
            }
        }

        #pragma warning restore 0219

        /// <summary>
        /// Does nothing if the table already exists. Otherwise it adds the table at the current
        /// selection, which is the footer after any earlier seek. The table has one row and two
        /// cells sized 70% and 30% of the width, 10-point text, tight padding and window auto-fit.
        /// </summary>
        private void _AddFooterTable(ApplicationClass app, ref Table footerTable)
        {
            if (footerTable != null)
            {
                return;
            }

            object oMissing = Missing.Value;
            object autoFitBehavior = WdAutoFitBehavior.wdAutoFitWindow;
            footerTable = app.Selection.Tables.Add(app.Selection.Range, 1, 2, ref oMissing, ref autoFitBehavior);
            footerTable.Range.Font.Size = 10f;
            MSWordHelpers.SetTablePadding(footerTable);
            footerTable.Columns[1].PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPercent;
            footerTable.Columns[1].PreferredWidth = 70f;
            footerTable.Columns[2].PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPercent;
            footerTable.Columns[2].PreferredWidth = 30f;
        }
    }
}
