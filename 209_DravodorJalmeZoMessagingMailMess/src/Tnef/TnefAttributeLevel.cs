namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// The level byte that precedes every TNEF attribute.
	/// </summary>
	public enum TnefAttributeLevel : byte
	{
		Message = 0x01,
		Attachment = 0x02,
		/// <summary>
		/// An embedded message is a TNEF stream of its own, so its attributes are message-level
		/// there.
		/// </summary>
		MessageSubObject = Message
	}
}
