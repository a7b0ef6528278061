namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Главенствующие ресурсы.
	/// </summary>
	public static class ExternalModule
	{
		/// <summary>
		/// Название модуля.
		/// </summary>
		public const string Name = "EDI";
	}

	/// <summary>
	/// Главенствующие ресурсы.
	/// </summary>
	public static class Licensing
	{
		/// <summary>
		/// Ключ продуктовой лицензии.
		/// </summary>
		public const string LicenseKey = Schema.ExternalModule.Name;
	}
}
