using System.Threading.Tasks;
using JalmeZo.WebApi.Interfaces.Delegate;
using JalmeZo.WebApi.Interfaces.Mails;
using JalmeZo.WebApi.Interfaces.Tasks;

namespace JalmeZo.WebApi.Interfaces.DashBoard
{
	/// <summary>
	/// Информация о сессии: данные о пользователе, используется для инициализации системы
	/// </summary>
	public class DashBoardInfo
	{
		/// <summary>
		/// Имя залогиненного пользователя
		/// </summary>
		public string Login { get; set; }
		/// <summary>
		/// Информация по входящей почте (используется в Dashboard при инициализации проекта)
		/// </summary>
		public MailBoard Mail { get; set; }
		/// <summary>
		/// Информация по задачам (используется в Dashboard при инициализации проекта)
		/// </summary>
		public TaskBoard Task { get; set; }
		/// <summary>
		/// Набор пользователей, для которых можно совершать действия вместо данного пользователя
		/// </summary>
		public DelegateUser[] DelegateUsers { get; set; }
		/// <summary>
		/// Локализация или местоположение сервера
		/// </summary>
		public string ServerLocalization { get; set; }
		/// <summary>
		/// Хеш-код для настроек пользователя.
		/// Если введён hashUserSettings и он не совпадает с
		/// информацией, имеющейся на сервере, то информация
		/// запрашивается у сервера
		/// </summary>
		public string HashUserSettings { get; set; }
	}
}
