namespace JalmeZo.WebApi.Interfaces.Settings
{
	/// <summary>
	/// Настройки пользователя
	/// </summary>
	public class UserSettings
	{
		/// <summary>
		/// Настройки культуры
		/// </summary>
		public CultureSettings Culture { get; set; }
		/// <summary>
		/// Хеш по настройкам пользователя
		/// </summary>
		public string Hash { get; set; }
	}
}
