/*
 * Exports a batch of signature records. The manager keeps the object data manager it is given at
 * construction. Each ExportSignatures call builds a fresh SignFileNameComposer and
 * FilesAndSignaturesLoader over that manager and returns whatever the loader produces for the
 * given IDs. SignatureRecordInfo holds the data of one signature record; the name composer reads
 * it and the single-record exporter fills it.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.FilesAndSignatures;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.NameCompose;
using Dravodor.TemplateLibrary;
using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export
{
    /// <summary>
    /// Carries one signature record's data to SignFileNameComposer, which reads SeparateFileName,
    /// SignatureAuthor and SignatureAuthorExternal to build an output name.
    /// </summary>
    internal class SignatureRecordInfo
    {
        public OID ID { get; set; }
        public string SeparateFileName { get; set; }
        public OID ParentFileID { get; set; }
        public byte[] Signature { get; set; }
        public OID SignatureAuthor { get; set; }
        /// <summary>
        /// Author name used when SignatureAuthor is empty or unspecified.
        /// </summary>
        public string SignatureAuthorExternal { get; set; }
    }


    internal class DigitalSignatureExportManager : DisposableMarshalByRefObject, IDigitalSignatureExportManager
    {
        #region fields
        private IObjectDataManager _Obj;


        #endregion

        #region constructor & destructor

        public DigitalSignatureExportManager(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            this._Obj = obj;
        }

        #endregion //constructor


        #region IDigitalSignatureExportManager Members

        public DigitalSignatureExportInfo ExportSignatures(OID[] signatureRecordIDs)
        {
            // A null or an empty ID array is rejected with ArgumentNullException before any loader
            // is created.
            if (signatureRecordIDs == null || signatureRecordIDs.Length == 0)
                throw new ArgumentNullException("signatureRecordIDs");

            // A new composer and loader are made on every call, so nothing carries over between
            // exports.
            var fileNameComposer = new SignFileNameComposer(_Obj);
            var loader = new FilesAndSignaturesLoader(_Obj, fileNameComposer);
            var res = loader.Load(signatureRecordIDs);

            return res;
        }

        #endregion


        #region DisposableMarshalByRefObject Members

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
    }
}
