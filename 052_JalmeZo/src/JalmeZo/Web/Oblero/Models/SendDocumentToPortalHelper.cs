/*
 * Works on one document within a session: it keeps the session and the document's OID, reports
 * whether the document is still new, and builds once the settings for an object-reference editor
 * over the correspondents dictionary.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.SimpleControls.Model;

namespace JalmeZo.Web.Oblero.Models
{
    public class SendDocumentToPortalHelper
    {
        readonly IJalmeZoSession _JalmeZoSession;

        readonly DS.OID _DocumentOID;

        SimpleControlSettings _CorrespondentsSettings;

        public SendDocumentToPortalHelper(IJalmeZoSession jalmeZoSession, string documentOID)
        {
            _JalmeZoSession = jalmeZoSession;
            this._DocumentOID = documentOID.ToOID();
        }

        /// <summary>
        /// возвращает true, если документ новый
        /// </summary>
        public bool IsNewDocument
        {
            get
            {
                // Opens the object afresh on every read and disposes it at the end; the answer is
                // not cached.
                using (IObjectHolder objectHolder = this._JalmeZoSession.OpenObject(_DocumentOID))
                {
                    IObjectHolderExtender objectHolderExtender = objectHolder as IObjectHolderExtender;
                    // New means the holder implements IObjectHolderExtender with
                    // AllowSavingToServer false; a holder without the extender counts as not new.
                    return objectHolderExtender != null && objectHolderExtender.AllowSavingToServer == false;
                }
            }
        }

        public SimpleControlSettings CorrespondentsSettings
        {
            get
            {
                // Cached after the first build; a null result from a missing category is not
                // stored, so the lookup repeats on the next read.
                if (_CorrespondentsSettings != null)
                    return _CorrespondentsSettings;

                var categoryHolder = this._JalmeZoSession.CategoriesManager.FindCategories(new[] { "JalmeZo.Business logic.Korrespondent dictionary" })[0];
                if (categoryHolder == null)
                    return null;

                var attributeHolder = categoryHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];
                // The editor is bound to this document, with the category contained by the
                // Documents attribute of the found category.
                _CorrespondentsSettings = new ObjectReferenceEditControlSettings
                {
                    ObjectOID = this._DocumentOID.ToStringRepresentation(),
                    CategoryOID = attributeHolder.AttributeDescription.ContainedCategoryOID.ToStringRepresentation(),
                    AttributeDescription = attributeHolder.AttributeDescription,
                    DictionaryOID = CorrespondentsDictionary.Objects.ID.ToStringRepresentation()
                };
                return _CorrespondentsSettings;
            }
        }
    }
}
