/*
 * Decides whether an added or removed child row is a digital signature attached to an attachment
 * or attached file. The owning document's category must also be, or inherit from,
 * SignatureStatusForDocument. If all checks pass, the document is queued and then marked as
 * queued. Each failed check returns quietly, so most events end without any work. Two events for
 * the same document produce two queue records, because no check for an existing record is made
 * here.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue.Reload;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue;
using Dravodor.TemplateLibrary.Queue;
using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus
{
    class SignatureAddRemoveProcessor : ISignatureAddRemoveProcessor
    {
        ISession _Session;
        IQueue _Queue;
        IDocumentMarker _DocumentMarker;

        public SignatureAddRemoveProcessor(
            ISession session,
            IQueue queue,
            IDocumentMarker documentMarker)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _Queue = queue ?? throw new ArgumentNullException("queue");
            _DocumentMarker = documentMarker ?? throw new ArgumentNullException("documentMarker");
        }

        /// <summary>
        /// The cheap checks on the passed tags and categories run first, so only rows that pass
        /// them lead to manager calls for the parent document.
        /// </summary>
        public void ProcessAddRemoveSignature(DS.OID parentObjectID, DS.OID parentObjectCategoryID, DS.OID objectCategoryID, DS.TPropertyTag containerTag)
        {
            if (!containerTag.IsEquals(ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag))
            {
                return;
            }
            if (!objectCategoryID.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Category.OID))
            {
                return;
            }
            // The parent must belong to one of these two categories; a signature whose parent has
            // any other category is ignored.
            if (!parentObjectCategoryID.IsEquals(Attachment.CategoryOID)
                && !parentObjectCategoryID.IsEquals(AttachedFile.Category.OID))
            {
                return;
            }

            IObjectDataManager manager = _Session.ObjectDataManager;
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager accessControlManager = manager.AccessControlManager;
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager categoriesManager = manager.CategoriesManager;
            DS.OID innerMostParentId = parentObjectID;
            // The access-control parent of the attachment or attached file is taken as the
            // document; an empty or unspecified result means there is none, and the event is
            // dropped.
            DS.OID documentId = accessControlManager.GetParent(innerMostParentId);
            if (documentId.IsEmptyOrUnspecified())
            {
                return;
            }
            DS.OID documentCategoryId = categoriesManager.GetObjectCategory(documentId);
            if (documentCategoryId.IsEmptyOrUnspecified())
            {
                return;
            }
            // Derived categories also pass, so a document category inheriting from
            // SignatureStatusForDocument is handled the same way as the base category.
            if (!categoriesManager.IsOrInheritedFrom(documentCategoryId, Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.SignatureStatusForDocument.Category.ID))
            {
                return;
            }

            // The record carries only the document ID, so the queued work covers the whole
            // document rather than the single signature that changed.
            QueueRecord queueRecord = new QueueRecord();
            queueRecord.DocumentID = documentId;

            // The document is only marked after it has been queued. Failures here are passed
            // on, so the event controller sees them.
            try
            {
                _Queue.AddToQueue(queueRecord);
                _DocumentMarker.MarkAsAddedToQueue(documentId);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
