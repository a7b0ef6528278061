namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Временная папка.
	/// </summary>
	public static class TempFolder
	{
		/// <summary>
		/// Имя папки.
		/// </summary>
		public const string EDI = "EDI";

		// Используется в CreateSendManager.
		public const string EDI_SENDMGR = "EDI_SENDMGR";
		// Используется в ExternalModuleClientAPI и ExternalModuleAPI.
		public const string EDI_APPROVAL_CLIENT = "EDI_APPROVAL_CLI";
	}
}
