namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
	/// <summary>
	/// Schema of the views an attribute carries (attributive views). No part held it: the server's view manager
	/// (133 Views/Manager) reads an attribute's shared and per-user views through the same properties as
	/// ObjectWithViews, so these name them.
	/// </summary>
	public class ObjectWithAttributiveViews
	{
		public static class Attributes
		{
			public static class Views
			{
				public static readonly string Name = ObjectWithViews.Attributes.Views.Name;
				public static readonly DS.TPropertyTag Tag = ObjectWithViews.Attributes.Views.Tag;
			}

			public static class UserViews
			{
				public static readonly string Name = ObjectWithViews.Attributes.UserViews.Name;
				public static readonly DS.TPropertyTag Tag = ObjectWithViews.Attributes.UserViews.Tag;
			}
		}
	}
}
