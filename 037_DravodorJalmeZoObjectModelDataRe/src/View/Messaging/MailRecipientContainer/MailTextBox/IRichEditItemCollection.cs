using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    /// <summary>
    /// The items of a recipient box, telling about insertions, deletions and clearing.
    /// </summary>
    public interface IRichEditItemCollection : IList<RichEditItem>
    {
        event RichEditItemCollectionEventHandler ItemInserted;
        event RichEditItemCollectionEventHandler ItemDeleted;
        event EventHandler Cleared;
    }
}
