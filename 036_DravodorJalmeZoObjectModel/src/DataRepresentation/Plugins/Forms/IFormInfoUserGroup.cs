namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Determines the user group.
    /// </summary>
	public interface IFormInfoUserGroup
	{
		/// <summary>
		/// Gets the groups for forms.
		/// </summary>
		/// <value>The groups.</value>
		DS.OID[] UserGroups { get; }
	}
}
