using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    /// <summary>
    /// Raised when a recipient item is double-clicked.
    /// </summary>
    public class ItemDoubleClickEventArgs : EventArgs
    {
        public ItemDoubleClickEventArgs(RichEditItem item)
        {
            Item = item;
        }

        public RichEditItem Item { get; private set; }
    }
}
