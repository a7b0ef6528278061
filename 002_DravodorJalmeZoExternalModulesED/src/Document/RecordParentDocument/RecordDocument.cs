/*
 * Resolves a record to the document that owns it and confirms that document is an outgoing EDI
 * document. Two lookups run in order: the record's parent identifier, then the parent's category.
 * A null lookup raises ObjectNotExists. A missing property or a category outside the outgoing
 * hierarchy raises ApplicationException.
 */
using System;
using System.Linq;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.RecordParentDocument
{
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using AccessSchem = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
    using ObjSchem = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using EDISchema = Dravodor.JalmeZo.ExternalModules.EDI.Schema;

    /// <summary>
    /// Даёт возможность получить документ по записи журнала или по записи подписей. Используется из клиента.
    /// В документе хранится информация о состоянии обменов и их подписей.
    /// </summary>
    class RecordDocument : IRecordDocument
    {
        private IObjectDataManager _Obj;

        public RecordDocument (IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        public DS.OID GetRecordParentDocument(DS.OID recordID)
        {
            // An empty or unspecified identifier is rejected before any storage access.
            if (recordID.IsEmptyOrUnspecified())
                throw new ArgumentException("recordID.IsEmptyOrUnspecified " + recordID.ToStringRepresentation(), "recordID");

            var properties = _Obj.GetProperties(recordID, new[] {AccessSchem.PropertyTags.ParentObjectOID});
            if (properties == null)
                throw new ObjectNotExists("recordID:" + recordID.ToStringRepresentation());
            // The returned tag differs from the requested one when the property is absent, meaning
            // the record has no parent.
            if (!properties[0].PropertyTag.IsEquals(AccessSchem.PropertyTags.ParentObjectOID))
                throw new ApplicationException("recordID:" + recordID.ToStringRepresentation() + " has no parent");

            var documentID = properties[0].Value.GetoidVal();

            var docInfo = _Obj.GetProperties(documentID, new[] { ObjSchem.PropertyTags.ObjectCategoryOID });
            if (docInfo == null)
                throw new ObjectNotExists("documentID:" + documentID.ToStringRepresentation());
            if (!docInfo[0].PropertyTag.IsEquals(ObjSchem.PropertyTags.ObjectCategoryOID))
                throw new ApplicationException("documentID:" + documentID.ToStringRepresentation() + " has no category");

            var categoryIDStored = docInfo[0].Value.GetoidVal();
            // Accepts the outgoing category itself or any category derived from it. Any other
            // parent, such as an incoming document, is refused.
            if (!_Obj.CategoriesManager.IsOrInheritedFrom(categoryIDStored, EDISchema.DocumentOutgoing.Category.ID))
            {
                throw new ApplicationException("recordID " + recordID.ToStringRepresentation()  + " parent " + documentID.ToStringRepresentation() + " has not inherited from category " + EDISchema.DocumentOutgoing.Category.ID.ToStringRepresentation());
            }

            return documentID;
        }
    }
}
