namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// Category of encrypted outbound messages (message class "IPM.Note.Secure"), the outbound
	/// counterpart of InboundMessageEncrypted. No part held its OID; it is this build's own.
	/// </summary>
	public class OutboundMessageEncrypted
	{
		public class Category
		{
			public static readonly DS.OID OID = Converters.OID.FromString("00000004E26D0DBC7EDE40C6881D319BF6DF94F3");
			public static readonly string Name = "JalmeZo.System.Messaging.Outbound message.Encrypted";
		}
	}
}
