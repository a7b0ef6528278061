namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
	/// <summary>
	/// Unique names of the document card's own commands.
	/// </summary>
	public static class ActionNames
	{
		public const string ActionLock = "_ActionLock";
		public const string ActionUnlock = "_ActionUnlock";
	}
}
