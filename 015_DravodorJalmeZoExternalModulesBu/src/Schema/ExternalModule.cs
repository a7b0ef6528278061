namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
	/// <summary>
	/// Определяет имя внешнего модуля
	/// </summary>
	public static class ExternalModule
	{
		/// <summary>
		/// Имя внешнего модуля
		/// </summary>
		public const string Name = "Business logic";
	}

}
