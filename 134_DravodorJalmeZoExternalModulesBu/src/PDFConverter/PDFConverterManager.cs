/*
 * Converts a Word attachment to PDF by running LibreOffice in headless mode. The program path is
 * read from the server library object, and the call fails if it is not set. The attachment data is
 * written under the given name into a new temporary folder, and the converter writes into a
 * Results subfolder. The first output file is read into memory and returned. The temporary folder
 * is removed on every exit path.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.PDFConverter
{
    using DS;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;
    using OID = DS.OID;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.TemplateLibrary.IO;
    using Dravodor.TemplateLibrary;
    using System.IO;
    internal class PDFConverterManager : DisposableMarshalByRefObject, IPDFConverterManager
    {
        #region Fields

        private ISession _Session;

        #endregion Fields

        #region Constructors

        public PDFConverterManager(ISession session)
        {
            _Session = session;
        }


        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns the first file found in Results as an in-memory stream, or null when the folder
        /// is missing or empty.
        /// </summary>
        public StreamEx ConvertWordFileToPDF(OID wordFileOID, string name)
        {
            // The path is used only when the first returned property carries the
            // LibreOfficeProgrammPath tag; otherwise it stays empty and the method throws.
            DS.ObjectProperty[] rs = _Session.ObjectDataManager.GetProperties(DocumentsLibrary.Objects.LibraryOfTheServerOID, new DS.TPropertyTag[] { ServerLibraries.Attributes.LibreOfficeProgrammPath.Tag });
            string strExePath = string.Empty;
            if (rs != null && rs.Length > 0 && rs[0].PropertyTag.IsEquals(ServerLibraries.Attributes.LibreOfficeProgrammPath.Tag))
            {
                strExePath = rs[0].Value.GetstrVal();
            }
            if (string.IsNullOrEmpty(strExePath))
            {
                throw new JalmeZoException(Resource.NotSpecifiedLibreOfficeProgramm);
            }

            // A new folder is made for each call, and the finally block deletes everything under
            // it.
            string dir = Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "PDF_CONV");
            try
            {
            // The resolved path must start with the folder plus a trailing separator, ignoring
            // case. Example: with dir C:\T\PDF, the name "..\x.doc" resolves to C:\T\x.doc, which
            // does not start with "C:\T\PDF\", so the call throws. The trailing separator also
            // keeps a sibling such as C:\T\PDFX from passing.
            string file = Path.GetFullPath(Path.Combine(dir, name));
            string baseDir = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!file.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The file name must refer to a file inside the conversion folder.", "name");
            }
            // This folder is not created here; it is the converter's --outdir target, and its
            // existence is checked after the run.
            string resultsDir = Path.Combine(dir, "Results");

            // The attachment is copied in 65535-byte chunks, and both streams close before the
            // converter opens the file.
            using (FileStream newfileStream = System.IO.File.OpenWrite(file))
            using (Stream bodyStream = StreamAccessOptimizer.WrapStream(_Session.ObjectDataManager.UpdateBinaryStream(wordFileOID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read)))
                StreamCopy.Perform(bodyStream, newfileStream, 65535);


            try
            {
                // The file and output paths are quoted, so paths with spaces reach the converter
                // as single arguments.
                System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo(strExePath)
                {
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    Arguments = string.Format("--headless --convert-to pdf \"{0}\" --outdir \"{1}\"", file, resultsDir)
                };

                using (System.Diagnostics.Process proc = System.Diagnostics.Process.Start(procStartInfo))
                {
                    // Blocks until the process exits; the exit code is not read, and success is
                    // judged only by the files found in Results.
                    proc.WaitForExit();
                }

            }
            catch (System.Exception ex)
            {
               // A failure to start or wait for the process becomes a JalmeZoException that
               // carries the original message.
               throw new JalmeZoException(string.Format(Resource.LibreOfficeProgrammError, ex.Message), ex);
            }


            if (System.IO.Directory.Exists(resultsDir))
            {
                var files = System.IO.Directory.GetFiles(resultsDir);
                if (files != null && files.Length > 0)
                {
                    // The memory stream is handed to the returned wrapper, so the data stays
                    // readable after the file is closed and the folder is deleted.
                    System.IO.MemoryStream memStream = new System.IO.MemoryStream();

                    using (var fileStream = new System.IO.FileStream(files[0], System.IO.FileMode.Open,
                        System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        fileStream.Position = 0;
                        Dravodor.TemplateLibrary.StreamCopy.Copy(fileStream, memStream);
                        memStream.Flush();
                    }

                    return new StreamExWrapper(memStream);
                }
            }

            return null;
            }
            finally
            {
                try
                {
                    // IO and access errors during cleanup are swallowed, so they do not replace
                    // the returned stream or an exception already being thrown.
                    Directory.Delete(dir, true);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        #endregion Methods
    }
}
