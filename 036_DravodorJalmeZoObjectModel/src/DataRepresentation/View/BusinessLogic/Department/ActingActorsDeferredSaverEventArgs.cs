using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    /// <summary>
    /// Raised when the deferred saver of the acting actors has stored its changes; carries the
    /// user the account is now linked to.
    /// </summary>
    public class ActingActorsDeferredSaverEventArgs : EventArgs
    {
        public ActingActorsDeferredSaverEventArgs(DS.OID newLinkedUserOID)
        {
            NewLinkedUserOID = newLinkedUserOID;
        }

        public DS.OID NewLinkedUserOID { get; private set; }
    }
}
