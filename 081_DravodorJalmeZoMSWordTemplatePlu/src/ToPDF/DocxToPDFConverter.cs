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

                // Quit is reached only on success; if Open or export throws, only the COM
                // references are released and the hidden Word process may keep running.
                word.Quit(
                    false, 
                    System.Type.Missing, 
                    System.Type.Missing);
            }
            finally
            {
                // Release happens in every case, so the interop references do not outlive the
                // call.
                if (doc != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(doc);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(word);
            }
        }
    }
}
