namespace Dravodor.AdministratorWizard.UI.NavigationList
{
	/// <summary>
	/// Handles the choice of an item of the navigation list.
	/// </summary>
	public delegate void NavigationListItemgEventHandler(object sender, NavigationListItemEventArgs e);
}
