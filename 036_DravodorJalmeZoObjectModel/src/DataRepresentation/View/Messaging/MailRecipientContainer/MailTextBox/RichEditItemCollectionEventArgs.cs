using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    /// <summary>
    /// Raised when a recipient item is inserted into or deleted from the items of a text box.
    /// </summary>
    public class RichEditItemCollectionEventArgs : EventArgs
    {
        public RichEditItemCollectionEventArgs(int index, RichEditItem item)
        {
            Index = index;
            Item = item;
        }

        public int Index { get; private set; }

        public RichEditItem Item { get; private set; }
    }
}
