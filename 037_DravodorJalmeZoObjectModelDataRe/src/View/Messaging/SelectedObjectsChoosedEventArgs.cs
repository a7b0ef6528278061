namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    using System;
    using System.Collections.Generic;
    using DS;

    /// <summary>
    /// Data of the SelectedObjectsChoosed event of the address books view: the objects chosen
    /// (double click or Enter in the list). Written for the rebuild from its callers.
    /// </summary>
    public class SelectedObjectsChoosedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes the arguments with the chosen objects; null is taken as none.
        /// </summary>
        public SelectedObjectsChoosedEventArgs(List<OID> selectedOIDs)
        {
            this.SelectedOIDs = selectedOIDs ?? new List<OID>();
        }

        /// <summary>
        /// Gets the chosen objects.
        /// </summary>
        public List<OID> SelectedOIDs { get; private set; }
    }
}
