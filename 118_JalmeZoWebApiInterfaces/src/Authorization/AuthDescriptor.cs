using JalmeZo.WebApi.Interfaces.Delegate;
using JalmeZo.WebApi.Interfaces.Settings;

namespace JalmeZo.WebApi.Interfaces.Authorization
{
	/// <summary>
	/// Информация о сессии: данные о пользователе
	/// </summary>
	public class AuthDescriptor
	{
		/// <summary>
		/// OID залогиненного пользователя
		/// </summary>
		public string OID;
		/// <summary>
		/// Имя залогиненного пользователя
		/// </summary>
		public string UserName;
		/// <summary>
		/// Токен
		/// </summary>
		public string Token;
		/// <summary>
		/// Набор пользователей, для которых можно совершать действия вместо данного пользователя
		/// </summary>
		public DelegateUser[] DelegateUsers;
		/// <summary>
		/// Настройки пользователя
		/// </summary>
		public UserSettings Settings;
		/// <summary>
		/// Локализация или местоположение сервера
		/// </summary>
		public string ServerLocalization;
	}
}
