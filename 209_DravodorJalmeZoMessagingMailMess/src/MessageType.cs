namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting
{
    /// <summary>
    /// Plain codes; an unset value defaults to an ordinary Message.
    /// </summary>
    public enum MessageType
    {
        Message             = 0x00000000,        // normal message
        ReadReport          = 0x00000001,
        NonReadReport       = 0x00000002,
        DeliveryReport      = 0x00000003,
        NonDeliveryReport   = 0x00000004,
        // Asked for by the mail transport module (182) for messages the application itself made;
        // GetMessageType tells no message so.
        ApplicationGenerated = 0x00000005
    }
}
