namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Plugin.PhysicalPersonInplaceContainerForm
{
	/// <summary>
	/// Action names of the in-place person container form; the strings must match the names under
	/// which the actions are registered, or lookups by name fail.
	/// </summary>
	public static class ActionNames
	{
		/// <summary>
		/// Имя действия для действия.
		/// </summary>
		public static readonly string ActionAdd = "PhysicalPersonInplaceContainerForm.ActionAdd";
		/// <summary>
		/// Имя действия для действия.
		/// </summary>
		public static readonly string ActionEdit = "PhysicalPersonInplaceContainerForm.ActionEdit";
		/// <summary>
		/// Имя действия для действия.
		/// </summary>
		public static readonly string ActionDelete = "PhysicalPersonInplaceContainerForm.ActionDelete";
	}
}
