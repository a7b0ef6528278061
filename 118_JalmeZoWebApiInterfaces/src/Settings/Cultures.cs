namespace JalmeZo.WebApi.Interfaces.Settings
{
	/// <summary>
	/// Источник настройки языка культуры
	/// </summary>
	public enum CultureSourceType
	{
		/// <summary>
		/// Из настроек сервера
		/// </summary>
		FromServer = 0,
		/// <summary>
		/// Из текущих системных настроек
		/// </summary>
		CurrentSystemSettings = 1,
		/// <summary>
		/// Установлено пользователем
		/// </summary>
		SetByUser = 2
	}

	/// <summary>
	/// Настройки культуры
	/// </summary>
	public class CultureSettings
	{
		/// <summary>
		/// Источник настройки языка культуры
		/// </summary>
		public CultureSourceType CultureSource { get; set; }

		/// <summary>
		/// Имя установленной пользователем культуры
		/// </summary>
		public string UserCultureName { get; set; }
	}
}
