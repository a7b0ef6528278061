/*
 * Turns a received XML message into a client Document. A memory loader processes the input file,
 * optionally extracting attachments into a Files folder beside it. The loader also writes an
 * intermediate XML, which is deserialized into a Header and then deleted. Acknowledgement messages
 * become a formatted status text. Other messages supply ID, annotation, registration data and
 * files, and each embedded signature is written to disk as a .p7s file next to the file it signs.
 * Cancellation is checked before loading, after processing and after parsing; a cancelled call
 * returns null.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.HeaderLoader;
using BrimeTro.Express;
using BrimeTro.XMLByMail;

#endregion

namespace BrimeTro.Express.Plugin {
    using Ack_type = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Ack_type;
    using Acknowledgement = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Acknowledgement;
    using AckResult = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.AckResult;
    using Header = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header;
    using DocTransfer = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.DocTransfer;
    using MsgType = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.MsgType;
    using RegNumber = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.RegNumber;
    using SignInfoForFile = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.SignInfoForFile;

    [ComVisible(false)]
    internal class XMLLoader : IXMLLoader {
        /// <summary>
        /// The suffix is appended to the full attachment name, so report.pdf gets its signature in
        /// report.pdf.p7s.
        /// </summary>
        public const String P7S_EXT = ".p7s";

        #region IXMLLoader Members

        /// <summary>
        /// Загрузить документ
        /// </summary>
        /// <param name="xmlFileName">xml - файл от Экспресса</param>
        /// <param name="extractFiles">Извлекать файлы</param>
        /// <param name="progress">Кольбэк для отображения хода выполнения</param>
        /// <returns>Документ</returns>
        [return : MarshalAs(UnmanagedType.Interface)]
        public IDocument LoadFromFile(String xmlFileName, Boolean extractFiles, IProgressCallback2 progress) {
            // Only progress is checked for null; it is consulted at each cancellation point below.
            if (progress == null) {
                throw new ArgumentNullException("progress");
            }

            if (progress.CancelRequested) {
                return null;
            }

            // When extractFiles is false, the loader is told not to extract, and no output folder
            // is set or created.
            var loader = new HeaderEcoMemoryLoader(xmlFileName) {DontExtractFiles = !extractFiles};

            // The folder path is computed either way, because the branch without extraction later
            // reads files already present there.
            String outFolder = Path.Combine(Path.GetDirectoryName(xmlFileName), "Files");
            if (extractFiles) {
                Directory.CreateDirectory(outFolder);
                loader.ResultFilesFolder = outFolder;
            }

            loader.Process();

            if (progress.CancelRequested) {
                // Cancelling after processing removes the intermediate XML; any files already
                // extracted stay in the folder.
                File.Delete(loader.ResultXMLFileName);
                return null;
            }

            String xml = loader.ResultXMLFileName;

            // The intermediate XML produced by the loader is deleted once it has been parsed,
            // whether or not parsing succeeded.
            Header hdr;
            try {
                hdr = Header.Deserialize(xml);
            } finally {
                File.Delete(xml);
            }

            if (progress.CancelRequested) {
                return null;
            }


            // Sender fields and message type are copied for both acknowledgements and documents;
            // the creation time is converted to local time.
            var newDoc = new Document {
                FromDepartmentID = hdr.from_department,
                FromOrganization = hdr.from_organization,
                FromOrgID = hdr.from_org_id,
                MsgCreationDate = hdr.time.ToLocalTime(),
                MsgID = hdr.msg_id,
                MessageType = hdr.msg_type
            };

            List<DocumentFile> docFiles = new List<DocumentFile>();

            // Acknowledgements fill only Content; they set no ID or registration data, and no
            // files are collected for them.
            if (newDoc.MessageType == MsgType.Acknowledgement) {
                Acknowledgement ack = hdr.Acknowledgement;
                if (ack == null) {
                    throw new ApplicationException(Resource.AckNodeEmpty);
                }

                Ack_type ackType = ack.ack_type;
                String ackMsg = ack.msg_id;
                String ackDisplayName = _GetAckDisplayName(ackType);

                String content = String.Empty;

                // An ack type not listed here leaves Content as an empty string.
                switch (ackType) {
                    case Ack_type.Delivered:
                    case Ack_type.Accepted:
                    case Ack_type.Closed:
                    case Ack_type.OBTELIXPortalSended:
                    case Ack_type.OBTELIXPortalAccepted:
                        content = String.Format(Resource.GenericAckContent, ackDisplayName, ackMsg);
                        break;
                    // Registered needs its own RegNumber node; a missing one throws rather than
                    // producing a partial text.
                    case Ack_type.Registered: {
                        RegNumber regNumber = ack.RegNumber;
                        if (regNumber == null) {
                            throw new ApplicationException(Resource.AckRegNumberNodeEmpty);
                        }
                        content = String.Format(Resource.DocumentRegistered, ackDisplayName, regNumber.Value,
                                                regNumber.regdate, ackMsg);
                        break;
                    }
                    case Ack_type.Rejected: {
                        // Only the first AckResult is used; with none present, the code stays 0
                        // and the text stays empty.
                        Int32 errorcode = 0;
                        String errortext = String.Empty;
                        AckResult[] ackResults = ack.AckResult;
                        if (ackResults != null && ackResults.Length > 0) {
                            AckResult ackResult = ackResults[0];
                            errorcode = ackResult.errorcode;
                            errortext = ackResult.errortext;
                        }
                        content = String.Format(Resource.DocumentRejected, ackDisplayName, errortext, ackMsg,
                                                errorcode);
                        break;
                    }
                }

                newDoc.Content = content;
            } else {
                Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Document XMLDocument = hdr.Document;
                if (XMLDocument == null) {
                    throw new ApplicationException(Resource.DocumentNodeEmpty);
                }

                newDoc.ID = XMLDocument.idnumber;
                newDoc.Content = XMLDocument.annotation;

                RegNumber regNumber = XMLDocument.RegNumber;
                // Without a RegNumber node, the document keeps its default registration number and
                // date.
                if (regNumber != null) {
                    newDoc.RegNumber = regNumber.Value;
                    newDoc.RegDate = regNumber.regdate;
                }
                DocTransfer[] docTransfers = XMLDocument.DocTransfer;
                // Attachments are listed from the transfer entries only when extraction was
                // requested and at least one entry exists.
                if (extractFiles && docTransfers != null && docTransfers.Length != 0) {
                    // Signature infos are keyed by DocTransfer_idnumber, the ID the sender gave
                    // each transfer; if two share an ID, the later one wins.
                    var signetsForFiles = new Dictionary<String, SignInfoForFile>();

                    if (hdr.Expansion != null && hdr.Expansion.StaticExpansion != null) {
                        SignInfoForFile[] infoForFiles = hdr.Expansion.StaticExpansion.DigitalSignatures;
                        if (infoForFiles != null) {
                            foreach (SignInfoForFile file in infoForFiles) {
                                signetsForFiles[file.DocTransfer_idnumber] = file;
                            }
                        }
                    }

                    for (int i = 0; i < docTransfers.Length; i++) {
                        DocTransfer dt = docTransfers[i];
                        // The description, not file_name, names the extracted file, and that name
                        // must resolve inside the output folder or the call throws.
                        String fileName = _CombineInsideFolder(outFolder, dt.description);
                        var docFile = new DocumentFile(fileName);
                        docFiles.Add(docFile);
                        SignInfoForFile signInfoForFile;
                        // A matching signature adds a second DocumentFile directly after its main
                        // file in the list.
                        if (signetsForFiles.TryGetValue(dt.idnumber, out signInfoForFile)) {
                            String pFileName = fileName+P7S_EXT;
                            _CreateDigitalSignFileOnDisk(pFileName, signInfoForFile);
                            var docSignature = new DocumentFile(pFileName);
                            docFiles.Add(docSignature);
                        }
                    }
                } else {
                    // When files are not extracted, or the document lists none, whatever is
                    // already in the output folder is taken; a missing folder yields no files.
                    var files = Directory.Exists(outFolder) ? Directory.EnumerateFiles(outFolder) : null;
                    if (files != null) {
                        foreach (var path in files) {
                            var docFile = new DocumentFile(path);
                            docFiles.Add(docFile);
                        }
                    }
                }
            }

            // Files is assigned only when something was found; otherwise it keeps its default.
            if (docFiles.Count > 0) {
                newDoc.Files = docFiles.ToArray();
            }

            return newDoc;
        }

        #endregion

        /// <summary>
        /// Maps an ack type to its resource text; types not listed keep the unknown text.
        /// </summary>
        private String _GetAckDisplayName(Ack_type ackType) {
            // ReSharper disable SwitchStatementMissingSomeCases
            String ackDisplayName = Resource.AckUnknown;
            switch (ackType) {
                case Ack_type.Delivered:
                    ackDisplayName = Resource.AckDelivered;
                    break;
                case Ack_type.Accepted:
                    ackDisplayName = Resource.AckAccepted;
                    break;
                case Ack_type.Registered:
                    ackDisplayName = Resource.AckRegistered;
                    break;
                case Ack_type.Rejected:
                    ackDisplayName = Resource.AckRejected;
                    break;
                case Ack_type.Closed:
                    ackDisplayName = Resource.AckClosed;
                    break;
                case Ack_type.OBTELIXPortalAccepted:
                    ackDisplayName = Resource.AckOBTELIXPortalAccepted;
                    break;
                case Ack_type.OBTELIXPortalSended:
                    ackDisplayName = Resource.AckOBTELIXPortalSended;
                    break;
            }
            // ReSharper restore SwitchStatementMissingSomeCases
            return ackDisplayName;
        }

        /// <summary>
        /// Returns the combined path unchanged, but only after checking that its full form starts
        /// with the full output folder plus a trailing separator. The separator stops a sibling
        /// such as Files2 from matching Files, and a name like ..\x.txt resolves outside the folder
        /// and throws. The comparison ignores case.
        /// </summary>
        private static String _CombineInsideFolder(String folder, String name) {
            String combined = Path.Combine(folder, name);
            String baseFolder = Path.GetFullPath(folder)
                                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) +
                                Path.DirectorySeparatorChar;
            String fullPath = Path.GetFullPath(combined);
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase)) {
                throw new ApplicationException("Invalid file name in document: " + name);
            }
            return combined;
        }

        [FileIOPermission(SecurityAction.Demand, AllFiles = FileIOPermissionAccess.Write)]
        private void _CreateDigitalSignFileOnDisk(String signFileName, SignInfoForFile sign) {
            // File.Create overwrites an existing file of that name; with no signature bytes, the
            // file is still created, empty.
            using (FileStream fs = System.IO.File.Create(signFileName)) {
                // написать цифровые кирпичики цифровой подписи
                if (sign.SignData != null && sign.SignData.Length > 0) {
                    fs.Write(sign.SignData, 0, sign.SignData.Length);
                }

                fs.Flush();
            }
        }
    }
}
