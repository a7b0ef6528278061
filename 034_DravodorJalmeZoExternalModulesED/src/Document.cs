/*
 * Wraps a document OID and session to link the document into containers. CopyRefs places this
 * document as a child of several destinations in one AddChildren call, and CopyRefsToFolders does
 * the same using the folder documents attribute. AddRefs works the other way round, adding other
 * objects as children of this document.
 */
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using OID = DS.OID;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    public class Document : ObjectWithOIDAndSession
    {
        public Document(OID documentID, ISession session)
            : base(documentID, session)
        {
        }

        public void CopyRefsToFolders(params OID[] destinationOIDs)
        {
            CopyRefs(destinationOIDs, Folder.Attributes.Documents.Tag);
        }

        public void CopyRefs(OID[] destinationOIDs, TPropertyTag containerTag)
        {
            using (new ExecutionTimeTrace("Document.CopyRefs"))
            {
                int destinationsCount = destinationOIDs.Length;
                // Builds parallel arrays indexed by destination. For two destinations, each slot
                // gets one container tag and one child list that holds only this document's OID.
                TPropertyTag[][] containerTags = new TPropertyTag[destinationsCount][];
                OID[][][] childrenObjects = new OID[destinationsCount][][];

                for (int i = 0; i < destinationsCount; i++)
                {
                    containerTags[i] = new TPropertyTag[] { containerTag };
                    childrenObjects[i] = new OID[][] { new OID[] { _ObjectID } };
                }

                _Session.ObjectDataManager.AddChildren(destinationOIDs, containerTags, childrenObjects);
            }
        }

        public void AddRefs(OID[] objectsIDs, TPropertyTag containerTag)
        {
            _ObjectDataManagement.AddChildren(ID, containerTag, objectsIDs);
        }
    }
}
