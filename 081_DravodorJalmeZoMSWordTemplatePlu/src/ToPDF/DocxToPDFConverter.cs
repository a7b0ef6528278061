using Word = Microsoft.Office.Interop.Word;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin.ToPDF
{
    /// <summary>
    /// Converts one document to PDF in its own hidden Word instance, separate from any user
    /// session.
    /// </summary>
    class DocxToPDFConverter
    {
        public DocxToPDFConverter()
        {
        }

        /// <summary>
        /// Converts a DOCX file to PDF via Microsoft Word interop.
        /// </summary> 
        /// <param name="sourceFile">A valid file path to where the source DOCX file is located.</param>
        /// <param name="destFile">A valid file path to where the PDF file should be saved.</param>
        public void ConvertDOCXToPDF(string sourceFile, string destFile)
        {
            // Start a new word process. This is actually like opening 
            // and then throwing word off-screen.
            Microsoft.Office.Interop.Word.ApplicationClass word = new Microsoft.Office.Interop.Word.ApplicationClass();
            // Hide it.
            word.Visible = false;
            
            Microsoft.Office.Interop.Word.Document doc = null;
            try
            {
                doc = word.Documents.Open(sourceFile);

                // Exports the whole document for print with no bookmarks; 1, 1 are the unused page
                // range for the all-document mode.
                doc.ExportAsFixedFormat(
                    destFile, Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF, 
                    false, 
                    Word.WdExportOptimizeFor.wdExportOptimizeForPrint, 
                    Word.WdExportRange.wdExportAllDocument, 
                    1, 1, 
                    Word.WdExportItem.wdExportDocumentContent, 
                    false, true, 
                    Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks, 
                    true, true, false, 
                    System.Type.Missing);

                // Close the doc.
                doc.Close(
                    false, 
                    System.Type.Missing, 
                    System.Type.Missing);
            }
            finally
            {
                // Quit and release happen in every case, so neither the hidden Word process nor
                // the interop references outlive the call.
                word.Quit(
                    false, 
                    System.Type.Missing, 
                    System.Type.Missing);
                if (doc != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(doc);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(word);
            }
        }
    }
}
