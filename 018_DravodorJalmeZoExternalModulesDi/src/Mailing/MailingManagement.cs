/*
 * Builds a new mail message from a document and adds the document's attachments together with
 * their digital signatures. The message itself comes from the Business logic module. The default
 * signature provider's two storage settings, read once per instance and cached, then choose the
 * mode, and detached storage takes precedence. In detached mode, signed attachments are exported
 * with their signature files through a temp folder and added back as plain attachments. In
 * single-file mode, each signed attachment is replaced by its single-package signature object.
 * Unsigned attachments are copied in both modes, and when neither setting is on, this class adds
 * no attachments.
 */
using System;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System.IO;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Mailing
{
    /// <summary>
    /// Wraps a user session. Every object read and write here goes through that session's object
    /// data manager, and other modules are reached through its external modules manager.
    /// </summary>
    public class MailingManagement : DisposableMarshalByRefObject, IMailingManagement
    {
        private ApplicationServer.ISession _UserSession;

        /// <summary>
        /// Copy buffer of 256 KiB (262144 bytes), used when single-package signature exports are
        /// written to disk.
        /// </summary>
        private const int _BUFF_SIZE = 1024 * 256;


        public MailingManagement(ApplicationServer.ISession userSession)
        {
            _UserSession = userSession;
        }

        #region IMailMananegment Members

        /// <summary>
        /// Passed as the exclusion list to every CopyObject call in this class when an attachment
        /// is copied unchanged into the new message. The hex tags are parsed from strings once,
        /// when this static array is initialized.
        /// </summary>
        public static readonly DS.TPropertyTag[] _ExludeAttachTags = new DS.TPropertyTag[]{
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectSize,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag,
                Attachment.PR_ATTACH_LONG_PATHNAME,
                ApplicationServer.Converters.PropertyTag.FromString("0x613E001E"),
                ApplicationServer.Converters.PropertyTag.FromString("0xC3000102"),
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments.AttachedFileExtender.Attributes.MainAttachment.Tag,
                ApplicationServer.Converters.PropertyTag.FromString("0x2EDF000B") // Tag - Type : 0xB, Id : 0x2EDF
            };

        /// <summary>
        /// The Business logic module interface is disposed as soon as the message exists, and the
        /// second argument of CreateNewMessage is always false here. If both settings are true,
        /// only the detached path runs; if neither is true, nothing is attached by this class.
        /// </summary>
        public DS.OID CreateNewMessageWithSignedFiles(DS.OID documentOID) 
        {
            DS.OID newMailOID = ApplicationServer.Converters.OID.Unspecified;
            using (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement iMailingManagement =
                 (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement)_UserSession.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement).FullName)) {

                newMailOID = iMailingManagement.CreateNewMessage(documentOID, false);
            }

            if (_AllowedDetachedFileSignature == true)
                _AttachDigitalSignaturesSeparate(documentOID, newMailOID);
            else if(_AllowedSingleFileSignature == true)
                _AttachDigitalSignatures(documentOID, newMailOID);

            return newMailOID;
        }

        /// <summary>
        /// Attachments that carry a signature list are not copied. Instead, their signature IDs are
        /// pooled across all attachments and exported together, while attachments without a list
        /// are copied unchanged. Every file the export leaves in the temp folder then becomes a new
        /// attachment whose names and extension come from the file name.
        /// </summary>
        private void _AttachDigitalSignaturesSeparate(DS.OID documentOID, DS.OID newMailOID)
        {
            var attachments = _GetAttachemnts(documentOID);
            if (attachments == null || attachments.Length == 0)
                return;

            var allSignatures = new List<DS.OID>();
            for (int i = 0; i < attachments.Length; i++)
            {
                var sigp = _UserSession.ObjectDataManager.GetProperties(attachments[i], new DS.TPropertyTag[]{
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectDigitalSignatures});
                // The value is used only when the returned property has the requested tag. Any
                // other answer counts as unsigned and leads to a plain copy.
                if (sigp != null && sigp.Length > 0 && sigp[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectDigitalSignatures))
                    allSignatures.AddRange(sigp[0].Value.GetMVoidVal());
                else
                    _UserSession.ObjectDataManager.CopyObject(attachments[i], newMailOID, Message.PR_MESSAGE_ATTACHMENTS, _ExludeAttachTags);
            }

            if (allSignatures.Count > 0)
            {
                // The finally block deletes the folder and its contents even when the export or
                // the attachment creation fails.
                var tempFolder = TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "ECP");
                try
                {

                // Passing false selects the export manager path, which writes data files and
                // signature files side by side into the folder.
                _ExtractSignatures(allSignatures.ToArray(), tempFolder, false);

                // Files are taken in whatever order the file system lists them. A signature file
                // name repeated by the export replaces the earlier file, so it becomes only one
                // attachment.
                var extractedFiles = Directory.GetFiles(tempFolder);

                if (extractedFiles != null && extractedFiles.Length > 0)
                    foreach (var extractedFile in extractedFiles)
                    {
                        var props = new List<DS.ObjectProperty>();
                        props.Add(ObjectPropertyBuilder.Create(Attachment.CategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                        var fileName = Path.GetFileName(extractedFile);
                        props.Add(ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_FILENAME));
                        props.Add(ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_FILENAME));
                        props.Add(ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
                        props.Add(ObjectPropertyBuilder.Create(1, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD));
                        // Path.GetExtension keeps the leading dot, for example ".pdf" for
                        // "report.pdf", and gives an empty string for a name without an extension.
                        props.Add(ObjectPropertyBuilder.Create(Path.GetExtension(fileName), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_EXTENSION));

                        var attachID = _UserSession.ObjectDataManager.CreateObject(newMailOID, Message.PR_MESSAGE_ATTACHMENTS, props.ToArray());

                        // The attachment object is created first, and its body is then streamed
                        // from the file into a newly created binary property.
                        using (var binStream = _UserSession.ObjectDataManager.UpdateBinaryStream(attachID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
                        using (var sourceStream = File.OpenRead(extractedFile))
                            TemplateLibrary.StreamCopy.Copy(sourceStream, binStream);
                    }
                }
                finally
                {
                    Directory.Delete(tempFolder, true);
                }
            }
        }

        /// <summary>
        /// Writes signed data and signature files into destinationFolder. In single-package mode,
        /// each signature gets its own module interface, which must receive BeginExport before its
        /// name and stream are read. Otherwise, one export manager call handles all signatures, and
        /// its result holds parallel arrays: FileIDs with FileNames, and SignatureFileNames with
        /// Signatures.
        /// </summary>
        private void _ExtractSignatures(DS.OID[] digitalSignatures, string destinationFolder, bool singlePackage)
        {
            if (singlePackage == true)
                for (int i = 0; i < digitalSignatures.Length; i++)
                    using (Dravodor.JalmeZo.ExternalModules.DigitalSignature.IDigitalSignatureSinglePackageExport iDigitalSignatureSinglePackageExport = (Dravodor.JalmeZo.ExternalModules.DigitalSignature.IDigitalSignatureSinglePackageExport)_UserSession.ExternalModulesManager.GetExternalModuleInterface("Digital signature", typeof(Dravodor.JalmeZo.ExternalModules.DigitalSignature.IDigitalSignatureSinglePackageExport).FullName))
                    {
                        iDigitalSignatureSinglePackageExport.BeginExport(digitalSignatures[i]);


                        var signFileName = iDigitalSignatureSinglePackageExport.GetSignatureFileName();
                        var signFileNameUnique = iDigitalSignatureSinglePackageExport.GetSignatureFileNameUnique();

                        // If the plain signature file name is already taken, the unique name is
                        // used instead. There is no further fallback, and File.Create overwrites
                        // any existing file with the unique name.
                        var targetSignFile = System.IO.Path.Combine(destinationFolder, signFileName);
                        if (System.IO.File.Exists(targetSignFile))
                            targetSignFile = System.IO.Path.Combine(destinationFolder, signFileNameUnique);

                        using (FileStream writeStreamEx = System.IO.File.Create(targetSignFile))
                        {
                            // The download stream is wrapped and copied in 256 KiB chunks, and the
                            // flush happens before the file stream is closed.
                            using (Stream readStreamEx = ApplicationServer.IO.StreamAccessOptimizer.WrapStream(iDigitalSignatureSinglePackageExport.GetSignatureStreamForDownload()))
                                ApplicationServer.Converters.StreamCopy.Perform(readStreamEx, writeStreamEx, _BUFF_SIZE);
                            writeStreamEx.Flush();
                        }
                    }
            else
                using (Dravodor.JalmeZo.ExternalModules.DigitalSignature.IDigitalSignatureExportManager iDigitalSignatureExportManager = (Dravodor.JalmeZo.ExternalModules.DigitalSignature.IDigitalSignatureExportManager)_UserSession.ExternalModulesManager.GetExternalModuleInterface("Digital signature", typeof(Dravodor.JalmeZo.ExternalModules.DigitalSignature.IDigitalSignatureExportManager).FullName))
                {
                    var exportSignInfo = iDigitalSignatureExportManager.ExportSignatures(digitalSignatures);
                    var fileIDs = exportSignInfo.FileIDs;
                    // When FileIDs is null, no data files are written, but the signature files
                    // below are still written.
                    if (exportSignInfo.FileIDs != null)
                    {
                        var originalFileNames = exportSignInfo.FileNames;
                        for (int i = 0; i < fileIDs.Length; i++)
                        {
                            var fileName = originalFileNames[i];
                            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.Attach.DownloadAttach(_UserSession, fileIDs[i], destinationFolder, fileName, 0);
                        }
                    }

                    var sigFileNames = exportSignInfo.SignatureFileNames;
                    var signatures = exportSignInfo.Signatures;

                    // Each signature is written under its matching name. SignatureFileNames drives
                    // the loop, so Signatures must be at least as long.
                    for (int i = 0; i < sigFileNames.Length; i++)
                    {
                        var singature = signatures[i];
                        System.IO.File.WriteAllBytes(Path.Combine(destinationFolder, sigFileNames[i]), singature);
                    }
                }
        }

        /// <summary>
        /// For each attachment with a signature list, looks for a signature object in the
        /// single-file signature category. If one is found, the attachment is not copied; a new
        /// attachment is built from that signature object instead, named after its long file name
        /// and holding its stored signature as the body. Attachments without such a signature, or
        /// without a signature list, are copied unchanged.
        /// </summary>
        private void _AttachDigitalSignatures(DS.OID documentOID, DS.OID newMailOID)
        {
            var attachments = _GetAttachemnts(documentOID);
            if (attachments == null || attachments.Length == 0)
                return;

            for (int i = 0; i < attachments.Length; i++)
            {
                DS.OID signID = ApplicationServer.Converters.OID.Unspecified;

                var sigp = _UserSession.ObjectDataManager.GetProperties(attachments[i], new DS.TPropertyTag[]{
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectDigitalSignatures});
                if (sigp != null && sigp.Length > 0 && sigp[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectDigitalSignatures)) 
                {
                    DS.OID[] signatures = sigp[0].Value.GetMVoidVal();

                    var categories = _UserSession.ObjectDataManager.GetProperties(
                        signatures, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });

                    // The category results are used only when there is one result per signature.
                    // Otherwise no signature is chosen and the attachment is copied.
                    if (categories != null && categories.Length == signatures.Length)
                    {
                        // All signatures are checked, and the last one in the single-file category
                        // wins. For example, with matches at positions 0 and 2, the one at
                        // position 2 is used.
                        for (int o = 0; o < signatures.Length; o++)
                            if (categories != null && categories.Length > 0 && categories[o][0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID)
                                && categories[o][0].Value.GetoidVal().IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Categories.SingleFileObjectDigitialSignature))
                            {
                                signID = signatures[o];
                            }
                    }

                    if (signID.IsEmptyOrUnspecified())
                    {
                        _UserSession.ObjectDataManager.CopyObject(attachments[i], newMailOID, Message.PR_MESSAGE_ATTACHMENTS, _ExludeAttachTags);
                        continue;
                    }
                    else  //dodatak za rucni attach digitalnih signova
                    {
                        // If the signature object has no long file name, the loop moves on without
                        // adding anything for this attachment, neither a copy nor a signature
                        // attachment.
                        var coppiedSigProps = _UserSession.ObjectDataManager.GetProperties(signID, new DS.TPropertyTag[]
                        {
                             Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME
                        });

                        if (coppiedSigProps != null && coppiedSigProps.Length > 0 && coppiedSigProps[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME))
                        {
                            string fileName = coppiedSigProps[0].Value.GetstrVal();

                            var props = new List<DS.ObjectProperty>();
                            props.Add(ObjectPropertyBuilder.Create(Attachment.CategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                            props.Add(ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_LONG_FILENAME));
                            props.Add(ObjectPropertyBuilder.Create(fileName, Attachment.PR_ATTACH_FILENAME));
                            props.Add(ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
                            props.Add(ObjectPropertyBuilder.Create(1, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD));
                            props.Add(ObjectPropertyBuilder.Create(Path.GetExtension(fileName), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_EXTENSION));

                            var sourceSigProps = _UserSession.ObjectDataManager.GetProperties(signID, new DS.TPropertyTag[] {
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag
                            });

                            // When the signature bytes come back inline, they are set as the
                            // attachment body when the attachment is created.
                            if (sourceSigProps != null && sourceSigProps.Length > 0 && sourceSigProps[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag))
                                props.Add(ObjectPropertyBuilder.Create(sourceSigProps[0].Value.GetbinVal(), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN));

                            var attachID = _UserSession.ObjectDataManager.CreateObject(newMailOID, Message.PR_MESSAGE_ATTACHMENTS, props.ToArray());

                            // When the property instead comes back in the form tested here, the
                            // body is streamed from the signature object into the new attachment
                            // in 128 KiB (131072-byte) chunks. The target length is then set to
                            // the source length.
                            if (sourceSigProps[0].Value.Discriminator == 10 && sourceSigProps[0].Value.GetlErr() == -2147220731)
                                using (var sourceStream = _UserSession.ObjectDataManager.UpdateBinaryStream(signID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag, BinaryStreamAccessMode.Read))
                                using (var streamEx = _UserSession.ObjectDataManager.UpdateBinaryStream(attachID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
                                {
                                    Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(sourceStream, streamEx, 1024 * 128);
                                    streamEx.SetLength(sourceStream.Length);
                                }
                        }
                    }
                }
                else
                    _UserSession.ObjectDataManager.CopyObject(attachments[i], newMailOID, Message.PR_MESSAGE_ATTACHMENTS, _ExludeAttachTags);
            }
        }

        /// <summary>
        /// Returns null when the document has no attachment children, and an empty array when the
        /// property results don't line up with them; callers treat both as nothing to do. An
        /// attachment is kept only if it has a file name, is not hidden, and is not one of the
        /// fixed names checked below.
        /// </summary>
        private DS.OID[] _GetAttachemnts(DS.OID documentOID)
        {
            var attachIDs = new List<DS.OID>();

            var files = _UserSession.ObjectDataManager.GetChildren(new DS.OID[] { documentOID }, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS }, default(DS.TableRestriction), true, true);
            if (files == null || files.Length == 0)
                return null;

            // Properties come back per attachment in request order: short file name, long file
            // name, hidden flag. An entry is considered only when all three slots are present.
            var attachProps = _UserSession.ObjectDataManager.GetProperties(files, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME, ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN });
            if (attachProps != null && attachProps.Length == files.Length)
            {
                for (int i = 0; i < files.Length; i++)
                    if (attachProps[i] != null && attachProps[i].Length == 3)
                    {
                        string fileName = string.Empty;

                        // The short file name wins. The long one is used only when the short one's
                        // tag did not come back, for example for an attachment that has only a
                        // long name such as "Report final.docx".
                        if (attachProps[i][0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME))
                            fileName = attachProps[i][0].Value.GetstrVal();
                        else if (attachProps[i][1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME))
                            fileName = attachProps[i][1].Value.GetstrVal();

                        if (!string.IsNullOrEmpty(fileName))
                        {
                            bool ishidden = false;

                            if (attachProps[i][2].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN))
                                ishidden = attachProps[i][2].Value.GetbVal();

                            // Names are compared ignoring case, so "SMIME.P7S" is excluded as well
                            // as "smime.p7s". An attachment whose hidden flag did not come back
                            // counts as visible.
                            if (!ishidden && string.Compare(fileName, "smime.p7s", StringComparison.OrdinalIgnoreCase) != 0
                                       && string.Compare(fileName, "smime.p7m", StringComparison.OrdinalIgnoreCase) != 0
                                       && string.Compare(fileName, "DravodorPGPSignature.txt", StringComparison.OrdinalIgnoreCase) != 0
                                 && string.Compare(fileName, "original.eml", StringComparison.OrdinalIgnoreCase) != 0
                                 && string.Compare(fileName, "original.fpk", StringComparison.OrdinalIgnoreCase) != 0)
                                attachIDs.Add(files[i]);
                        }
                    }
            }

            return attachIDs.ToArray();
        }

        /// <summary>
        /// Null means not loaded yet. Both flags are filled together by _LoadDigitalSignatureProps
        /// and then cached for the life of the instance.
        /// </summary>
        private bool? __AllowedDetachedFileSignature;

        private bool? __AllowedSingleFileSignature;

        /// <summary>
        /// Reads the default provider from the providers dictionary, then reads that provider's
        /// single-package and separate-file settings. If the dictionary returns nothing at all, the
        /// flags stay null, the getters return false, and the next access tries the load again.
        /// </summary>
        private void _LoadDigitalSignatureProps()
        {
            if ((__AllowedDetachedFileSignature == null || __AllowedSingleFileSignature == null))
            {
                var appProps = _UserSession.ObjectDataManager.GetProperties(ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Objects.ProvidersDictionary, new DS.TPropertyTag[]{
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.DefaultProvider});
                if (appProps != null && appProps.Length > 0)
                {
                    if (appProps[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.DefaultProvider))
                    {
                        DS.OID providerOID = appProps[0].Value.GetoidVal();

                        var providerProps = _UserSession.ObjectDataManager.GetProperties(providerOID, new DS.TPropertyTag[]{
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.StoreSignedFileAsSinglePackage,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.StoreFileSignatureInSeparateFile});

                        // Both flags start at false once the default provider tag has come back,
                        // so a setting that is missing, or returned under another tag, reads as
                        // false.
                        __AllowedSingleFileSignature = false;
                        __AllowedDetachedFileSignature = false;

                        if (providerProps != null && providerProps.Length == 2)
                        {
                            if (providerProps[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.StoreSignedFileAsSinglePackage))
                                __AllowedSingleFileSignature = providerProps[0].Value.GetbVal();

                            if (providerProps[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.StoreFileSignatureInSeparateFile))
                                __AllowedDetachedFileSignature = providerProps[1].Value.GetbVal();
                        }
                    }
                    else
                    {
                        __AllowedSingleFileSignature = false;
                        __AllowedDetachedFileSignature = false;
                    }
                }

            }
        }

        /// <summary>
        /// Each access triggers the load, which does nothing once both flags are cached; a flag
        /// that is still null reads as false.
        /// </summary>
        private bool _AllowedDetachedFileSignature
        {
            get
            {
                _LoadDigitalSignatureProps();
                if (__AllowedDetachedFileSignature == null)
                    return false;
                return __AllowedDetachedFileSignature.Value;
            }
        }

        /// <summary>
        /// Works like the detached getter, but for the single-package setting.
        /// </summary>
        private bool _AllowedSingleFileSignature
        {
            get
            {
                _LoadDigitalSignatureProps();
                if (__AllowedSingleFileSignature == null)
                    return false;
                return __AllowedSingleFileSignature.Value;
            }
        }

        #endregion
    }
}
