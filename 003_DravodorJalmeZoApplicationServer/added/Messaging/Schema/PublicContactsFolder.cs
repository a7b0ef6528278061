namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	/// <summary>
	/// The folder of shared contacts inside PublicContactsStorage (under its Folders attribute).
	/// No part held its OIDs; they are this build's own.
	/// </summary>
	public class PublicContactsFolder
	{
		public static readonly DS.OID OID = Converters.OID.FromString("00000001767FDC6365784B5398BF6BBECEAB6CD5");

		public class Category
		{
			public static readonly DS.OID OID = Converters.OID.FromString("000000045D910D7BF4B34A649774893B2772CD9F");
			public static readonly string Name = "JalmeZo.System.Messaging.Public contacts folder";
		}
	}
}
