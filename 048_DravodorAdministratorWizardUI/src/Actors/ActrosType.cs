namespace Dravodor.AdministratorWizard.UI.Actors
{
	/// <summary>
	/// Which actors an ActorsContainer lists: users or groups.
	/// </summary>
	public enum ActrosType
	{
		User,
		Group
	}
}
