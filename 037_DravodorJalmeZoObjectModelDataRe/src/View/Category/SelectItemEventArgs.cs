using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    /// <summary>
    /// Data of a select event: the item and whether it is now selected.
    /// </summary>
    public class SelectItemEventArgs : EventArgs
    {
        public SelectItemEventArgs(DS.OID selectedItem, bool selected)
        {
            SelectedItem = selectedItem;
            Selected = selected;
        }

        public DS.OID SelectedItem { get; private set; }

        public bool Selected { get; private set; }
    }
}
