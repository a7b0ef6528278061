/*
 * Makes one attachment of a document its main attachment. SetMainAttachment reads the document's
 * attached-files children and loads each one's MainAttachment flag in one batch call. It records
 * the flag of every attachment that carries the property in a dictionary. Inside one transaction
 * it then sets the flag on the target unless it was already true, and deletes the property from
 * every other attachment that carried it.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments
{
    internal class AttachmentsManager : DisposableMarshalByRefObject, IAttachmentsManager
    {
        private readonly ISession _UserSession;

        public AttachmentsManager(ISession userSession)
        {
            if (userSession == null)
            {
                throw new System.ArgumentNullException("userSession");
            }
            _UserSession = userSession;
        }
        
        public void SetMainAttachment(OID documentID, OID attachID)
        {
            IDictionary<OID, bool> attachMarkedDict;
            ObjectProperty[][] props;
            bool isAttachToDelete, mainAttachDetected;
            IObjectDataManager obj = _UserSession.ObjectDataManager;
            var attaches = obj.GetChildren(documentID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag);
            // With null or empty children nothing can become main, so the method fails with
            // NoAttachesFoundInDocument before writing anything.
            if (attaches == null || attaches.Length == 0)
            {
                throw new JalmeZoException(string.Format(Resource.NoAttachesFoundInDocument, documentID.ToStringRepresentation()));
            }
            // Keys compare with the converters' OID equality comparer, which is the matching that
            // the later TryGetValue and Remove calls rely on.
            attachMarkedDict = new Dictionary<OID, bool>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            props = obj.GetProperties(attaches, new[] { AttachedFileExtender.Attributes.MainAttachment.Tag });
            isAttachToDelete = false;
            for (int i = 0; i < attaches.Length; ++i)
            {
                ObjectProperty[] attachProps = props[i];
                // An attachment whose property row is null is skipped entirely. A target with no
                // row therefore counts as not found and raises AttachNotFound below.
                if (attachProps != null)
                {
                    var id = attaches[i];
                    if (id.IsEquals(attachID))
                    {
                        isAttachToDelete = true;
                    }
                    // An entry is recorded, true or false, only when the first returned property
                    // carries the MainAttachment tag. False entries stay in the dictionary and
                    // have their property deleted later too.
                    if (attachProps[0].PropertyTag.IsEquals(AttachedFileExtender.Attributes.MainAttachment.Tag))
                    {
                        var attachMarked = attachProps[0].Value.GetbVal();
                        attachMarkedDict[id] = attachMarked;
                    }
                }
            }
            if (!isAttachToDelete)
            {
                throw new JalmeZoException(string.Format(Resource.AttachNotFound, attachID.ToStringRepresentation(), documentID.ToStringRepresentation()));
            }

            mainAttachDetected = true;
            bool b;
            // A target that is already marked true is taken out of the dictionary and keeps its
            // property. A target that is not yet marked is taken out of the
            // dictionary and then set to true.
            if (attachMarkedDict.TryGetValue(attachID, out b) && b)
            {
                mainAttachDetected = false;
                attachMarkedDict.Remove(attachID);
            }
            if (mainAttachDetected)
            {
                attachMarkedDict.Remove(attachID);
            }
            // Example: A is marked true, B is marked false and C is unmarked. With target C, C is
            // set true and the property is deleted on A and B. With target A, nothing is set and
            // only B's property is deleted. With target A when only A is marked, the dictionary
            // ends up empty and the method returns without opening a transaction.
            if (!mainAttachDetected && attachMarkedDict.Count == 0)
            {
                return;
            }
            using (ITransaction trans = _UserSession.TransactionManager.BeginTransactionIfNotExist())
            {
                if (mainAttachDetected)
                {
                    obj.SetProperties(attachID, new[] { ObjectPropertyBuilder.Create(true, AttachedFileExtender.Attributes.MainAttachment.Tag) });
                }
                if (attachMarkedDict.Count > 0)
                {
                    OID[] markedAttaches = attachMarkedDict.GetKeyArray();
                    TPropertyTag[][] propTags = new TPropertyTag[markedAttaches.Length][];
                    for (int i = 0; i < markedAttaches.Length; ++i)
                    {
                        propTags[i] = new[] { AttachedFileExtender.Attributes.MainAttachment.Tag };
                    }
                    obj.DeleteProperties(markedAttaches, propTags);
                }
                // BeginTransactionIfNotExist may return null. The using block accepts that, and no
                // commit is made here in that case.
                if (trans != null)
                {
                    trans.Commit();
                }
            }
        }
    }
}
