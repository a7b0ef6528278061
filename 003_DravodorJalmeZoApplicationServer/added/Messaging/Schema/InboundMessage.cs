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
	}
}
