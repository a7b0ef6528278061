/*
 * Gives the unique name and object identifier of the outbound message category in messaging.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Messaging
{
	public class OutboundMessage
	{
		public class Category
		{
			public const string UniqueName = "JalmeZo.EDMS.Messaging.Outbound message";
			/// <summary>
			/// Parsed once, on first use.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043982F14DD9334A9884DF7DC22209EC41");
		}
	}
}
