/*
 * Defines the XML message model exchanged with SEV and the code that fills it from stored objects.
 * Header is the root. It reads and writes whole messages through one shared XmlSerializer, and
 * after reading it cleans the file names in the DocTransfer entries. Document builds its
 * DocTransfer list from attachment objects, chosen either by digital signature records or from the
 * document's own attachments filtered by signature author, and it appends one SignInfoForFile per
 * signature to the caller's Expansion. Each DocTransfer idnumber is the attachment's OID string,
 * and SignInfoForFile.DocTransfer_idnumber carries the same string, which is how
 * Header.CreateDigitalSignatureRecordForFile pairs signatures with files. Setting Confident or
 * urgent also updates the properties used when the document object is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;

using DS;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using OMTPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using AttachmentExt = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.AttachmentExt;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV {
	/// <remarks />
	[System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [Serializable()]
    public class Header : Header_Base
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to build Header instances during
        /// Deserialize.
        /// </summary>
        public Header() { }
        /// <summary>
        /// Fills only the sender identification fields; the message parts and msg_type stay at
        /// their defaults until they are set.
        /// </summary>
        public Header(string fromOrgID, string fromOrganization, string fromSystemID)
        {
            this.from_org_id = fromOrgID;
            this.from_organization = fromOrganization;
            this.from_sys_id = fromSystemID;
        }
		
        /// <summary>
        /// Left out of the XML, so it exists only in the running process and is never restored by
        /// Deserialize.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string TempFolder { get; set; }

		/// <remarks/>
        public Document Document { get; set; }
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("Task", IsNullable=false)]
        public Task[] TaskList { get; set; }
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("Folder", IsNullable=false)]
        public Folder[] AddDocuments { get; set; }
		
		/// <remarks/>
        public Expansion Expansion { get; set; }
		
		/// <remarks/>
        public Acknowledgement Acknowledgement { get; set; }
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public MsgType msg_type { get; set; }

        /// <summary>
        /// Opens the file read-only and lets the shared serializer build the message, then strips
        /// invalid file-name characters from its DocTransfer entries; the file is closed whether
        /// the method returns or throws.
        /// </summary>
        public static Header Deserialize(string fileName)
        {
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
            {
                Header message = (Header)_Serializer.Deserialize(stream);
                _ValidateFileNamesForInvalidChars(message);
                return message;
            }
        }

        /// <summary>
        /// Works like the file overload, but the caller owns sourceStream: it is read from its
        /// current position and left open.
        /// </summary>
        public static Header Deserialize(Stream sourceStream)
        {
            Header message = (Header)_Serializer.Deserialize(sourceStream);
            _ValidateFileNamesForInvalidChars(message);
            return message;
        }

        /// <summary>
        /// Rewrites description and file_name in place for every non-null DocTransfer in Document,
        /// removing characters that are invalid in file names so that later code can use them as
        /// file names. A message without Document or without DocTransfer entries is left unchanged,
        /// and null or empty values are skipped.
        /// </summary>
        private static void _ValidateFileNamesForInvalidChars(Header msg)
        {
            Document doc = msg.Document;
            if (doc == null) return;

            DocTransfer[] filesList = doc.DocTransfer;
            if (filesList == null || filesList.Length == 0) return;

            foreach (DocTransfer file in filesList)
            {
                if (file == null) continue;
                if (!string.IsNullOrEmpty(file.description))
                {
                    file.description = TemplateLibrary.IO.InvalidFileNameCharsRemover.RemoveInvalidFileNameCharacters(file.description);
                }
                if (!string.IsNullOrEmpty(file.file_name))
                {
                    file.file_name = TemplateLibrary.IO.InvalidFileNameCharsRemover.RemoveInvalidFileNameCharacters(file.file_name);
                }
            }
        }

        public void Serialize(TextWriter destinationStream)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd namespace declarations to the root element.
            namespaces.Add("", "");
            _Serializer.Serialize(destinationStream, this, namespaces);
        }

        public void Serialize(string destXMLFileName)
        {
            // The true argument makes UTF8Encoding write a byte order mark, and passing false for
            // append means an existing file is overwritten.
            using (StreamWriter fileStream = new StreamWriter(destXMLFileName, false, new System.Text.UTF8Encoding(true))) //encoding - else sev complains
            {
                Serialize(fileStream);
            }
        }

        /// <summary>
        /// Creates one signature record for fileID from each SignInfoForFile whose
        /// DocTransfer_idnumber equals the file's idnumber, and returns the new OIDs. For example,
        /// with signatures tied to idnumbers A, B and A and a file whose idnumber is A, two records
        /// are created and a two-element array is returned. It returns null when there are no
        /// signatures, when fileXMLRecord is null or has a blank idnumber, or when nothing matches.
        /// </summary>
        internal DS.OID[] CreateDigitalSignatureRecordForFile(IObjectDataManager obj, DS.OID fileID, DocTransfer fileXMLRecord)
        {
            if (Expansion == null || Expansion.StaticExpansion == null || Expansion.StaticExpansion.DigitalSignatures == null ||
                Expansion.StaticExpansion.DigitalSignatures.Length == 0 || fileXMLRecord == null || string.IsNullOrWhiteSpace(fileXMLRecord.idnumber))
                return null;
            DS.OID[] newFileSignRecords = null;
            List<DS.OID> signRecordsList = new List<DS.OID>();
            foreach (SignInfoForFile sifData in Expansion.StaticExpansion.DigitalSignatures)
            {
                // Null entries and entries without an idnumber can never match, so they are
                // skipped and create no records.
                if (null == sifData || string.IsNullOrWhiteSpace(sifData.DocTransfer_idnumber) || fileXMLRecord.idnumber != sifData.DocTransfer_idnumber)
                    continue;

                DS.OID recID = sifData.CreateDigitalSignatureRecordForFile(obj, fileID, fileXMLRecord.description);
                signRecordsList.Add(recID);
            }

            if (signRecordsList.Count > 0)
                newFileSignRecords = signRecordsList.ToArray();
            return newFileSignRecords;
        }

        /// <summary>
        /// A single serializer is built for the type and shared by every Deserialize and Serialize
        /// call, which avoids the cost of constructing XmlSerializer each time.
        /// </summary>
        private static XmlSerializer _Serializer = new XmlSerializer(typeof(Header));
    }

    /// <summary>
    /// The document part of a message. Besides the serialized fields it carries two settings that
    /// live only in the process, TempFolder and AddFilesWithoutBody, which change how _AddFiles
    /// stores file bodies.
    /// </summary>
    [DesignerCategory("code")]
    [Serializable()]
    public class Document : BaseDocument
    {
        [XmlIgnore]
        public string TempFolder { get; set; }

        [XmlIgnore]
        public bool AddFilesWithoutBody { get; set; }

        /// <summary>
        /// Puts into DocTransfer the files that own the given signature records, and adds exactly
        /// those records to expansionData. Every record must belong to the digital signature
        /// category and every parent must be an attachment; otherwise ArgumentException is thrown
        /// before anything changes. A null or empty record list is rejected with
        /// ArgumentNullException. digitalSignNotRequired is used only on the author-based path,
        /// which is not taken here because the map built below is never empty.
        /// </summary>
        public void AddFilesBySignatureRecords(IObjectDataManager obj,
                                               DS.OID documentID,
                                               DS.OID[] digitalSignatureRecordIDs,
                                               Expansion expansionData,
                                               bool digitalSignNotRequired)
        {
            if (null == obj)
                throw new ArgumentNullException("obj");
            if (digitalSignatureRecordIDs == null || digitalSignatureRecordIDs.Length == 0)
                throw new ArgumentNullException("digitalSignatureRecordIDs");

            var cm = obj.CategoriesManager;

            //проверить тип записей
            DS.OID[] cats = cm.GetObjectsCategory(digitalSignatureRecordIDs);
            // Both arrays line up with digitalSignatureRecordIDs, so index i of isDigitalSignRec
            // answers for record i; the check accepts the signature category itself or any
            // category inherited from it.
            bool[] isDigitalSignRec = cm.IsOrInheritedFrom(cats, DS.OIDExtensions.CreateArray(DigitalSignature.Category.OID, digitalSignatureRecordIDs.Length));
            for (int i = 0; i < digitalSignatureRecordIDs.Length; i++)
            {
                if (false == isDigitalSignRec[i])
                    throw new ArgumentException("Object " + DS.OIDExtensions.ToStringRepresentation(digitalSignatureRecordIDs[i]) + " is not a digital signature record: category " +
                        DS.OIDExtensions.ToStringRepresentation(cats[i]));
            }

            //получить список файлов
            DS.OID[] fileIDs = obj.AccessControlManager.GetParents(digitalSignatureRecordIDs);
            //убратьповторы
            Dictionary<DS.OID, OIDSet> fileToSignatureRecords = new Dictionary<DS.OID, OIDSet>(OID.EqualityComparer.Instance);
            // Groups records by parent file and relies on GetParents returning parents in the same
            // order as the records. For example, R1 and R2 on file F1 and R3 on file F2 give F1
            // mapped to {R1, R2} and F2 mapped to {R3}; a record listed twice lands once in its
            // set.
            for (int i = 0; i < digitalSignatureRecordIDs.Length; i++)
            {
                DS.OID signRecID = digitalSignatureRecordIDs[i];
                DS.OID fileID = fileIDs[i];
                // A record with no parent cannot be placed in the message, so it aborts the whole
                // call.
                if (DS.OIDExtensions.IsEmptyOrUnspecified(fileID))
                    throw new ApplicationException("Parent file for record " + DS.OIDExtensions.ToStringRepresentation(signRecID) + " not found");
                OIDSet signSet;
                if (false == fileToSignatureRecords.TryGetValue(fileID, out signSet))
                {
                    signSet = new OIDSet();
                    fileToSignatureRecords[fileID] = signSet;
                }
                signSet.Add(signRecID);
            }

            //проверить файлы, вложенные в данное сообщение
            OIDSet attachSet = new OIDSet();
            // Passing the parents through a set makes each file appear once in the message, even
            // when it has several selected records.
            attachSet.AddRange(fileIDs);
            DS.OID[] attachIDs = attachSet.ToArray();
            DS.OID[] attachCats = cm.GetObjectsCategory(attachIDs);
            bool[] isAttach = cm.IsOrInheritedFrom(attachCats, DS.OIDExtensions.CreateArray(Attachment.CategoryOID, attachIDs.Length));
            for (int i = 0; i < attachIDs.Length; i++)
            {
                if (false == isAttach[i])
                    throw new ArgumentException("Object " + DS.OIDExtensions.ToStringRepresentation(attachIDs[i]) + " is not a file: category " +
                        DS.OIDExtensions.ToStringRepresentation(attachCats[i]));
            }

            //добавить файлы в пакет
            _AddFiles(obj, documentID, attachIDs, fileToSignatureRecords, null, expansionData, digitalSignNotRequired);
        }//AddFilesBySignatureRecords

        /// <summary>
        /// Puts all attachments of documentID into DocTransfer and takes each file's signatures
        /// from its own signature records. When digitalSignatureAuthorUsersIDs is given, only
        /// signatures by those users are added, and each of those users must have signed every file
        /// that is sent; when it is null or empty, all signatures are added.
        /// </summary>
        public void AddFilesByUserSignature(IObjectDataManager obj,
                                            DS.OID documentID,
                                            DS.OID[] digitalSignatureAuthorUsersIDs,
                                            Expansion expansionData,
                                            bool digitalSignNotRequired)
        {
            if (null == obj)
                throw new ArgumentNullException("obj");
            DS.OID[] attaches = obj.GetChildren(documentID, Message.PR_MESSAGE_ATTACHMENTS);
            // With no attachments the method returns early, so DocTransfer keeps whatever it held
            // before and expansionData is not touched.
            if (attaches == null || attaches.Length == 0)
                return; //нет аттачей
            _AddFiles(obj, documentID, attaches, null, digitalSignatureAuthorUsersIDs, expansionData, digitalSignNotRequired);
        }//AddFilesByUserSignature

        /// <summary>
        /// Builds one DocTransfer per attachment and replaces DocTransfer with the result. A
        /// non-empty fileToSignatureRecords selects signatures by record; otherwise they are
        /// selected by author. expansionData is written in both cases and must not be null when a
        /// signature is added.
        /// </summary>
        private void _AddFiles(IObjectDataManager obj,
                               DS.OID documentID,
                               DS.OID[] attaches,
                               Dictionary<DS.OID, OIDSet> fileToSignatureRecords, 
                               DS.OID[] digitalSignatureAuthorUsersIDs, 
                               Expansion expansionData, 
                               bool digitalSignNotRequired)
        {
            DS.TPropertyTag[] propTags = {
                    Attachment.PR_ATTACH_LONG_FILENAME,
                    Attachment.PR_ATTACH_EXTENSION,
                    OMTPropertyTags.ObjectModificationTime,
                    AttachmentExt.Attributes.DontSendToSEV.Tag,
                };

            // Each row holds the four values in the order of propTags, so the indexes 0 to 3 used
            // below follow that list; each slot's tag is checked before its value is read, to
            // confirm it holds the requested property.
            DS.ObjectProperty[][] attachProps = obj.GetProperties(attaches, propTags);

            List<DocTransfer> docTransfer = new List<DocTransfer>();
            for (int i = 0; i < attaches.Length; i++)
            {
                DS.ObjectProperty[] propValues = attachProps[i];
                // Attachments whose properties could not be read are left out of the message,
                // together with their signatures.
                if (null == propValues)
                {
                    continue;
                }
                // A file with this flag is skipped before any signature is collected, so neither
                // the file nor its signatures reach the message.
                if (propValues[3].PropertyTag.IsEquals(AttachmentExt.Attributes.DontSendToSEV.Tag) && propValues[3].Value.GetbVal()) //skip files w/ no send flag to SEV
                {
                    continue;
                }

                DocTransfer docTransferData = new DocTransfer();

                DS.OID attacheID = attaches[i];
                string fileName = null;

                // This OID string is the key that the SignInfoForFile entries added below carry in
                // DocTransfer_idnumber.
                docTransferData.idnumber = DS.OIDExtensions.ToStringRepresentation(attacheID);

                if (propValues[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                {
                    fileName = propValues[0].Value.GetstrVal();
                    docTransferData.description = fileName;
                }
                // Without a stored extension, the type is taken from the file name with its
                // leading dot, so report.pdf gives .pdf; a null description gives a null type, and
                // an ArgumentException from an unusable name leaves type unset.
                if (propValues[1].PropertyTag.IsEquals(Attachment.PR_ATTACH_EXTENSION))
                {
                    string ext = propValues[1].Value.GetstrVal();
                    docTransferData.type = ext;
                }
                else
                {
                    try
                    {
                        docTransferData.type = Path.GetExtension(docTransferData.description);
                    }
                    catch (ArgumentException) { }
                }
                // The FileTime value of the object's last modification becomes a local DateTime;
                // without that property ModificationTime keeps its default.
                if (propValues[2].PropertyTag.IsEquals(OMTPropertyTags.ObjectModificationTime))
                {
                    DateTime time = DateTime.FromFileTime(propValues[2].Value.GettVal()).ToLocalTime();
                    docTransferData.ModificationTime = time;
                }

                // In this mode the body is downloaded into TempFolder and only its path is kept, and its name in the file's
                // file_name, under which HeaderEcoMemoryLoader puts the body back from TempFolder.
                // Otherwise the whole body is read into memory and embedded as bytes.
                if (AddFilesWithoutBody)
                {
                    if (string.IsNullOrEmpty(TempFolder))
                        throw new ApplicationException("SEV.Document.TempFolder property must be specified if used AddFilesWithoutBody option");

                    string loadedFile = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.Attach.DownloadAttach(obj, attaches[i], TempFolder, null, 0);
                    docTransferData.PreloadedFileName = loadedFile;
                    docTransferData.file_name = Path.GetFileName(loadedFile);
                }
                else
                {
                    // An attachment without a stored body still enters the message, with Value
                    // left null.
                    try
                    {
                        using (var s = obj.UpdateBinaryStream(attaches[i], Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read))
                        {
                            using (MemoryStream mstr = new MemoryStream())
                            {
                                StreamCopy.Copy(s, mstr);
                                docTransferData.Value = mstr.ToArray();
                            }
                        }
                    }
                    catch (DS.PropertyNotExist)
                    {
                        //no body
                    }
                }

                docTransfer.Add(docTransferData);

                // Signatures are looked up only for files that made it into the message.
                if (null == fileToSignatureRecords || fileToSignatureRecords.Count == 0)
                    _AddFileDigitalSignature(obj, attacheID, digitalSignatureAuthorUsersIDs, expansionData, digitalSignNotRequired);
                else
                {
                    // Every file that reaches this line is a key of the map, because attaches was
                    // built from the same parents in AddFilesBySignatureRecords.
                    OIDSet signRecordsSet = fileToSignatureRecords[attacheID];
                    _AddFileDigitalSignature(obj, attacheID, signRecordsSet, expansionData);
                }
            }

            // Assigned once after the loop, so the previous DocTransfer array is replaced, not
            // extended.
            DocTransfer = docTransfer.ToArray();
        }

        /// <summary>
        /// Appends one SignInfoForFile per record in signRecordsSet. Each entry holds the record's
        /// signature bytes, uses the record's creation time as its signing time, and is tied to the
        /// file through attachID's OID string. An empty set throws ArgumentException, a record that
        /// cannot be read throws ObjectNotExist, and a record without signature data throws
        /// ApplicationException.
        /// </summary>
        private void _AddFileDigitalSignature(IObjectDataManager obj,
                                              DS.OID attachID,
                                              OIDSet signRecordsSet,
                                              Expansion expansionData)
        {
            DS.OID[] signRecIds = signRecordsSet.ToArray();
            if (signRecIds.Length == 0)
                throw new ArgumentException("signRecordsSet", "signRecordsSet");

            for (int i = 0; i < signRecIds.Length; i++)
            {
                DS.OID signRecID = signRecIds[i];
                DS.TPropertyTag[] propsForSignatureRecord = new DS.TPropertyTag[2];
                propsForSignatureRecord[0] = DigitalSignature.Attributes.Signature.Tag;
                propsForSignatureRecord[1] = OMTPropertyTags.ObjectCreationTime;

                DS.ObjectProperty[] properties = obj.GetProperties(signRecID, propsForSignatureRecord);
                if (null == properties || properties.Length == 0)
                    throw new DS.ObjectNotExist();
                if (false == properties[0].PropertyTag.IsEquals(DigitalSignature.Attributes.Signature.Tag))
                    throw new ApplicationException(string.Format("Digital signature record {0} has no binary data", DS.OIDExtensions.ToStringRepresentation(signRecID)));

                byte[] sign = properties[0].Value.GetbinVal();

                // StaticExpansion is created when first needed, so the caller may pass an
                // Expansion without one.
                if (null == expansionData.StaticExpansion)
                    expansionData.StaticExpansion = new StaticExpansionSign();

                DateTime signTime = DateTime.FromFileTime(properties[1].Value.GettVal()).ToLocalTime();
                StaticExpansionSign expSign = expansionData.StaticExpansion;
                // DigitalSignatures is an array, so for every record the existing entries are
                // copied into a list, the new entry is appended and the array is rebuilt.
                List<SignInfoForFile> signInfosList = new List<SignInfoForFile>();
                if (expSign.DigitalSignatures != null && expSign.DigitalSignatures.Length != 0)
                    signInfosList.AddRange(expSign.DigitalSignatures);
                SignInfoForFile signInfo = new SignInfoForFile();
                signInfo.DocTransfer_idnumber = DS.OIDExtensions.ToStringRepresentation(attachID);
                signInfo.SignData = sign;
                signInfo.SigningTime = signTime;
                signInfosList.Add(signInfo);
                expSign.DigitalSignatures = signInfosList.ToArray();
            }
        }

        /// <summary>
        /// Appends signatures from all signature records under attachID, or, when
        /// digitalSignatureAuthorUsersIDs is non-empty, only from records written by those users.
        /// Each listed user is crossed off at their first matching record, so a second signature by
        /// the same user is skipped. For example, users U1 and U2 with records by U1, U1 and U3 add
        /// one U1 signature, skip the other two, and then throw FileNotSigned naming the file and
        /// U2.
        /// </summary>
        private void _AddFileDigitalSignature(IObjectDataManager obj,
                                              DS.OID attachID,
                                              DS.OID[] digitalSignatureAuthorUsersIDs,
                                              Expansion expansionData, bool digitalSignNotRequired)
        {
            OIDSet usersSet = null;
            if (digitalSignatureAuthorUsersIDs != null && digitalSignatureAuthorUsersIDs.Length != 0)
            {
                usersSet = new OIDSet();
                usersSet.Add(digitalSignatureAuthorUsersIDs);
            }

            DS.OID[] signRecIDs = obj.GetChildren(new[] { attachID }, new[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, new DS.TableRestriction());

            // With no records, digitalSignNotRequired ends the method. Otherwise the empty array
            // makes the loop do nothing, and the final check raises FileNotSigned for every listed
            // user, or passes silently when no users were listed.
            if (signRecIDs == null || signRecIDs.Length == 0)
            {
                if (digitalSignNotRequired)
                    return;
                signRecIDs = new DS.OID[0];
            }

            for (int i = 0; i < signRecIDs.Length; i++)
            {
                DS.OID signRecID = signRecIDs[i];
                DS.TPropertyTag[] propsForSignatureRecord = new DS.TPropertyTag[3];
                propsForSignatureRecord[0] = DigitalSignature.Attributes.Signature.Tag;
                propsForSignatureRecord[1] = OMTPropertyTags.ObjectCreationTime;
                propsForSignatureRecord[2] = DigitalSignature.Attributes.SignatureAuthor.Tag;

                DS.ObjectProperty[] properties = obj.GetProperties(signRecID, propsForSignatureRecord);
                if (null == properties || properties.Length == 0)
                    throw new DS.ObjectNotExist();
                if (false == properties[0].PropertyTag.IsEquals(DigitalSignature.Attributes.Signature.Tag))
                    throw new ApplicationException(string.Format("Digital signature record {0} has no binary data", DS.OIDExtensions.ToStringRepresentation(signRecID)));

                byte[] sign = properties[0].Value.GetbinVal();

                // A record without an author reads as OID.Unspecified.
                DS.OID signUserID = OID.Unspecified;
                if (properties[2].PropertyTag.IsEquals(DigitalSignature.Attributes.SignatureAuthor.Tag))
                    signUserID = properties[2].Value.GetoidVal();

                // Without a user list, every record is accepted.
                if (null != usersSet)
                {
                    if (false == usersSet.ContainsKey(signUserID))
                        continue;
                    else usersSet.Remove(signUserID);
                }

                if (null == expansionData.StaticExpansion)
                    expansionData.StaticExpansion = new StaticExpansionSign();

                DateTime signTime = DateTime.FromFileTime(properties[1].Value.GettVal()).ToLocalTime();
                StaticExpansionSign expSign = expansionData.StaticExpansion;
                List<SignInfoForFile> signInfosList = new List<SignInfoForFile>();
                if (expSign.DigitalSignatures != null && expSign.DigitalSignatures.Length != 0)
                    signInfosList.AddRange(expSign.DigitalSignatures);
                SignInfoForFile signInfo = new SignInfoForFile();
                signInfo.DocTransfer_idnumber = DS.OIDExtensions.ToStringRepresentation(attachID);
                signInfo.SignData = sign;
                signInfo.SigningTime = signTime;
                signInfosList.Add(signInfo);
                expSign.DigitalSignatures = signInfosList.ToArray();
            }

            // Users still left in the set have no signature on this file; their display names are
            // joined with semicolons in the error message.
            if (null != usersSet && usersSet.Count > 0)
            {
                string fileName = obj.GetObjectDisplayName(attachID);
                string[] signUsersNames = obj.GetObjectDisplayNames(usersSet.ToArray());
                string signUsersNamesString = string.Join(";", signUsersNames);
                throw new ApplicationException(
                    string.Format(Resources.FileNotSigned, fileName, signUsersNamesString));
            }
        }

        /// <summary>
        /// Replaces DocTransfer with one entry per local file path and reads each file fully into
        /// memory; description is the name without its directory and type is its extension. No
        /// idnumber is set, so signatures cannot be paired with these entries by idnumber.
        /// </summary>
        public void AddFiles(string[] filesToAdd)
        {
            DocTransfer[] files = new DocTransfer[filesToAdd.Length];
            for (int i = 0; i < filesToAdd.Length; i++)
            {
                string fileName = filesToAdd[i];
                DocTransfer file = new DocTransfer();
                file.description = Path.GetFileName(fileName);
                file.Value = File.ReadAllBytes(fileName);
                file.type = Path.GetExtension(fileName);

                files[i] = file;
            }
            DocTransfer = files;
        }

        private Confident _Confident;
        /// <summary>
        /// Setting the confidentiality flag also keeps the creation properties in step. Any flag
        /// other than NonRestrictedAccess stores a fixed security-type OID under
        /// EDMS_FIELD_SECURITY_TYPE, and NonRestrictedAccess removes that entry.
        /// </summary>
        public Confident Confident
        {
            get
            {
                return _Confident;
            }
            set
            {
                _Confident = value;
                if (_Confident.flag != ConfidentFlag.NonRestrictedAccess)
                {
                    DS.OID classifiedTypeID = OID.FromString("0000000058C1631ED9CA419CB020B2C84F4A52BE");
                    _PropsForCreation[PropertyTags.CA_IncomingLetter.EDMS_FIELD_SECURITY_TYPE] = ObjectPropertyBuilder.Create(classifiedTypeID, PropertyTags.CA_IncomingLetter.EDMS_FIELD_SECURITY_TYPE);
                }
                else
                {
                    _PropsForCreation.Remove(PropertyTags.CA_IncomingLetter.EDMS_FIELD_SECURITY_TYPE);
                }
            }

        }
        [XmlElement("DocNumber")]
        public DocNumber[] DocNumber { get; set; }
        [XmlElement("DocTransfer")]
        public DocTransfer[] DocTransfer { get; set; }
        [XmlElement("Reghistory")]
        public Reghistory[] Reghistory { get; set; }
        [XmlElement("Author")]
        public Author[] Author { get; set; }
        [XmlElement("Validator")]
        public Validator[] Validator { get; set; }
        [XmlElement("Addressee")]
        public Addressee[] Addressee { get; set; }
        public Writer Writer { get; set; }
        public ApprovalItem Approval { get; set; }
        [XmlAttribute]
        public int purpose_type { get; set; }
        /// <summary>
        /// Text for purpose_type, taken from resources and not written to XML. Codes 1 to 6 map to
        /// approval, summarize, execution, report, execution on approval and approval by task;
        /// zero, negative and other values give null.
        /// </summary>
        [XmlIgnore]
        public string purpose_text
        {
            get
            {
                string result = null;

                if (purpose_type > 0)
                {
                    switch (purpose_type)
                    {
                        case 1:
                            result = Resources.purpose_type_for_approval;
                            break;
                        case 2:
                            result = Resources.purpose_type_for_summarize;
                            break;
                        case 3:
                            result = Resources.purpose_type_for_execution;
                            break;
                        case 4:
                            result = Resources.purpose_type_report;
                            break;
                        case 5:
                            result = Resources.purpose_type_for_execution_on_approval;
                            break;
                        case 6:
                            result = Resources.purpose_type_for_approval_by_task;
                            break;
                        default:
                            result = null;
                            break;
                    }
                }

                return result;
            }
        }


        private int _urgent;
        [XmlAttribute]
        public int urgent
        {
            get
            {
                return _urgent;
            }
            // Only the value 1 marks the document urgent in the creation properties; any other
            // value removes the Urgent entry, so setting 0 after 1 undoes it.
            set
            {
                _urgent = value;
                if (_urgent == 1)
                    PropertiesForCreation[PropertyTags.CA_IncomingLetter.Urgent] = ObjectPropertyBuilder.Create(true, PropertyTags.CA_IncomingLetter.Urgent);
                else
                    PropertiesForCreation.Remove(PropertyTags.CA_IncomingLetter.Urgent);
            }
        }
    }

    /// <remarks />
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable()]
    public class RegNumber
    {
        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public System.DateTime regdate { get; set; }

        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string regpoint { get; set; }

        /// <remarks />
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <remarks />
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable()]
    public class Acknowledgement
    {
        /// <remarks />
        public RegNumber RegNumber { get; set; }

        /// <remarks />
        [System.Xml.Serialization.XmlElement("AckResult")]
        public AckResult[] AckResult { get; set; }

        /// <remarks />
        [System.Xml.Serialization.XmlElement("DocTransfer")]
        public DocTransfer[] DocTransfer { get; set; }

        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string msg_id { get; set; }

        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Ack_type ack_type { get; set; }
    }

    /// <remarks />
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class AckResult
    {
        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int errorcode { get; set; }

        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string errortext { get; set; }
    }
}
