/*
 * Immutable description of a reply: the message being answered, the kind of reply and, optionally,
 * a RecipientFrom address.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	public class ReplyInfo
	{
		public ReplyInfo(IObjectHolder sourceMessage, ReplyType replyType, AddressDescription2 recipientFrom)
		{
			SourceMessage = sourceMessage;
			ReplyType = replyType;
			RecipientFrom = recipientFrom;
		}
		
		/// <summary>
		/// This constructor leaves RecipientFrom at its default value.
		/// </summary>
		public ReplyInfo (IObjectHolder sourceMessage, ReplyType replyType)
		{
			SourceMessage = sourceMessage;
			ReplyType = replyType;
		}
		
		public IObjectHolder SourceMessage { get; private set; }
		public ReplyType ReplyType { get; private set; }
		public AddressDescription2 RecipientFrom { get; private set; }
	}
}
