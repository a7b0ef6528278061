/*
 * Declares three event delegates in the standard sender-and-arguments shape, for item double
 * clicks, item collection changes and item mouse-down.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);
    
    public delegate void RichEditItemCollectionEventHandler(object sender, RichEditItemCollectionEventArgs e);

    public delegate void ItemMouseDownEventHandler(object sender, ItemMouseDownEventArgs e);
}
