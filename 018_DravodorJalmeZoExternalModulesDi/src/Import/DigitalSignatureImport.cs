/*
 * Accepts an uploaded signature file, and optionally the signed data, for one named file of a
 * document, and records that signature against the document's attachment. Callers go through
 * BeginImport, then GetSignatureStreamForUpload and optionally GetDataStreamForUpload, writing to
 * the returned streams, then Import once, and finally Dispose. Uploads land in a temp folder that
 * is created on first use. Import splits a single-package signature into separate signature and
 * data files there, finds or creates the attachment, uploads its body when it is new, and creates
 * or updates the signature record inside a transaction. Dispose closes the upload streams and
 * deletes the folder.
 */
using System;
using DS;
using System.IO;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FindFile;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FileCreate;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FileRealName;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import
{
    internal class DigitalSignatureImport : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IDigitalSignatureImport
    {
        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
        private Dravodor.JalmeZo.ApplicationServer.ITransactionManager _Trans;

        /// <summary>
        /// Guards only the lazy creation of the temp folder in _Folder, so that concurrent first
        /// accesses create a single folder.
        /// </summary>
        private readonly object _LockRoot = new object();

        private DS.OID _DocumentID;
        private string _FileName;

        private DS.OID _AuthorUserID;

        /// <summary>
        /// Fixed names inside this instance's temp folder for the two outputs of splitting a
        /// single-package signature. Import passes them to the splitter and, when the signature was
        /// a single package, reads the signature and data from them instead of from the uploaded
        /// files.
        /// </summary>
        private const string _SPLITTED_SIGN_FILE = "splitted_sign.p7s";
        private const string _SPLITTED_DATA_FILE = "splitted_data.dat";

        //rad sa imeima fajlova lokalno da se ne bi petljalo po serveru
        private string _TempFolder;
        /// <summary>
        /// Creates the temp folder on first access and returns the same path afterwards. Dispose
        /// deletes the folder only if it was ever created, because it checks the backing field
        /// rather than this property.
        /// </summary>
        private string _Folder
        {
            get
            {
                lock (_LockRoot)
                {
                    if (_TempFolder == null)
                        _TempFolder = TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "DSIGN");
                    return _TempFolder;
                }
            }
        }
        /// <summary>
        /// The upload streams stay open and owned by this instance after being handed out, and they
        /// are closed only in Dispose. Their file names are also the files that Import reads from.
        /// </summary>
        private FileStream _DataStream;
        private string _DataFileName;
        private FileStream _SignStream;
        private string _SignFileName;

        /// <summary>
        /// Set only after the signature record has been created or updated, so an Import that
        /// throws earlier can be called again.
        /// </summary>
        private bool _ImportDone;

        private IFileSearch _FileSearch;
        private IFileCreator _FileCreator;
        private ISignatureRecord _SignatureRecord;
        private ISignatureUserProperties _SignatureUserProperties;
        private IFileRealNameComposer _FileRealNameComposer;
        private ISignatureSplitter _SignatureSplitter;

        /// <summary>
        /// All three dependencies are required. The helpers for finding files, creating files and
        /// handling signature records all share the same object data manager.
        /// </summary>
        public DigitalSignatureImport(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj, Dravodor.JalmeZo.ApplicationServer.ITransactionManager trans, ISignatureUserProperties signatureUserProperties)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (trans == null)
                throw new ArgumentNullException("trans");

            _Obj = obj;
            _Trans = trans;

            _FileSearch = new FindFile.FileSearch(obj);
            _FileCreator = new FileCreate.FileCreator(obj);
            _SignatureRecord = new Sign.SignatureRecord(obj);

            if (signatureUserProperties == null)
                throw new ArgumentNullException("signatureUserProperties");
            _SignatureUserProperties = signatureUserProperties;

            _FileRealNameComposer = new FileRealName.FileRealNameComposer();
            _SignatureSplitter = new SignatureSplitter();
        }

        #region IDigitalSignatureImport Members

        /// <summary>
        /// Only stores the target and does not reset the upload streams or the import flag. An
        /// empty or unspecified authorUserID is accepted, and it makes Import take the signer's
        /// user name from the signature file instead.
        /// </summary>
        public void BeginImport(DS.OID documentID, string fileName, DS.OID authorUserID)
        {
            if (documentID.IsEmptyOrUnspecified())
                throw new ArgumentException("documentID", "documentID");

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            _DocumentID = documentID;
            _FileName = fileName;

            _AuthorUserID = authorUserID;

            TraceSources.Main.Instance.TraceInformation("DigitalSignatureImport BeginImport fileName:" + fileName + ", documentID:" + documentID.ToStringRepresentation()
                + ", authorUserID:" + authorUserID.ToStringRepresentation());
        }

        /// <summary>
        /// Creates a uniquely named .dat file in the temp folder, named by a GUID without dashes,
        /// and returns a wrapper over its stream for the caller to write the signed data into. Only
        /// one call is allowed per instance. Uploading data is optional: Import needs it only when
        /// the attachment does not exist yet and the signature is not a single package.
        /// </summary>
        public ApplicationServer.IO.StreamEx GetDataStreamForUpload()
        {
            if (_DataStream != null)
                throw new ApplicationException("GetDataStreamForUpload already called, only one call allowed");
            _DataFileName = System.IO.Path.Combine(_Folder, string.Format("{0}.dat", Guid.NewGuid().ToString().Replace("-", string.Empty)));
            _DataStream = System.IO.File.Create(_DataFileName);
            return new ApplicationServer.IO.StreamExWrapper(_DataStream); 
        }

        /// <summary>
        /// Works the same way as the data upload but for the signature, with a .p7s extension.
        /// Import throws unless this has been called.
        /// </summary>
        public ApplicationServer.IO.StreamEx GetSignatureStreamForUpload()
        {
            if (_SignStream != null)
                throw new ApplicationException("GetSignatureStreamForUpload already called, only one call allowed");
            _SignFileName = System.IO.Path.Combine(_Folder, string.Format("{0}.p7s", Guid.NewGuid().ToString().Replace("-", string.Empty)));
            _SignStream = System.IO.File.Create(_SignFileName);
            return new ApplicationServer.IO.StreamExWrapper(_SignStream);
        }

        public void Import()
        {
            if (_ImportDone)
                throw new ApplicationException("Import already called");

            // find file name by fileName as uniqueIdentifier
            var fileRealName = _FileRealNameComposer.ComposeFileName(_FileName);

            TraceSources.Main.Instance.TraceInformation(string.Format("DigitalSignatureImport Import: fileName:{0}, temp folder:{1}", fileRealName, _Folder));

            if (_SignFileName == null)
                throw new ApplicationException("Signature not uploaded. Call GetSignatureStreamForUpload first");

            string splittedSign = System.IO.Path.Combine(_Folder, _SPLITTED_SIGN_FILE);
            string splittedData = System.IO.Path.Combine(_Folder, _SPLITTED_DATA_FILE);
            // A true result means the uploaded signature was a single package. From here on, the
            // split signature and data files stand in for the uploaded ones.
            bool isSinglePackage = _SignatureSplitter.SplitSinglePackageSignature(_SignFileName, splittedSign, splittedData);

            // The search runs before the transaction starts.
            var attachIDs = _FileSearch.FindFiles(_DocumentID, fileRealName);

            DS.OID attachID;
            bool newFileCreated = false;

            // trans may be null, in which case nothing is committed here; the null check before
            // Commit relies on that.
            using (var trans = _Trans.BeginTransactionIfNotExist())
            {
                if (attachIDs != null && attachIDs.Length > 0)
                {
                    // A name that matches two or more attachments is ambiguous. The import traces
                    // all matching IDs, joined by semicolons, and then stops with a message naming
                    // the file and the document.
                    if (attachIDs.Length > 1)
                    {
                        string msg = string.Format(Resource.MoreThanOneFilesWithNameFound, fileRealName, _Obj.GetObjectDisplayName(_DocumentID));
                        string attachIDsStr = string.Join(";", ApplicationServer.Converters.OID.ToStrings(attachIDs));
                        TraceSources.Main.Instance.TraceInformation(string.Format("DigitalSignatureImport Import: attachIDs.Length:{0}, attachIDs:{1} - {2}", attachIDs.Length, attachIDsStr, msg));
                        throw new ApplicationException(msg);
                    }

                    attachID = attachIDs[0];

                    TraceSources.Main.Instance.TraceInformation("DigitalSignatureImport Import: file '" + fileRealName + "' exists - attachID:" + attachID.ToStringRepresentation());
                }
                else
                {
                    // A new attachment gets a body right away: the split data for a single
                    // package, otherwise the uploaded data file. If no data was uploaded,
                    // _DataFileName is null and the import throws after the attachment was
                    // created, while still inside the transaction.
                    attachID = _FileCreator.CreateFile(_DocumentID, fileRealName);
                    TraceSources.Main.Instance.TraceInformation("DigitalSignatureImport Import: file '" + fileRealName + "' not found, created new attachID:" + attachID.ToStringRepresentation());
                    newFileCreated = true;
                    // file does not exist and data are not uploaded: we do not have enough file to create new file with no data and digital sign only
                    string dataFileToUpload = isSinglePackage ? splittedData : _DataFileName;
                    if (string.IsNullOrEmpty(dataFileToUpload))
                        throw new ApplicationException(Resource.DigitalSignWithoutDataCannotBeImported);
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.Attach.UploadFileBody(_Obj, attachID, dataFileToUpload);
                }

                DS.OID signRecordID = ApplicationServer.Converters.OID.Unspecified;
                // For a single package, only the split-off signature part is stored, not the whole
                // uploaded file.
                byte[] signature = File.ReadAllBytes(isSinglePackage ? splittedSign : _SignFileName);
                string signUseName = null;

                // Without an author ID, the signer is identified by the user name read from the
                // uploaded signature file. The first attempt passes the extra flag and ignores any
                // exception; if that gives no name, a second attempt runs without the flag. A
                // newly created attachment has no records to search, so the lookup is skipped.
                if (_AuthorUserID.IsEmptyOrUnspecified())
                {
                    try {
                        signUseName = _SignatureUserProperties.GetUserNameFromSignature(_SignFileName, true);
                    } catch (Exception) {
                    }

                    if (string.IsNullOrWhiteSpace(signUseName))
                        signUseName = _SignatureUserProperties.GetUserNameFromSignature(_SignFileName);

                    TraceSources.Main.Instance.TraceInformation("DigitalSignatureImport Import: extracted signUserName:" + signUseName);

                    if (!newFileCreated)
                        signRecordID = _SignatureRecord.FindSignatureRecordForUser(attachID, signUseName);
                }
                else
                {
                    if (!newFileCreated)
                        signRecordID = _SignatureRecord.FindSignatureRecordForUser(attachID, _AuthorUserID);
                }

                // When no matching record is found, which is always the case for a new attachment,
                // a new record is created with both the author ID and the extracted name, one of
                // which is empty or null. Otherwise only the stored signature bytes are replaced.
                if (signRecordID.IsEmptyOrUnspecified())
                {
                    signRecordID = _SignatureRecord.CreateSignatureRecordForUser(attachID, fileRealName, _AuthorUserID, signUseName, signature);
                    TraceSources.Main.Instance.TraceInformation("DigitalSignatureImport Import: created signature record signRecID:" + signRecordID.ToStringRepresentation());
                }
                else
                {
                    _SignatureRecord.SetSignature(signRecordID, signature);

                    TraceSources.Main.Instance.TraceInformation("DigitalSignatureImport Import: updated signature record signRecID:" + signRecordID.ToStringRepresentation());
                }
                // Set before the commit, so a failing commit still leaves the import marked done.
                _ImportDone = true;

                TraceSources.Main.Instance.TraceInformation("DigitalSignatureImport Import: done for documentID:" + _DocumentID.ToStringRepresentation());

                if (trans != null)
                    trans.Commit();
            }
        }
        #endregion

        /// <summary>
        /// The streams are closed first, and then the folder is deleted with everything in it. I/O
        /// and access errors from the delete are swallowed, which can leave the folder behind.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_DataStream != null)
                    _DataStream.Dispose();
                if (_SignStream != null)
                    _SignStream.Dispose();
                if (_TempFolder != null && Directory.Exists(_TempFolder))
                {
                    try { Directory.Delete(_TempFolder, true); }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
            }
            base.Dispose(disposing);            
        }
    }
}
