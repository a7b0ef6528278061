using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// The category of received messages (the signed and encrypted inbound categories derive from
	/// it) and the tags that only received messages carry.
	/// </summary>
	public class InboundMessage : Message
	{
		public static readonly new DS.OID CategoryOID = Converters.OID.FromString("00000004238E47A7A9ED45CF8454DDCF0ADC0D71");
		public static readonly new string CategoryName = "JalmeZo.System.Messaging.Inbound message";

		public static readonly DS.TPropertyTag PR_MESSAGE_DELIVERY_TIME = OutboundMessage.PR_MESSAGE_DELIVERY_TIME;
		/// <summary>The header block of the received message as it came, UTF-8 text in a binary value.</summary>
		public static readonly DS.TPropertyTag PR_INTERNET_HEADERS = Converters.PropertyTag.FromInt32(0x007D0102);
		public static readonly DS.TPropertyTag PR_SUBJECT_PREFIX = Converters.PropertyTag.FromInt32(0x003D001E);
		public static readonly DS.TPropertyTag PR_MESSAGE_DOWNLOAD_TIME = Converters.PropertyTag.FromInt32(0x0E180003);
		public static readonly DS.TPropertyTag PR_RCVD_REPRESENTING_SEARCH_KEY = Converters.PropertyTag.FromInt32(0x00520102);
		public static readonly DS.TPropertyTag PR_RCVD_REPRESENTING_OID = Converters.PropertyTag.FromInt32(0x00430F00);
		public static readonly DS.TPropertyTag PR_READ_RECEIPT_ENTRYID = Converters.PropertyTag.FromInt32(0x00460102);
		public static readonly DS.TPropertyTag PR_READ_RECEIPT_ENTRYID_OID = Converters.PropertyTag.FromInt32(0x00460F00);
		public static readonly DS.TPropertyTag PR_RECEIVED_BY_ENTRYID = Converters.PropertyTag.FromInt32(0x003F0102);
		public static readonly DS.TPropertyTag PR_RECEIVED_BY_ENTRYID_OID = Converters.PropertyTag.FromInt32(0x003F0F00);
		public static readonly DS.TPropertyTag PR_RECEIVED_BY_SEARCH_KEY = Converters.PropertyTag.FromInt32(0x00510102);
		public static readonly DS.TPropertyTag PR_REPLY_RECIPIENT_ENTRIES = Converters.PropertyTag.FromInt32(0x004F0102);
		public static readonly DS.TPropertyTag PR_REPLY_RECIPIENT_NAMES = Converters.PropertyTag.FromInt32(0x0050001E);
		public static readonly DS.TPropertyTag PR_REPORT_ENTRYID = Converters.PropertyTag.FromInt32(0x00450102);
		public static readonly DS.TPropertyTag PR_REPORT_ENTRYID_OID = Converters.PropertyTag.FromInt32(0x00450F00);
		public static readonly DS.TPropertyTag PR_SENDER_ENTRYID_OID = PR_SENDER_OID;
		public static readonly DS.TPropertyTag PR_SENDER_SEARCH_KEY = Converters.PropertyTag.FromInt32(0x0C1D0102);
		public static readonly DS.TPropertyTag PR_SENT_REPRESENTING_ENTRYID_OID = PR_SENT_REPRESENTING_OID;
		public static readonly DS.TPropertyTag PR_SENT_REPRESENTING_SEARCH_KEY = Converters.PropertyTag.FromInt32(0x003B0102);
		public static readonly DS.TPropertyTag PR_SENTMAIL_ENTRYID_OID = Converters.PropertyTag.FromInt32(0x0E0A0F00);

		/// <summary>
		/// The tag the mail transport module (182) stores the POP3 message id of a downloaded message
		/// under (a string). No part holds its value; this build's own tag in the named-property range.
		/// </summary>
		public static readonly DS.TPropertyTag Pop3IdTag = Converters.PropertyTag.FromUInt32(0x85A0001E);
	}
}
