/*
 * Receives row add and delete events under the name SignatureStatus and hands each affected row to
 * the signature add/remove processor. The processor decides whether the row concerns a signature
 * on a document. Both directions go through the same processor method. An exception from one row
 * is traced, and the loop goes on with the next row.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus
{
    class Controller : EventControllerBase2
    {
        ISignatureAddRemoveProcessor _SignatureAddRemoveProcessor;

        public Controller(
            ISession session,
            ISignatureAddRemoveProcessor signatureAddRemoveProcessor
            )
            : base(session, "SignatureStatus", TraceSources.Main.Instance)
        {
            // A null processor is rejected at construction, so the handlers never need to check
            // it.
            _SignatureAddRemoveProcessor = signatureAddRemoveProcessor ?? throw new ArgumentNullException("signatureAddRemoveProcessor");
        }

        protected override void _OnRowsAdded(
            DS.OID[] parentOIDs,
            DS.OID[] parentCategoryOIDs,
            DS.TPropertyTag[] containerTags,
            DS.OID[] newObjectOIDs,
            DS.OID[] newObjectCategoryOIDs,
            DS.Events._Event[] events
            )
        {
            // The arrays are parallel: index i describes one added row, giving its parent, its
            // parent category, the new object's category and the container tag it was added under.
            for (int i = 0; i < newObjectOIDs.Length; i++)
            {
                try
                {
                    _SignatureAddRemoveProcessor.ProcessAddRemoveSignature(parentOIDs[i], parentCategoryOIDs[i], newObjectCategoryOIDs[i], containerTags[i]);
                }
                catch (Exception e)
                {
                    _TraceError("{0}", e.ToString());
                }
            }
        }

        protected override void _OnRowsDeleted(
            DS.OID[] parentOIDs,
            DS.OID[] parentCategoryOIDs,
            DS.TPropertyTag[] containerTags,
            DS.OID[] objectOIDs,
            DS.OID[] objectCategoryOIDs,
            DS.Events._Event[] events
            )
        {
            // Deleted rows carry the same parallel arrays, and the deleted object's category is
            // passed just as it is for an addition.
            for (int i = 0; i < containerTags.Length; i++)
            {
                try
                {
                    _SignatureAddRemoveProcessor.ProcessAddRemoveSignature(parentOIDs[i], parentCategoryOIDs[i], objectCategoryOIDs[i], containerTags[i]);
                }
                catch (Exception e)
                {
                    _TraceError("{0}", e.ToString());
                }
            }
        }
    }
}
