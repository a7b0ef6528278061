/*
 * Uploads a list of local image files to an OCR module obtained from the session's external
 * modules manager, either as one batch or as one request per file. The caller passes an IProgress
 * that receives status text during the run; OcrProgressForm implements it and calls Start on a
 * background worker. Cancel may be set from another thread and is only polled between steps, so it
 * never interrupts a copy already in progress. Completed becomes true only when Start reaches its
 * end without returning early.
 */
using System;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Scanning;
using OID = DS.OID;

namespace Dravodor.JalmeZo.Scanning.Plugin.OCR
{
    internal interface IOCRProcessor
    {
        void Start(IProgress progress);
        bool Cancel { get; set; }
        bool Completed { get; }
    }

    internal interface IProgress
    {
        string ProcessingDescription { set; }
    }
        
    internal class OCRProcessor : IOCRProcessor
    {
        private OcrFormat _Format;
        private ISession _Session;
        private bool _SaveInOneFile;
        private OID _DocumentID;
        /// <summary>
        /// Paths are opened in array order. An empty array uploads nothing, yet in batch mode
        /// BeginOCR and EndOCR still run and Completed is still set.
        /// </summary>
        private string[] _ImageFileNames;

        public OCRProcessor(ISession session, OID documentID, OcrFormat format, bool saveInOneFile, string[] imagesFileNames)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
            _DocumentID = documentID;
            _Format = format;
            _SaveInOneFile = saveInOneFile;
            _ImageFileNames = imagesFileNames;
        }

        public bool Cancel { get; set; }

        public bool Completed { get; private set; }

        public void Start(IProgress progress)
        {
            if (progress == null)
                throw new ArgumentNullException(nameof(progress));

            IManager externalModules = _Session.ExternalModulesManager;
            // Batch mode: one module instance is opened with BeginOCR, receives every file through
            // its own AddToQueue stream and is finished by a single EndOCR call. An early return
            // inside the using block still disposes the instance.
            if (_SaveInOneFile)
            {
                using (var ocrManager = (IOCRManager)externalModules.GetExternalModuleInterface("Business logic",
                    typeof(IOCRManager).FullName))
                {
                    ocrManager.BeginOCR(_DocumentID, _Format);

                    if (Cancel)
                        return;
                    
                    for (int i = 0; i < _ImageFileNames.Length; i++)
                    {
                        if (Cancel)
                            return;

                        string fileName = Path.GetFileName(_ImageFileNames[i]);
                        
                        progress.ProcessingDescription = string.Format(Resources.UploadingFile, fileName);

                        // Each file gets a new queue stream, and both streams are disposed before
                        // the next file is opened.
                        using (Stream dravodorStream = StreamAccessOptimizer.WrapStream(ocrManager.AddToQueue()))
                        using (Stream stream = File.Open(_ImageFileNames[i], FileMode.Open, FileAccess.Read))
                        {
                            StreamCopy.Perform(stream, dravodorStream, 262144);
                        }
                    }

                    progress.ProcessingDescription = string.Format(Resources.PerformingOCRForCountFiles, _ImageFileNames.Length);

                    // A cancel that arrives after the last upload skips EndOCR, and the label
                    // keeps the count message because the clearing line below is not reached.
                    if (Cancel)
                        return;
                    ocrManager.EndOCR();

                    progress.ProcessingDescription = string.Empty;
                }
            }
            else
            {
                // Per-file mode: a fresh module instance is requested for every file, and that
                // file is streamed into the stream returned by PerformOCR, which is called with an
                // empty string as its third argument.
                for (int i = 0; i < _ImageFileNames.Length; i++)
                {
                    string fileName = Path.GetFileName(_ImageFileNames[i]);

                    progress.ProcessingDescription = string.Format(Resources.UploadAndOCRFile, fileName);

                    using (var ocrManager = (IOCRManager)externalModules.GetExternalModuleInterface(
                        "Business logic", typeof (IOCRManager).FullName))
                    {
                        if (Cancel)
                            return;

                        using (Stream dravodorStream = StreamAccessOptimizer.WrapStream(ocrManager.PerformOCR(_DocumentID, _Format, string.Empty)))
                        using (Stream stream = File.Open(_ImageFileNames[i], FileMode.Open, FileAccess.Read))
                        {
                            StreamCopy.Perform(stream, dravodorStream, 262144);
                        }
                    }
                }
                progress.ProcessingDescription = string.Empty;
            }

            Completed = true;
        }
    }
}
