using System;
using System.IO;
using System.Security;

using Dravodor.JalmeZo.ApplicationServer.IO;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Scanning
{
    /// <summary>
    /// Represents scanned output stream wrapper.
    /// </summary>
    public class ScanStreamEx : StreamExWrapper
    {
        /// <summary>
        /// Initializes a new instance of the ScanStreamEx class with the specified parameters.
        /// </summary>
        /// <param name="src">underlying stream</param>
        /// <param name="session">session</param>
        /// <param name="destinationDocumentID">destination document ID to save production to</param>
        /// <param name="format">document format</param>
        /// <param name="saveFileName">saveFileName</param>
        /// <param name="tesseractEngine">Flag to use tesseract engine for OCR processing</param>
        public ScanStreamEx(Stream src, string fileName, Dravodor.JalmeZo.ApplicationServer.ISession session, DS.OID destinationDocumentID, OcrFormat format, string saveFileName, bool tesseractEngine)
            : base(src)
        {
            FileName = fileName;
            Session = session;
            DestinationDocumentID = destinationDocumentID;
            Format = format;
            SaveFileName = saveFileName;
            TesseractEngine = tesseractEngine;
        }

        /// <summary>
        /// Flag to use tesseract engine for OCR processing
        /// </summary>
        public bool TesseractEngine
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets filename
        /// </summary>
        public string FileName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets session.
        /// </summary>
        public Dravodor.JalmeZo.ApplicationServer.ISession Session
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets destination document ID to save production to.
        /// </summary>
        public DS.OID DestinationDocumentID
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets document format.
        /// </summary>
        public OcrFormat Format
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets path and filename to Save OCR as file (in other case save as DRAVODOR)
        /// </summary>
        public string SaveFileName
        {
            get;
            private set;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the ScanStreamEx and optionally
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release
        /// only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The base stream is closed first, so the scanned file is complete on disk before
            // recognition reads the folder.
            base.Dispose(disposing);

            if (disposing)
            {
                // Recognition works on the whole folder holding the scanned file, not on the
                // single file.
                string sourceFolder = Path.GetDirectoryName(FileName);
                string savePath = Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("DRAVODOR-On-Line", "SCAN");

                try
                {
                    OCRStarter ocr = new OCRStarter(Session, sourceFolder, savePath, TesseractEngine, Format, DestinationDocumentID);
                    // Perform runs inside Dispose, so disposing the stream blocks until recognition is
                    // done and any exception from it leaves Dispose.
                    ocr.Perform();
                }
                finally
                {
                    // Cleanup is best effort: a locked or already removed folder must not turn a
                    // finished recognition into an error.
                    try
                    {
                        Directory.Delete(savePath, true);
                        // The folder of the scanned file is removed as well, so it must hold nothing
                        // else that is still needed.
                        Directory.Delete(sourceFolder, true);
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
