/*
 * Delegate signature for handlers of NewMailEventArgs, following the sender-plus-args event
 * pattern.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.MailingContainer
{
    public delegate void NewMailEventHandler(object sender, NewMailEventArgs e);
}
