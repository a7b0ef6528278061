/*
 * Maps file extensions to converters that turn a source file into a PDF. Word .docx and Excel
 * .xls/.xlsx files are exported through hidden Office instances, and .pdf files are copied as they
 * are. The factory builds one instance of each converter up front and indexes it under every
 * extension that converter reports, ignoring case. A caller passes an extension with its leading
 * dot and gets back that shared instance, whose Convert writes the PDF to the given destination
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.OfficeToPDF
{
    public class ConverterFactory
    {
        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so ".DOCX" and ".docx" find the same converter.
        /// </summary>
        Dictionary<string, IConverterToPDF> _ExtToConverter = new Dictionary<string, IConverterToPDF>(StringComparer.OrdinalIgnoreCase);
        
        public ConverterFactory()
        {
            var docx = new DocxConverterToPDF();
            _AddConverter(docx);

            var xls = new XlsConverterToPDF();
            _AddConverter(xls);

            var pdf = new PdfConverterToPDF();
            _AddConverter(pdf);
        }

        /// <summary>
        /// The indexer assigns rather than adds, so a repeated extension does not throw: the
        /// converter registered last in the constructor replaces the earlier one.
        /// </summary>
        private void _AddConverter(IConverterToPDF conv)
        {
           foreach(string ext in conv.FileExtensions)
            {
                _ExtToConverter[ext] = conv;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for any unregistered extension, for example ".rtf" or "docx"
        /// without its dot; there is no null fallback.
        /// </summary>
        public IConverterToPDF GetConverter(string fileExtension)
        {
           return _ExtToConverter[fileExtension];
        }
    }

    public class DocxConverterToPDF : IConverterToPDF
    {
        public DocxConverterToPDF()
        {
        }

        public string[] FileExtensions => new string[]{ ".docx" };

        /// <summary>
        /// Starts a hidden Word instance for this call only, exports the document to
        /// destinationFileName, closes it without saving, and quits Word. The finally block
        /// releases both COM references whether or not an earlier step threw.
        /// </summary>
        public void Convert(string sourceFileName, string destinationFileName)
        {
            Microsoft.Office.Interop.Word.ApplicationClass app = null;
            Document doc = null;
            try
            {
                app = new Microsoft.Office.Interop.Word.ApplicationClass();
                app.Visible = false;
                var wordDocuments = app.Documents;

                Object fileObj = (Object)sourceFileName;
                doc = wordDocuments.Open(ref fileObj, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                Object convMode;
                // The third argument true makes the comparison ignore case, so an .rtf file skips
                // this block. SaveAs2 writes back to sourceFileName itself, so an older-mode .docx
                // is overwritten on disk in the current format before it is exported.
                if (string.Compare(Path.GetExtension(sourceFileName), ".docx", true) == 0 && doc.CompatibilityMode != (int)WdCompatibilityMode.wdCurrent)
                {
                    //found document in an older compatibility mode - switching to the current Word format
                    Object sourceObj = (Object)sourceFileName;
                    Object format = WdSaveFormat.wdFormatXMLDocument;
                    Object missing = Type.Missing;
                    convMode = WdCompatibilityMode.wdCurrent;
                    doc.SaveAs2(ref sourceObj, ref format, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref convMode);
                }

                //we use fixed format instead of SaveAs, because SaveAs doesn't convert all elements (Header/Footer etc)
                Object filePDFObj = (Object)destinationFileName;
                Object exportFormat = WdExportFormat.wdExportFormatPDF;
                Object optimizedFor = WdExportOptimizeFor.wdExportOptimizeForPrint;
                Object range = WdExportRange.wdExportAllDocument;
                int fromPage = 1;
                int toPage = 1;
                object items = WdExportItem.wdExportDocumentContent;
                object includeDocProps = false;
                object keepIRM = true;
                object createBookMarks = WdExportCreateBookmarks.wdExportCreateNoBookmarks;
                object docStruct = true;
                object filterPr = true;
                object bitmapMiss = false;
                convMode = Type.Missing;
                // Exports the whole document, optimized for print, with content only, no bookmarks
                // and no document properties, while keeping IRM and document structure tags. The
                // third argument false keeps the PDF from opening afterwards.
                doc.ExportAsFixedFormat(destinationFileName, (WdExportFormat)exportFormat, false,
                    (WdExportOptimizeFor)optimizedFor, (WdExportRange)range, fromPage, toPage, (WdExportItem)items,
                    (bool)includeDocProps, (bool)keepIRM, (WdExportCreateBookmarks)createBookMarks, (bool)docStruct, (bool)filterPr, (bool)bitmapMiss, ref convMode);

                convMode = false;
                items = Type.Missing;
                createBookMarks = Type.Missing;
                // convMode is reused here as the SaveChanges argument; false closes the document
                // without saving it again.
                doc.Close(ref convMode, ref items, ref createBookMarks);

                bitmapMiss = false;
                items = Type.Missing;
                convMode = Type.Missing;
                app.Quit(ref bitmapMiss, ref items, ref convMode);
            }
            finally
            {
                if (doc != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(doc);
                if (app != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(app);
            }
        }
    }

    public class PdfConverterToPDF : IConverterToPDF
    {
        public PdfConverterToPDF()
        {
        }

        public string[] FileExtensions => new string[] { ".pdf" };

        /// <summary>
        /// FileInfo.CopyTo without an overwrite flag throws IOException if destinationFileName
        /// already exists.
        /// </summary>
        public void Convert(string sourceFileName, string destinationFileName)
        {
            FileInfo fi = new FileInfo(sourceFileName);
            fi.CopyTo(destinationFileName);
        }
    }

    public class XlsConverterToPDF : IConverterToPDF
    {
        public XlsConverterToPDF()
        {
        }

        public string[] FileExtensions => new string[] { ".xlsx", ".xls" };

        public void Convert(string sourceFileName, string destinationFileName)
        {
            Microsoft.Office.Interop.Excel.ApplicationClass app = null;
            Workbook wb = null;
            try
            {
                app = new Microsoft.Office.Interop.Excel.ApplicationClass();
                app.Visible = false;
                wb = app.Workbooks.Open(sourceFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                wb.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, destinationFileName,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing);
            }
            finally
            {
                // Each cleanup step has its own try/finally, so a failing Close still lets Quit
                // run, and a failing Quit still lets both references be released. Close passes
                // false so the workbook is not saved.
                try
                {
                    if (wb != null) wb.Close(false, Type.Missing, Type.Missing);
                }
                finally
                {
                    try
                    {
                        if (app != null) app.Quit();
                    }
                    finally
                    {
                        if (wb != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
                        if (app != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(app);
                    }
                }
            }
        }
    }
}
