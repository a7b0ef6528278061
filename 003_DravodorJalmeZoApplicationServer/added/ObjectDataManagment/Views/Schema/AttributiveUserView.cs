namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
	/// <summary>
	/// Category of a user's own view bound to an attribute. No part held it; the OID is this build's own.
	/// </summary>
	public class AttributiveUserView
	{
		public static class Category
		{
			public const string Name = "JalmeZo.System.Views.Attributive user view";
			public static readonly DS.OID OID = Converters.OID.FromString("0000000458F865BEC0A24A38890CAFF97CCE3C21");
		}
	}
}
