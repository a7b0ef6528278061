namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
	/// <summary>
	/// Category of a view bound to an attribute (the container the view shows). No part held it; the OID is this build's own.
	/// </summary>
	public class AttributiveView
	{
		public static class Category
		{
			public const string Name = "JalmeZo.System.Views.Attributive view";
			public static readonly DS.OID OID = Converters.OID.FromString("000000045186ABDEC63E44E0BE97E16A3FFCB739");
		}
	}
}
