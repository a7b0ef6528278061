/*
 * Wraps a DocumentSignatureHelper around a document opened from an OID and prepares signature
 * entries for it. CreateTemporarySignatureOID and ExpandSignature create entries in the helper's
 * sign-entry storage, with saving to the server switched off where the holder allows it.
 * LinkSignatures later pushes those entries to the server and adds them to the document's
 * DocumentSignatures collection inside a transaction. FillSignatureDisplayName builds an entry's
 * display name from its author and date, and the signature form controller uses it too.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentSignature;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using DS;

namespace JalmeZo.Web.EDMS.Models.DocumentSignature
{
    public class WebDocumentSignatureHelper:IDisposable
    {

        private DocumentSignatureHelper _DocumentSignatureHelper;
        private IObjectHolder _Document;

        public WebDocumentSignatureHelper(IJalmeZoSession jalmeZoSession, OID documentOID)
        {
            // This helper owns the opened document holder and releases it in Dispose, so callers
            // must dispose the helper.
            _Document = jalmeZoSession.OpenObject(documentOID);
            _DocumentSignatureHelper = new DocumentSignatureHelper(_Document);
        }
        public bool IsAlreadySigned => _DocumentSignatureHelper.IsAlreadySigned;

        public void SignDocument()
        {
            _DocumentSignatureHelper.SignDocument();
        }

        private IAttributeDescriptionHolder AttributeSignaturesEntries => _DocumentSignatureHelper.SignEntryStorage.Category[SignaturesStorage.Attributes.Entries.Tag];
        private ICategoryDescriptionHolder CategorySignature => _DocumentSignatureHelper.CategorySignature;


        /// <summary>
        /// Sets the author to the given executor, the date to the server's UTC time converted to
        /// local time, and the document to this document. It then saves the entry locally and
        /// returns its Id; the using block releases the holder once the Id has been read.
        /// </summary>
        public OID CreateTemporarySignatureOID(OID executorOID)
        {
            using (var signatureOID = _DocumentSignatureHelper.SignEntryStorage.CreateObject(AttributeSignaturesEntries, CategorySignature))
            {
                signatureOID[Signature.Attributes.SignatureAuthor.Tag].OID = executorOID;
                signatureOID[Signature.Attributes.SignatureDate.Tag].DateValue = _Document.Session.Session.UTCTime.ToLocalTime();
                signatureOID[Signature.Attributes.Document.Tag].OID = _Document.Id;
                FillSignatureDisplayName(signatureOID);
                // Holders that are IObjectHolderExtender stay off the server until LinkSignatures
                // saves them by OID.
                if (signatureOID is IObjectHolderExtender signatureExtender)
                    signatureExtender.AllowSavingToServer = false;
                signatureOID.SaveChanges();
                return signatureOID.Id;
            }
        }
        /// <summary>
        /// Keeps the first signature OID and adds one entry for each executor after the first, so
        /// SignaturesOIDs[0] stands for the first executor. With executors E0, E1, E2 in copying
        /// mode, S0 is copied twice and E1 and E2 are applied as executors. Otherwise two fresh
        /// signatures with the current time are created. Either way SignaturesOIDs becomes S0, N1,
        /// N2.
        /// </summary>
        public void ExpandSignature(SignatureWizzardInfo signatureWizzardInfo)
        {
            if (signatureWizzardInfo.SignaturesOIDs.Length == 0)
                return;
            var result = new List<string>();
            result.Add(signatureWizzardInfo.SignaturesOIDs[0]);
            if (signatureWizzardInfo.ApplyToAllExecutors)
            {
                using (var signatureOrigin = _Document.Session.OpenObject(signatureWizzardInfo.SignaturesOIDs[0].ToOID()))
                {
                    for (var i = 1; i < signatureWizzardInfo.ExecutorsOIDs.Length; i++)
                    {
                        using (var newSignatureOID = _DocumentSignatureHelper.SignEntryStorage.CreateObject(AttributeSignaturesEntries, CategorySignature))
                        {
                            var executorOID = signatureWizzardInfo.ExecutorsOIDs[i].ToOID();
                            // The copy is made first and the executor applied after it, so the
                            // copy does not overwrite the executor setting; the display name is
                            // then rebuilt from the result.
                            signatureOrigin.CopyTo(newSignatureOID);
                            _DocumentSignatureHelper.ApplyRoutePointExecutor(newSignatureOID, executorOID);
                            FillSignatureDisplayName(newSignatureOID);
                            if (newSignatureOID is IObjectHolderExtender newSignatureExtender)
                                newSignatureExtender.AllowSavingToServer = false;
                            newSignatureOID.SaveChanges();
                            result.Add(newSignatureOID.Id.ToStringRepresentation());

                        }
                    }
                }
            }
            else
            {
                for (var i = 1; i < signatureWizzardInfo.ExecutorsOIDs.Length; i++)
                {
                    var newSignatureOID = CreateTemporarySignatureOID(signatureWizzardInfo.ExecutorsOIDs[i].ToOID());
                    result.Add(newSignatureOID.ToStringRepresentation());
                }
            }
            // Storage changes are saved once after all entries exist, even when only the first OID
            // is kept.
            _DocumentSignatureHelper.SignEntryStorage.SaveChanges();
            signatureWizzardInfo.SignaturesOIDs=result.ToArray();
        }

        /// <summary>
        /// Leaves the entry untouched when the author or date is unset. An author with no display
        /// value gives an empty name part.
        /// </summary>
        public static void FillSignatureDisplayName(IObjectHolder signature)
        {
            if (!signature[Signature.Attributes.SignatureAuthor.Tag].Exists ||
                !signature[Signature.Attributes.SignatureDate.Tag].Exists)
                return;
            var authorPropertyHolder = signature[Signature.Attributes.SignatureAuthor.Tag].ObjectDisplayValue;
            var datePropertyHolder = signature[Signature.Attributes.SignatureDate.Tag];
            signature[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue =

                DocumentSignatureHelper.GetFormattedDisplayName(
                    authorPropertyHolder.Exists?authorPropertyHolder.Property.GetstrVal():"",
                    datePropertyHolder.Exists ? datePropertyHolder.DateValue : signature.Session.Session.UTCTime.ToLocalTime());
        }


        public void LinkSignatures(string[] signaturesOIDs)
        {
            if (signaturesOIDs==null || signaturesOIDs.Length == 0)
            {
                return;
            }
            // Commit runs only when BeginTransactionIfNotExist returns a transaction; on null, the
            // commit is skipped.
            using (var tran = _Document.Session.TransactionManager.BeginTransactionIfNotExist())
            {
                var oids = signaturesOIDs.Select(item => item.ToOID()).ToArray();
                // Entries are saved to the server before they are added to the document, so the
                // document refers to stored objects.
                _SaveSignatures(oids);
                var categoryDocumentSignatures = _Document.Category[DocumentWithSignature.Attributes.DocumentSignatures.Tag];
                _Document.AddObjects(categoryDocumentSignatures, oids);
                _Document.SaveChanges();
                if (tran != null)
                    tran.Commit();
            }
        }

        private void _SaveSignatures(OID[] signaturesOIDs)
        {
            foreach (var signatureOID in signaturesOIDs)
            {
                WebObjectModelHeper.SaveObjectToServer(_Document.Session, signatureOID);
            }
        }

        public OID[] EmployeesOIDsWhoSignedDocument => _DocumentSignatureHelper.EmployeesOIDsWhoSignedDocument;


        /// <summary>
        /// Both permission flags are false for a document that has not been saved yet, whatever the
        /// group membership.
        /// </summary>
        public bool IsUserDocumentsSignatureOperators =>
            _DocumentSignatureHelper.IsUserDocumentsSignatureOperators && !_Document.IsNew;


        public bool IsUserHaveAuthorityDocumentsSign =>
            _DocumentSignatureHelper.IsUserHaveAuthorityDocumentsSign && !_Document.IsNew;

        /// <summary>
        /// The signature helper is released before the document holder it was built on.
        /// </summary>
        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _DocumentSignatureHelper);
            Disposable.TryDisposeAndClear(ref _Document);
        }
    }
}
