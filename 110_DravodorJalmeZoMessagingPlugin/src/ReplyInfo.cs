/*
 * Holds the inputs for building a reply: the source message, the reply type and, optionally, the
 * sender's address description. All three are fixed at construction.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    /// <summary>
    /// ReplyInfo class
    /// </summary>
    public class ReplyInfo
    {
        public ReplyInfo(IObjectHolder sourceMessage, ReplyType replyType, AddressDescription2 recipientFrom)
        {
            this.SourceMessage = sourceMessage;
            this.ReplyType = replyType;
            this.RecipientFrom = recipientFrom;
        }

        /// <summary>
        /// With this constructor, RecipientFrom is left null.
        /// </summary>
        public ReplyInfo(IObjectHolder sourceMessage, ReplyType replyType)
        {
            this.SourceMessage = sourceMessage;
            this.ReplyType = replyType;
        }

        /// <summary>
        /// The setters are private, so no code outside the class can change these values after
        /// construction.
        /// </summary>
        public IObjectHolder SourceMessage { get; private set; }
        public ReplyType ReplyType { get; private set; }
        public AddressDescription2 RecipientFrom { get; private set; }
    }
}
