namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
	using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;

	/// <summary>
	/// Управление строкой подключения.
	/// </summary>
	internal static class УправлениеСтрокойПодключения
	{
		#region Параметры

		/// <summary>
		/// Параметры строки подключения.
		/// </summary>
		public static class Параметры
		{
			/// <summary>
			/// Имя источника данных.
			/// </summary>
			public const string DataSource = "Data Source";

			/// <summary>
			/// Идентификатор пользователя.
			/// </summary>
			public const string UserId = "User Id";

			/// <summary>
			/// Пароль.
			/// </summary>
			public const string Password = "Password";
		}

		#endregion

		#region Запрос

		/// <summary>
		/// Выдаёт имя источника данных.
		/// </summary>
		public static string ПолучитьDataSource(
			string строкаПодключения)
		{
			return ConnectionStringManagement.GetParameterValue(строкаПодключения, Параметры.DataSource);
		}

		/// <summary>
		/// Выдаёт идентификатор пользователя.
		/// </summary>
		public static string ПолучитьUserId(
			string строкаПодключения)
		{
			return ConnectionStringManagement.GetParameterValue(строкаПодключения, Параметры.UserId);
		}

		/// <summary>
		/// Удаляет секретную информацию из строки подключения.
		/// </summary>
		public static string УдалитьСекретнуюИнформацию(
			string строкаПодключения)
		{
			// Only Password is removed, so Data Source and User Id stay available for display.
			return ConnectionStringManagement.RemoveParameter(строкаПодключения,		//Secret information.
				Параметры.Password);
		}

		#endregion

		#region Отображение

		/// <summary>
		/// Выдаёт форму отображения строки подключения.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Форма отображения.</returns>
		public static string ПолучитьОтображаемуюФорму(
			string строкаПодключения)
		{
			// The display form is built from the password-free string and names only Data Source
			// and User Id.
			return ConnectionStringManagement.GetDisplayForm(
				УдалитьСекретнуюИнформацию(строкаПодключения),
				true,
				Параметры.DataSource, Параметры.UserId);
		}

		#endregion
	}
}
