/*
 * Builds the author and date field settings for the signature partial form and caches each one on
 * first request. Only members of the signature-operators group may edit, and the constructor
 * checks this once. The author picker is limited to users of the signing-authority group. It hides
 * employees who already signed the same document, except the signature's current author. Those
 * signers are found by opening the signature, then its document, then a WebDocumentSignatureHelper
 * for that document.
 */
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentSignature;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using System.Linq;
using DS;
using Restriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction;

namespace JalmeZo.Web.EDMS.Models.DocumentSignature
{
    public class DocumentSignatureControlHelper
    {
        private readonly PartialFormModel _PartialFormModel;
        private readonly DocumentCardHelper _DocumentCardHelper;

        private SimpleControlSettings _AuthorFieldSettings;
        private SimpleControlSettings _DataFieldSettings;

        public DocumentSignatureControlHelper(PartialFormModel partialFormModel)
        {
            _PartialFormModel = partialFormModel;
            _DocumentCardHelper = new DocumentCardHelper(_PartialFormModel.JalmeZoSession, _PartialFormModel);
            // IsUserInGroups returns one flag per group asked for, so index 0 is the answer for
            // the single operators group.
            UserIsInGroupSignatureOperators = _PartialFormModel.JalmeZoSession.IsUserInGroups(new[] { Groups.DocumentsSignatureOperators.OID })[0];
        }
        #region Properties

        public bool UserIsInGroupSignatureOperators { get; private set; }

        public SimpleControlSettings AuthorFieldSettings
        {
            get
            {
                if (_AuthorFieldSettings != null)
                    return _AuthorFieldSettings;
                _AuthorFieldSettings = _DocumentCardHelper.CreateFieldRowControl(Signature.Attributes.SignatureAuthor.Tag);
                _AuthorFieldSettings.IsDisabled = !UserIsInGroupSignatureOperators;
                // The restriction and hidden list apply only when the field row is an
                // object-reference editor; other setting types keep just the disabled flag.
                if (_AuthorFieldSettings is ObjectReferenceEditControlSettings objectReferenceEditControlSettings)
                {
                    objectReferenceEditControlSettings.Restriction = Restriction.UsersAndGroups.GetUserGroupRestriction(Groups.AuthorityDocumentsSign.OID, _PartialFormModel.JalmeZoSession).ToJSString();
                    objectReferenceEditControlSettings.HiddenOIDs = _GetEmployeesOIDsWhoSignedDocumentWithoutCurrentEmployee();
                }
                return _AuthorFieldSettings;
            }
        }

        private OID[] _GetEmployeesOIDsWhoSignedDocumentWithoutCurrentEmployee()
        {
            // The form object is the signature itself. Its Document reference leads to the
            // document whose signers are looked up, and an unset reference gives an empty list.
            using (var documentSession = _PartialFormModel.JalmeZoSession.OpenObject(_PartialFormModel.ObjectOID.ToOID()))
            {
                if (!documentSession[Signature.Attributes.Document.Tag].Exists)
                    return new OID[0];
                var documentOID = documentSession[Signature.Attributes.Document.Tag].OID;
                using (var helper = new WebDocumentSignatureHelper(_PartialFormModel.JalmeZoSession, documentOID))
                {
                    var employeesOIdsWhoSignedDocument = helper.EmployeesOIDsWhoSignedDocument;
                    if (employeesOIdsWhoSignedDocument.Length == 0)
                        return new OID[0];
                    // With no author chosen yet, every signer is hidden.
                    if (!documentSession[Signature.Attributes.SignatureAuthor.Tag].Exists)
                        return employeesOIdsWhoSignedDocument;
                    var currentAuthorOid = documentSession[Signature.Attributes.SignatureAuthor.Tag].OID;
                    // A dictionary keyed with the OID comparer removes the author by value. For
                    // example, signers A, B, C with current author B give hidden A and C, so the
                    // existing author stays selectable.
                    var dict = employeesOIdsWhoSignedDocument.ToDictionary(item => item, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    if (dict.ContainsKey(currentAuthorOid))
                        dict.Remove(currentAuthorOid);
                    return dict.GetKeyArray();
                }
            }
        }

        public SimpleControlSettings DataFieldSettings
        {
            get
            {
                if (_DataFieldSettings != null)
                    return _DataFieldSettings;
                _DataFieldSettings = _DocumentCardHelper.CreateFieldRowControl(Signature.Attributes.SignatureDate.Tag);
                // The date follows the same operator-only rule as the author.
                _DataFieldSettings.IsDisabled = !UserIsInGroupSignatureOperators;
                return _DataFieldSettings;
            }
        }

        #endregion
    }
}
