using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.Links
{
    /// <summary>
    /// A list box that lets its owner redraw one item after the item's text has changed.
    /// </summary>
    internal class RefreshingListBox : ListBox
    {
        public new void RefreshItem(int index)
        {
            base.RefreshItem(index);
        }
    }
}
