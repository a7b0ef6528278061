/*
 * Two creation modes; WithAttaches is zero, so it is the default value.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.MailingContainer
{
    public enum MessageCreationType
    {        
        WithAttaches,
        None,
    }
}
