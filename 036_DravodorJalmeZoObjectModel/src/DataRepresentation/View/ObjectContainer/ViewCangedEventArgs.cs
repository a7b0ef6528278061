using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Raised when a container has been switched to another view; carries the OID of that view.
    /// </summary>
    public class ViewCangedEventArgs : EventArgs
    {
        public ViewCangedEventArgs(DS.OID viewOID)
        {
            ViewOID = viewOID;
        }

        public DS.OID ViewOID { get; private set; }
    }
}
