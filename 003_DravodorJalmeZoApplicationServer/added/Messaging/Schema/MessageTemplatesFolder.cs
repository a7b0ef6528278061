namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// The folder under the service dictionaries that holds the server's notification message
	/// templates (see Notifications). No part held its OIDs; they are this build's own.
	/// </summary>
	public class MessageTemplatesFolder
	{
		public static readonly DS.OID OID = Converters.OID.FromString("00000000D7B980CCB1184E2D9FEBA42CC8C9E2E5");

		public class Category
		{
			public static readonly DS.OID OID = Converters.OID.FromString("00000004C71EC3E449934CF09734F480758C1338");
			public static readonly string Name = "JalmeZo.System.Messaging.Message templates folder";
		}
	}
}
