namespace JalmeZo.WebApi.Interfaces.Authorization
{
	/// <summary>
	/// Определене данных для авторизации
	/// </summary>
	public class LoginDescriptor
	{
		/// <summary>
		/// Логин
		/// </summary>
		public string Login { get; set; }
		/// <summary>
		/// Пароль
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// Тип авторизации
		/// </summary>
		public string AuthType { get; set; }
	}
}
