/*
 * Stores the receipt file name on an incoming document, then moves the document from its current
 * parent folder into the department's approved or rejected inbox folder, depending on the
 * decision. The writes run on a cloned session with object locks ignored. The file name is written
 * before the decision is examined, so it stays set even when the document is not moved.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using static Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentIncoming;
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.PostProcessing
{
    internal class DocumentPostAcceptProcessing : IDocumentPostAcceptProcessing
    {
        /// <summary>
        /// The session each call clones for its writes; the parent lookup below uses this original
        /// session's access control manager instead of the clone's.
        /// </summary>
        private ISession _Session;

        public DocumentPostAcceptProcessing(ISession session)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
        }


        /// <summary>
        /// Throws before any write when userID is empty or when messaging, ansFileName or depInfo
        /// is missing; an empty ansFileName counts as missing.
        /// </summary>
        public void MoveDocumentAfterDecision(
          DS.OID documentID, DS.OID userID,
          IManager messaging,
          string ansFileName,
          KvtTypes kvit,
          IDepartmentInfo depInfo)
        {
            if (userID.IsEmptyOrUnspecified())
                throw new ArgumentException("userID", "userID");

            if (messaging == null)
                throw new ArgumentNullException("messaging");

            if (string.IsNullOrEmpty(ansFileName))
                throw new ArgumentNullException("ansFileName");

            if (depInfo == null)
                throw new ArgumentNullException("depInfo");


            // The cloned session is disposed when the method ends, including on the early return
            // for a missing rejected folder.
            using (var session = _Session.Clone())
            {
                var _obj = session.ObjectDataManager;


                using (_obj.BeginIgnoreObjectLocks())
                {
                    _obj.SetProperties(documentID,
                      Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(ansFileName, EDI.Schema.DocumentIncoming.Attributes.FileNameSentReceipt.Tag)
                      );

                    var ctrl = _Session.ObjectDataManager.AccessControlManager;

                    // The current parent is the source container of the move, and the document
                    // lands in the target folder under the same Documents attribute.
                    var parent = ctrl.GetParent(documentID);

                    // Only Accept and Reject move the document; any other value leaves it in place
                    // with the receipt name already stored.
                    if(kvit == KvtTypes.Accept)
                    {
                        _obj.MoveChild(parent, Folder.Attributes.Documents.Tag,
                          depInfo.ApprovedInboxFolderOID, Folder.Attributes.Documents.Tag,
                          documentID);

                    }
                    else if(kvit == KvtTypes.Reject)
                    {
                        // When no rejected folder is configured, the department name is traced and
                        // the method returns, so the document stays in its current folder.
                        if (depInfo.RejectedInboxFolderOID.IsEmptyOrUnspecified())
                        {
                            EDI.TraceSources.Main.Instance.TraceInformation(string.Format(
                              Document.Resources.RejectedInboxFolderNotSpecifiedFoundForDepartment,
                              depInfo.Name
                              ));

                            return;
                        }

                        _obj.MoveChild(parent, Folder.Attributes.Documents.Tag,
                          depInfo.RejectedInboxFolderOID, Folder.Attributes.Documents.Tag,
                          documentID);
                    }
                }
            }
        }
    }
}
