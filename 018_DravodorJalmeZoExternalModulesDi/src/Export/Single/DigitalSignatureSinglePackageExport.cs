/*
 * Exports one signature record as a single downloadable file. BeginExport only stores the record
 * ID. The first getter call runs _Load under a lock, which reads the signature body, the parent
 * file and the author fields once and caches them, including a unique name from
 * SignFileNameComposer. GetSignatureStreamForDownload writes the signature and the downloaded file
 * into a lazily created temp folder, combines them with P7SUtils.Combine and returns a read stream
 * over the result; it may be called only once. Dispose closes that stream and deletes the temp
 * folder.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.NameCompose;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using System;
using System.IO;
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.Single
{
    internal class DigitalSignatureSinglePackageExport : DisposableMarshalByRefObject, IDigitalSignatureSinglePackageExport
    {

        #region fields
        /// <summary>
        /// Guards both the one-time load and the lazy creation of the temp folder.
        /// </summary>
        private object _LockRoot = new object();

        private IObjectDataManager _Obj;
        private ISignFileNameComposer _SignFileNameComposer;

        private OID _SignatureRecordID;
        /// <summary>
        /// Set at the end of _Load, after all cached fields are filled, so a load that threw is
        /// tried again on the next call.
        /// </summary>
        private bool _Loaded;
        private string _SignatureFileName;
        private string _SignatureFileNameUniq;

        private byte[] _Signature;
        private OID _FileID;
        private string _FileName;
        private string _TempFolder;
        /// <summary>
        /// Opened by GetSignatureStreamForDownload and kept so Dispose can close it; a non-null
        /// value also marks that the download stream was already produced.
        /// </summary>
        private FileStream _ResultStream;

        #endregion


        #region constructor & destructor

        public DigitalSignatureSinglePackageExport(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            this._Obj = obj;
            this._SignFileNameComposer = new SignFileNameComposer(obj);
        }

        #endregion //constructor



        #region IDigitalSignatureSinglePackageExport Members

        /// <summary>
        /// Only records the ID; nothing is read until a getter calls _Load, so BeginExport must
        /// come first.
        /// </summary>
        public void BeginExport(OID signatureRecordID)
        {
            if (signatureRecordID.IsEmptyOrUnspecified())
                throw new ArgumentException("signatureRecordID", "signatureRecordID");

            this._SignatureRecordID = signatureRecordID;
        }

        private void _Load()
        {
            lock (_LockRoot)
            {
                if (_Loaded)
                    return;

                //load signature and file
                var properties = _Obj.GetProperties(_SignatureRecordID, new TPropertyTag[] 
                { 
                    SignatureSchema.DigitalSignature.Attributes.SeparateSignatureFile.Tag, 
                    SignatureSchema.DigitalSignature.Attributes.SignatureAuthor.Tag, 
                    SignatureSchema.DigitalSignature.Attributes.Signature.Tag,  
                    AccessControlSchema.PropertyTags.ParentObjectOID, 
                    SignatureSchema.DigitalSignature.Attributes.ThirdPartySigner.Tag
                });

                // The returned properties are checked by position, in the order of the requested
                // tags; a missing record throws ObjectNotExists.
                if (properties == null || properties.Length == 0)
                    throw new ObjectNotExists("Signature record " + _SignatureRecordID.ToStringRepresentation());

                // A different tag at a position is taken to mean the property is absent. The
                // separate file name, the signature body and the parent ID are required, while the
                // author (index 1) and the third-party signer (index 4) are optional.
                if (!properties[0].PropertyTag.IsEquals(SignatureSchema.DigitalSignature.Attributes.SeparateSignatureFile.Tag))
                    throw new ApplicationException("Signature record " + _SignatureRecordID.ToStringRepresentation() + " has no SeparateSignatureFile property " + SignatureSchema.DigitalSignature.Attributes.SeparateSignatureFile.Tag.ToStringRepresentation());

                if (!properties[2].PropertyTag.IsEquals(SignatureSchema.DigitalSignature.Attributes.Signature.Tag))
                    throw new ApplicationException("Signature record " + _SignatureRecordID.ToStringRepresentation() + " has no Signature property " + SignatureSchema.DigitalSignature.Attributes.Signature.Tag.ToStringRepresentation());

                if (!properties[3].PropertyTag.IsEquals(AccessControlSchema.PropertyTags.ParentObjectOID))
                    throw new ApplicationException("Signature record " + this._SignatureRecordID.ToStringRepresentation() + " has no ParentObjectOID property " + AccessControlSchema.PropertyTags.ParentObjectOID.ToStringRepresentation());

                //read data
                var signatureFileName = properties[0].Value.GetstrVal();

                // Stays Unspecified when the record has no internal author, so the composer falls
                // back to the third-party signer name.
                OID signatureAuthorID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                if (properties[1].PropertyTag.IsEquals(SignatureSchema.DigitalSignature.Attributes.SignatureAuthor.Tag))
                    signatureAuthorID = properties[1].Value.GetoidVal();

                string signatureAuthorOutsider = null;
                if (properties[4].PropertyTag.IsEquals(SignatureSchema.DigitalSignature.Attributes.ThirdPartySigner.Tag))
                    signatureAuthorOutsider = properties[4].Value.GetstrVal();

                this._Signature = properties[2].Value.GetbinVal();
                // The parent object of the signature record is the signed file; its long file name
                // is loaded next.
                this._FileID = properties[3].Value.GetoidVal();

                //load some name of file
                var fileProperties = _Obj.GetProperties(this._FileID, new TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });

                if (fileProperties == null || fileProperties.Length == 0)
                    throw new ObjectNotExists("File: " + this._FileID.ToStringRepresentation());

                if (!fileProperties[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                    throw new ApplicationException("File: " + this._FileID.ToStringRepresentation() + " has no PR_ATTACH_LONG_FILENAME property");

                this._FileName = fileProperties[0].Value.GetstrVal();

                //compose file name

                var signatureRecInfo = new SignatureRecordInfo()
                {
                    ID = this._SignatureRecordID,
                    ParentFileID = this._FileID,
                    SeparateFileName = signatureFileName,
                    Signature = this._Signature,
                    SignatureAuthor = signatureAuthorID,
                    SignatureAuthorExternal = signatureAuthorOutsider
                };

                // The unique name embeds the signer; for example, "report.pdf.p7s" signed by
                // "Sales/East" becomes "report_Sales_East_.pdf.p7s".
                _SignatureFileNameUniq = _SignFileNameComposer.ComposeP7SFileName(signatureRecInfo);

                this._SignatureFileName = signatureFileName;
                this._Loaded = true;
            }
        }

        /// <summary>
        /// Returns the stored separate signature file name unchanged, for example "report.pdf.p7s".
        /// </summary>
        public string GetSignatureFileName()
        {
            _Load();

            return _SignatureFileName;
        }

        public string GetSignatureFileNameUnique()
        {
            _Load();

            return _SignatureFileNameUniq;
        }

        /// <summary>
        /// Стрим созданный нами из потока, полученного от DownLoadAttach() и подписи из объекта DigitalSignature
        /// </summary>
        /// <returns></returns>
        public StreamEx GetSignatureStreamForDownload()
        {
            // Only one call is allowed per instance, because this object owns the single result
            // stream and closes it later.
            if (_ResultStream != null)
                throw new ApplicationException("GetSignatureStreamForDownload already called");

            _Load();

            //создаем временную папку
            string workingFolder = this._Folder;

            //имя выходного файла
            string outputSignFileName = Path.Combine(workingFolder, this._SignatureFileName);


            // Формируем имя файла исходной подписи .p7s
            string srcSignFile = "src_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".p7s";
            // Random GUID-based names keep the two intermediate files from colliding with the
            // output file, which is named after the record's separate signature file name.
            string srcSignFileName = Path.Combine(workingFolder, srcSignFile);

            // The signature body cached by _Load is written out as the source signature file.
            File.WriteAllBytes(srcSignFileName, this._Signature);

            //формируем имя исходного файла .dat 
            string srcFile = "src_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + ".dat";
            // Downloads the signed file's content into the working folder under the generated .dat
            // name.
            BusinessLogic.Utils.Attach.DownloadAttach(this._Obj, this._FileID, workingFolder, srcFile, 0);

            string srcFileName = Path.Combine(workingFolder, srcFile);


            //выполняем объединение файла и подписи
            P7SUtils.Combine(srcSignFileName, srcFileName, outputSignFileName);


            // The combined file is opened read-only. The stream stays open until Dispose, which
            // also deletes the folder holding it, so the caller must finish reading before
            // disposing this object.
            _ResultStream = File.Open(outputSignFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);


            StreamExWrapper res = new StreamExWrapper(_ResultStream);

            return res;
        }

        #endregion

        /// <summary>
        /// Creates the working folder on first access and reuses it afterwards; Dispose deletes it
        /// only if it was created.
        /// </summary>
        private string _Folder
        {
            get
            {
                lock (_LockRoot)
                {
                    if (_TempFolder == null)
                    {
                        _TempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "DSIGN");
                    }

                    return _TempFolder;
                }
            }
        }

        #region DisposableMarshalByRefObject Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The stream is closed before the folder is deleted, since the folder contains
                    // the file the stream holds. Any exception from either step is caught and
                    // ignored, so base.Dispose still runs.
                    if (_ResultStream != null)
                        _ResultStream.Dispose();

                    if (_TempFolder != null)
                        Directory.Delete(_TempFolder, true);

                }
                catch (Exception)
                {

                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
