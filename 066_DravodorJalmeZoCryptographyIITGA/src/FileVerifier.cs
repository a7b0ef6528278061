/*
 * Verifies a signed file package by copying it into a new temporary directory, letting the signing
 * library check and unwrap it there, and then matching the unwrapped content against the stored
 * attachment. VerifyFile initializes the library, isolates the copy and hands it to
 * _UnpackAndVerifyFilePackage. That method peels nested .p7s layers recursively and appends each
 * layer's signature info to the caller's list until it reaches a payload that is not .p7s. The
 * payload's name must match the attachment's long-filename property, and its bytes must match the
 * attachment's binary stream. A name or content mismatch throws; false comes back only when the
 * library returns an error code.
 */
namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using String = System.String;
    using Dravodor.TemplateLibrary.IO;

    internal class FileVerifier : InitializeEUSignCP
    {
        /// <summary>
        /// Session through which the attachment's filename property and binary body are read by
        /// OID; set once in the constructor.
        /// </summary>
        private ISession _Session;

        public FileVerifier(ISession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Returns true only when every signature layer verified and the final content matched.
        /// signInfo gains one entry per verified layer, outermost first, and must not be null
        /// because entries are added to it.
        /// </summary>
        public Boolean VerifyFile(DS.OID fileID, String packageFileName, List<EUSignCP.IEUSignCP.EU_SIGN_INFO> signInfo)
        {
            // Library initialization is skipped when the library reports it is already
            // initialized, so calling this on every verification is harmless.
            InitializeLibrary();

            // Для того, что бы не затирались другие файлы, помещаемые в одну папку
            // с файлом электронной подписи, создаем временную папку, в которой будут
            // помещены пользовательский файл для валидации и файл электронной подписи
            using (TempDir tempDir = new TempDir())
            {
                String path = tempDir.TempDirectory;
                // Only the bare file name is kept so that the copy lands inside the temp
                // directory, e.g. "C:\in\doc.pdf.p7s" becomes "<temp>\doc.pdf.p7s".
                String userFileName = Path.GetFileName(packageFileName);
                userFileName = Path.Combine(path, userFileName);//path from temp dir
                File.Copy(packageFileName, userFileName);
                // The return sits inside the using block, so the temp directory object is disposed
                // only after the whole recursive verification, including the content comparison,
                // has finished.
                return _UnpackAndVerifyFilePackage(fileID, userFileName, signInfo);
            }
        }

        private Boolean _UnpackAndVerifyFilePackage(DS.OID fileID, String packageFileName, List<EUSignCP.IEUSignCP.EU_SIGN_INFO> signInfo)
        {
            const Int32 EU_ERROR_NONE = 0;
            Boolean verifyResult = false;

            // The unwrapped output goes next to the package, named without its last extension:
            // "doc.pdf.p7s" yields "doc.pdf", while "doc.pdf.p7s.p7s" yields "doc.pdf.p7s" and so
            // triggers another pass.
            String unvrapFileName = Path.GetFileNameWithoutExtension(packageFileName);
            String unvrapedFilePath = Path.Combine(Path.GetDirectoryName(packageFileName), unvrapFileName);

            EUSignCP.IEUSignCP.EU_SIGN_INFO packageInfo;
            // The library writes the signed content to unvrapedFilePath and returns the signer
            // details in packageInfo.
            Int32 err = EUSignCP.IEUSignCP.VerifyFile(packageFileName, unvrapedFilePath, out packageInfo);
            // Any non-zero code makes this layer return false without adding signature info.
            if (err == EU_ERROR_NONE)
            {
                // Info is added before the inner checks, so outer layers remain in the list even
                // when an inner layer fails or throws.
                signInfo.Add(packageInfo);
                verifyResult = true;

                //проверка файла вложения, который может представлять собой окремий контейнер с подписью
                if (String.Compare(Path.GetExtension(unvrapedFilePath), ".p7s", true) == 0)
                {
                    // This layer's true is replaced by the inner result, so the overall result is
                    // true only if every nested layer verifies.
                    verifyResult = _UnpackAndVerifyFilePackage(fileID, unvrapedFilePath, signInfo);
                }
                else
                {
                    ObjectProperty[] propertys = _Session.ObjectDataManager.GetProperties(fileID, Attachment.PR_ATTACH_LONG_FILENAME);
                    if (propertys == null)
                    {
                        throw new ApplicationException(String.Format(Resources.FileNotExists, fileID.ToStringRepresentation()));
                    }
                    // Only the first returned property is examined; it must carry the requested
                    // tag, otherwise the attachment is treated as having no name.
                    if (!propertys[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                    {
                        throw new ApplicationException(String.Format(Resources.AttachNameNotFound, fileID.ToStringRepresentation()));
                    }
                    String fileName = propertys[0].Value.GetstrVal();
                    String unvrapedFileName = Path.GetFileName(unvrapedFilePath); 
                    // The comparison ignores case, so "Doc.PDF" inside the signature matches a
                    // stored "doc.pdf".
                    if (String.Compare(fileName, unvrapedFileName, true) != 0)
                    {
                        throw new CryptographyException(String.Format(Resources.FileNameSignedNotEquals, fileName, unvrapedFileName));
                    }
                    // Even with matching names, the signed bytes must equal the stored attachment
                    // body byte for byte.
                    if (!_CompareBinaryFileBody(fileID, unvrapedFilePath))
                    {
                        throw new CryptographyException(Resources.FileContentSignedNotEquals);
                    }
                }
            }
            return verifyResult;
        }

        /// <summary>
        /// Returns true only when both streams have the same length and identical bytes; both
        /// streams are disposed on every exit path by the using blocks.
        /// </summary>
        private Boolean _CompareBinaryFileBody(DS.OID fileID, String fileForCompare)
        {
            Boolean result = true;
            // Blocks are 131072 bytes (128 × 1024).
            Int32 bufferSize = 128 * 1024;
            using (Stream attachBodyStream = _Session.ObjectDataManager.UpdateBinaryStream(fileID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read).WrapStream())
            {
                using (Stream unvrapedFileStream = File.OpenRead(fileForCompare))
                {
                    //и вычитываем обьект целиком))
                    Byte[] buffer1 = new Byte[bufferSize];
                    Byte[] buffer2 = new Byte[bufferSize];
                    Int32 readed1 = 0;
                    Int32 readed2 = 0;
                    // The loop ends when both reads return 0 in the same pass. A 300000-byte pair
                    // is read as 131072, 131072 and 37856 bytes, then 0 and 0.
                    do
                    {
                        readed1 = _ReadBlock(attachBodyStream, buffer1, bufferSize);
                        readed2 = _ReadBlock(unvrapedFileStream, buffer2, bufferSize);
                        // Unequal read counts are treated as a mismatch, which also catches
                        // different lengths; each block is read until full or until the
                        // stream ends.
                        if (readed1 != readed2)
                        {
                            result = false;
                            break;
                        }
                        for (Int32 i = 0; i < readed1; i++)
                        {
                            if (buffer1[i] != buffer2[i])
                            {
                                result = false;
                                // Returning from inside the using blocks still disposes both
                                // streams.
                                return result;
                            }
                        }
                        //пока есть данные во вложении - продолжаем процесс сравнения
                    } while (readed1 > 0);
                }
            }
            return result;
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so it is called repeatedly until count
        /// bytes are collected or it returns 0. The total is below count only at the end of the
        /// stream, and 0 once the stream is exhausted.
        /// </summary>
        private static Int32 _ReadBlock(Stream stream, Byte[] buffer, Int32 count)
        {
            Int32 total = 0;
            Int32 read;
            while (total < count && (read = stream.Read(buffer, total, count - total)) > 0)
            {
                total += read;
            }
            return total;
        }
    }
}
