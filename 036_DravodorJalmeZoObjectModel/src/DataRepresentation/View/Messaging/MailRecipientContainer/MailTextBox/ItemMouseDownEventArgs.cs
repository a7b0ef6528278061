using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    /// <summary>
    /// Raised when the right mouse button goes down over a recipient item.
    /// </summary>
    public class ItemMouseDownEventArgs : EventArgs
    {
        public ItemMouseDownEventArgs(RichEditItem item)
        {
            Item = item;
        }

        public RichEditItem Item { get; private set; }
    }
}
