namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users
{
	/// <summary>
	/// Contains information about inplace forms.
	/// </summary>
	public static class Forms
	{
		/// <summary>
		/// Information about inplace form in user's Properties tab.
		/// </summary>
		public static class PropertiesControl
		{
			/// <summary>
			/// Unique name of the plugin.
			/// </summary>
			public const string UniqueName = "{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E59}";
		}
	}
}
