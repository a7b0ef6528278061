/*
 * Carries the object-container settings for the signature view, together with the current user's
 * signing-authority and signature-operator flags.
 */
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

namespace JalmeZo.Web.EDMS.Models.DocumentSignature
{
    public class DocumentSignatureObjectContainerSettings
    {
        public bool IsUserHaveAuthorityDocumentsSign { set; get; }

        public bool IsUserDocumentsSignatureOperators { set; get; }

        public ObjectContainerSettings ObjectContainerSettings { set; get; }
    }
}
