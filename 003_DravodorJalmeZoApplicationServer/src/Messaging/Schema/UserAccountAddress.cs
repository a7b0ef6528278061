
/*
 * Holds only the OID and unique name of the user account address category; no attributes are
 * declared for it.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	public static class UserAccountAddress
	{
		public static class Category
        {
			public static readonly DS.OID OID = Converters.OID.FromString("00000004812E54FA063C42B788A1AD15B440D786");
			public static readonly string UniqueName = "JalmeZo.System.Messaging.User account address";
        }
	}
}
