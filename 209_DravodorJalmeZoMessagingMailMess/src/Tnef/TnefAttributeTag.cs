namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// Attribute identifiers of a TNEF stream (MS-OXTNEF): the low word is the attribute id, the
	/// high word its legacy data type. Some attributes are known under two names.
	/// </summary>
	public enum TnefAttributeTag : int
	{
		RequestResponse = 0x00040009,
		ResponseRequested = RequestResponse,
		MessageClass = 0x00078008,
		AttachData = 0x0006800F,
		AttachTitle = 0x00018010,
		AttachMetaFile = 0x00068011,
		AttachCreateDate = 0x00038012,
		AttachModifyDate = 0x00038013,
		/// <summary>
		/// Opens an attachment: the attachment attributes that follow belong to it.
		/// </summary>
		AttachRenderData = 0x00069002,
		AttachRenddata = AttachRenderData,
		/// <summary>
		/// The message's MAPI properties (attMsgProps).
		/// </summary>
		MapiProperties = 0x00069003,
		MsgProps = MapiProperties,
		/// <summary>
		/// One row of MAPI properties per recipient.
		/// </summary>
		RecipientTable = 0x00069004,
		/// <summary>
		/// The attachment's MAPI properties.
		/// </summary>
		Attachment = 0x00069005,
		TnefVersion = 0x00089006,
		OemCodepage = 0x00069007
	}
}
