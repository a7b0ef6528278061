/*
 * Copies an attachment's binary data from the object data manager into a file on disk. Download
 * checks its arguments and has _DownloadAttach write the data under a random temporary name in the
 * target folder. It then renames that file to the requested name, replacing any file already
 * there. _DownloadAttach picks one of three routes from the second returned property: write an
 * inline byte array in one call, stream the data block by block while reporting progress and
 * checking for cancellation, or create an empty file. If cancellation is requested during the
 * download, Download returns null instead of a path.
 */
using System;
using System.IO;

using DS;

using Dravodor.JalmeZo.ApplicationServer.IO;

namespace BrimeTro.Express.Plugin
{
    class FileDownloader : IFileDownloader
    {
        private readonly Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
        public FileDownloader(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            _Obj = obj;
        }

        /// <summary>
        /// Returns the full path of the saved file, or null when progress reports cancellation
        /// after the download step. The attachment ID must be specified, and the folder and file
        /// name must not be null.
        /// </summary>
        public string Download(DS.OID attachID, string folder, string fileName, IProgressCallback2 progress)
        {
            if (attachID.IsEmptyOrUnspecified())
                throw new ArgumentException("attachID.IsEmptyOrUnspecified()", "attachID");
            if (folder == null)
                throw new ArgumentNullException("folder");
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            // A dash-free GUID plus ".tmp" keeps a partial download away from the final name until
            // it is complete.
            string tempFilename = Guid.NewGuid().ToString().Replace("-", string.Empty) + ".tmp";
            string tempFullPath = this._DownloadAttach(attachID, folder, tempFilename, 0, progress);
            if (progress.CancelRequested)
                return null;

            string actualFileFullPath = Path.Combine(folder, fileName);
            // File.Move fails when the destination exists, so an earlier file with the same name
            // is deleted first.
            if (File.Exists(actualFileFullPath)) File.Delete(actualFileFullPath);
            File.Move(tempFullPath, actualFileFullPath);
            return actualFileFullPath;
        }

        /// <summary>
        /// Requests the long file name and the binary data together, and treats the attachment as
        /// missing unless the first returned property is the name. A non-blank downloadFileName
        /// overrides the stored name. A blockSize of zero or less selects the 25 KB default.
        /// Returns the path written.
        /// </summary>
        private string _DownloadAttach(DS.OID attachID, string destinationFolderPath, string downloadFileName, int blockSize, IProgressCallback2 progress)
        {
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj = this._Obj;

            DS.TPropertyTag[] pta = new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN };
            DS.ObjectProperty[] opa = obj.GetProperties(attachID, pta);
            if (opa == null || opa.Length == 0 || !opa[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME))
            {
                throw new ApplicationException(string.Format("Attach {0} not exists or has no name", attachID.ToStringRepresentation()));
            }

            string attachFileName = opa[0].Value.GetstrVal();
            // Download passes its temporary name here, so the stored attachment name is used only
            // when a blank name is passed.
            if (!string.IsNullOrWhiteSpace(downloadFileName)) attachFileName = downloadFileName;

            string filePathToSave = Path.Combine(destinationFolderPath, attachFileName);

            // try to save data in PR_ATTACH_DATA_BIN
            Byte[] data = new Byte[0];
            // When the data comes back inline, the whole byte array is written in one call and no
            // progress is reported.
            if (opa[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN))
            {
                data = opa[1].Value.GetbinVal();
                File.WriteAllBytes(filePathToSave, data);
            }
            else if (opa[1].Value.Discriminator == ptError.ConstVal && opa[1].Value.GetlErr() == unchecked((int)0x80040305))
            {
                // This branch runs when the data property comes back as that specific error value
                // instead of bytes. The data is then read through a stream in blocks of 25 * 1024
                // = 25600 bytes, unless blockSize is positive.
                int blockLength = 25 * 1024;
                if (blockSize > 0)
                    blockLength = blockSize;
                using (FileStream fs = File.Create(filePathToSave))
                {
                    try
                    {
                        using (Stream st = StreamAccessOptimizer.WrapStream(obj.UpdateBinaryStream(attachID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
                        {
                            long totalLength = st.Length;
                            long currentPosition = 0;
                            byte[] readBuffer = new byte[blockLength];
                            int iterationCount = 1;
                            while (true)
                            {
                                // Cancellation is checked before each block, so at most one block
                                // is written after the flag is set.
                                if (progress.CancelRequested)
                                    break;

                                // Read may return fewer bytes than requested, so only the count
                                // actually read is written; zero marks the end of the data.
                                int readed = st.Read(readBuffer, 0, blockLength);
                                if (readed == 0)
                                    break;
                                currentPosition += readed;
                                fs.Write(readBuffer, 0, readed);
                                if (progress != null)
                                {
                                    // calculate position
                                    float scale = ((float)blockLength) / ((float)totalLength);
                                    // The position assumes every block is full. With totalLength
                                    // 102400 and blockLength 25600, scale is 0.25, and iterations
                                    // 1 to 4 report 25, 50, 75 and 100. Data smaller than one
                                    // block gives a value above 100, which is capped.
                                    float position = iterationCount * 100 * scale;
                                    progress.SetPosition(position >= 100 ? 100 : position);
                                    iterationCount++;
                                }
                            }
                        }
                    }
                    catch (DS.PropertyNotExist)
                    {
                        // cpn to PR_ATTACH_DATA_BIN convertion does not supported in 7.2, 
                        // source data already saved
                    }
                    finally
                    {
                        // Passing true flushes buffered bytes through to disk before the file is
                        // closed, including when PropertyNotExist was caught.
                        fs.Flush(true);
                    }
                }

                // A cancelled streamed download leaves a partial file, so it is deleted here;
                // Download sees the same flag and returns null.
                if (progress.CancelRequested)
                    File.Delete(filePathToSave);
            }
            else /* no data in attach */
            {
                // With neither inline data nor the recognised error, an empty file is still
                // created so the caller gets an existing path.
                using (FileStream fs = File.Create(filePathToSave))
                {
                    fs.Flush(true);
                }
            }

            return filePathToSave;
        }
    }
}
