/*
 * Moves the given messages out of a source folder into the user's waste basket by moving them
 * between the two folders' Documents attributes. The waste basket is looked up through the
 * messaging manager on each call.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using JalmeZo.WebApi.Interfaces.Mails;
using System;

namespace JalmeZo.WebApi.Data.Mails
{
    public class MailDeleting
    {
        #region private member 
        private ISession _Session = null;
        private IObjectDataManager _ObjectDataManager = null;
        private OID _UserID;
        #endregion // private member 
        #region Constructors
        public MailDeleting(ISession session)
        {
            this._Session = session ?? throw new System.ApplicationException(JalmeZo.WebApi.Data.Resourses.Resource.SessionIsNull);
            this._ObjectDataManager = this._Session.ObjectDataManager;
            this._UserID = this._Session.AccessControlManager.RoleManager.ActAsUserOID;
        }
        #endregion

        public void MoveMailtoBasket(OID[] mails, OID folderID)
        {
            OID[] folders = this._Session.MessagingManager.GetSpecialMessagingFolders(new SpecialMessagingFolder[] { SpecialMessagingFolder.WasteBasket });
            // A null or empty result, or an empty or unspecified first entry, throws before
            // anything is moved.
            if (folders == null || folders.Length < 1 || folders[0].IsEmptyOrUnspecified())
            {
                throw new System.ApplicationException("Incorrect wasteBasketOID");
            }
            // The first OID returned for the waste basket is the move target.
            this._ObjectDataManager.MoveChildren(folderID, Folder.Attributes.Documents.Tag, folders[0], Folder.Attributes.Documents.Tag, mails);
        }
    }
}
