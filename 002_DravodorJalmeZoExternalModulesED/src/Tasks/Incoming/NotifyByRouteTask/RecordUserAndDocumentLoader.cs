/*
 * Resolves the sender user and parent document of a record and checks that the document's category
 * supports workflows. GetRecord reads both record properties in one GetProperties call. It then
 * reads the document's category and tests it with CategoriesManager.IsOrInheritedFrom against the
 * routing document category. A missing object or property, or an unsuitable category, throws; on
 * success the three OIDs come back as a SendRecordPartial.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;

using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.NotifyByRouteTask
{
    internal class RecordUserAndDocumentLoader : IRecordUserAndDocumentLoader
    {
        /// <summary>
        /// Order matters: GetRecord reads index 0 as the sender user and index 1 as the parent
        /// object OID.
        /// </summary>
        private static readonly TPropertyTag[] _REC_TAGS = new TPropertyTag[]
        {
            BaseRecord.Attributes.SenderUser.Tag,
            AccessControlPropertyTags.ParentObjectOID
        };

        private IObjectDataManager _Obj;

        public RecordUserAndDocumentLoader(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        /// <inheritdoc />
        public ISendRecordBase GetRecord(DS.OID recordID)
        {
            var recProps = _Obj.GetProperties(recordID, _REC_TAGS);

            // A null property set is treated as the record not existing.
            if (recProps == null)
            {
                throw new ObjectNotExists("recordID: " + recordID.ToStringRepresentation());
            }

            // A tag mismatch in either slot is reported with ApplicationException as a missing
            // sender or parent.
            if (!recProps[0].PropertyTag.IsEquals(BaseRecord.Attributes.SenderUser.Tag))
            {
                throw new ApplicationException("recordOID:" + recordID.ToStringRepresentation() + " has no sender user");
            }

            if (!recProps[1].PropertyTag.IsEquals(AccessControlPropertyTags.ParentObjectOID))
            {
                throw new ApplicationException("recordOID:" + recordID.ToStringRepresentation() + " has no parent");
            }

            DS.OID senderUserID = recProps[0].Value.GetoidVal();
            DS.OID documentID = recProps[1].Value.GetoidVal();

            // для документа получаем информацию о том, к какой категории он относится,
            // это нужно для того, чтобы определить поддерживает ли он выполнение задач
            var docProps = _Obj.GetProperties(
                documentID,
                PropertyTags.ObjectCategoryOID);

            // A document that returns no properties is reported as not existing.
            if (null == docProps)
            {
                throw new ObjectNotExists("documentID: " + documentID.ToStringRepresentation());
            }

            if (!docProps[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
            {
                throw new ApplicationException("documentID: " + documentID.ToStringRepresentation() + " has no category");
            }

            DS.OID documentCategoryOID = docProps[0].Value.GetoidVal();

            // вычисляем к какому типу категорий относится документ
            // (к категориям, которые поддерживают задачи или к обычным категориям) 
            bool docCatIsSuitableForTaskExec =
                _Obj.CategoriesManager.IsOrInheritedFrom(
                    documentCategoryOID,
                    BusinessLogic.Routes.Schema.Document.Category.OID);

            // Only categories equal to or derived from the routing document category pass;
            // anything else throws with both OIDs in the message.
            if (!docCatIsSuitableForTaskExec)
            {
                throw new ApplicationException(
                    "Document " + documentID.ToStringRepresentation() +
                    " category " + documentCategoryOID.ToStringRepresentation() +
                    " has no workflows support");
            }

            // Argument order is record, document, sender user, matching the SendRecordPartial
            // constructor.
            return new SendRecordPartial(recordID, documentID, senderUserID);
        }
    }
}
