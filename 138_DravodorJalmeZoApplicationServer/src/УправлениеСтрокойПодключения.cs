using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Collections.Specialized;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator
{
	/// <summary>
	/// Управление строкой подключения.
	/// </summary>
	internal static class УправлениеСтрокойПодключения
	{
		#region Константа
		/// <summary>
		/// Параметры строки подключения MSSQL.
		/// </summary>
		public static class Параметры
		{
			/// <summary>
			/// Canonical key names that Нормализовать rewrites synonyms into. The helpers here
			/// query only these names.
			/// </summary>
			public const string IntegratedSecurity = "Integrated Security";

			public const string PersistSecurityInfo = "Persist Security Info";

			/// <summary>
			/// Параметр "Initial Catalog" (Исходный каталог).
			/// </summary>
			public const string InitialCatalog = "Initial Catalog";

			public const string Server = "Server";

			public const string UserID = "User ID";
			public const string Password = "Password";
			public const string UserInstance = "User Instance";
			public const string Pooling = "Pooling";

			/// <summary>
			/// Keys listed here are folded into the canonical name by Нормализовать. Keys not
			/// listed are left as parsed.
			/// </summary>
			public static readonly string[] СинонимыIntegratedSecurity = new string[]{"Trusted_Connection"};
			public static readonly string[] СинонимыInitialCatalog = new string[]{"Database"};
			public static readonly string[] СинонимыServer = new string[]{"Data Source", "Address", "Addr", "Network Address"};
			public static readonly string[] СинонимыUserID = new string[]{"uid", "User"};
			public static readonly string[] СинонимыPassword = new string[]{"Pwd"};
		} //Параметры

		/// <summary>
		/// Приводит синонимы к параметр к одному виду.
		/// </summary>
		/// <param name="параметрыИЗначения">Все значения строки подключения.</param>
		/// <param name="параметр">Параметр, значения которого нужно привести к одному виду.</param>
		/// <param name="синонимыПараметра">Синонимы к параметру.</param>
		private static void _ПреобразоватьСинонимыПараметра(StringDictionary параметрыИЗначения,
			string параметр, params string[] синонимыПараметра)
		{
			// была ли произведена замена
			bool wasReplace = false;
			// предыдущее значение параметра
			string value = null;
			// Every synonym present is removed. If several are present, the last one in list order
			// supplies the value, e.g. "Data Source=A;Addr=B" leaves Server=B.
			for (int synonimIndex = 0; synonimIndex < синонимыПараметра.Length; ++synonimIndex)
			{
				string synonim = синонимыПараметра[synonimIndex];
				if (параметрыИЗначения.ContainsKey(synonim))
				{
					wasReplace = true;
					value = параметрыИЗначения[synonim];
					параметрыИЗначения.Remove(synonim);
				}
			}

			if (wasReplace)
			{
				// A canonical key already present wins, but the synonyms are still dropped, e.g.
				// "Server=X;Data Source=Y" becomes "Server=X".
				if (!параметрыИЗначения.ContainsKey(параметр))
				{
					параметрыИЗначения.Add(параметр, value);
				}
			}
		} //_ПреобразоватьСинонимыПараметра ( StringDictionary, string, params string[])
		#endregion

		#region Взаимодействие со строкой подключения к СУБД
		/// <summary>
		/// Нормализовать строку подключения.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Нормализованная строка подключения.</returns>
		public static string Нормализовать(string строкаПодключения)
		{
			// StringDictionary compares keys case-insensitively, so "data source" is caught as
			// well.
			System.Collections.Specialized.StringDictionary параметрыИЗначения =
				ConnectionStringManagement.Parse(строкаПодключения);
			// The synonym lists are disjoint, so the order of these calls does not affect the
			// result.
			_ПреобразоватьСинонимыПараметра(параметрыИЗначения, Параметры.IntegratedSecurity,
				Параметры.СинонимыIntegratedSecurity);
			_ПреобразоватьСинонимыПараметра(параметрыИЗначения, Параметры.InitialCatalog,
				Параметры.СинонимыInitialCatalog);
			_ПреобразоватьСинонимыПараметра(параметрыИЗначения, Параметры.Server,
				Параметры.СинонимыServer);
			_ПреобразоватьСинонимыПараметра(параметрыИЗначения, Параметры.UserID,
				Параметры.СинонимыUserID);
			_ПреобразоватьСинонимыПараметра(параметрыИЗначения, Параметры.Password,
				Параметры.СинонимыPassword);
			return
				ConnectionStringManagement.Compile(параметрыИЗначения);
		} //Нормализовать

		/// <summary>
		/// Удалить секретную информацию (пароль) из строки подключения.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Строка подключения без секретной информации (пароли).</returns>
		public static string УдалитьСекретнуюИнформацию(string строкаПодключения)
		{
			// Only the key name "Password" is passed, so a string still using "Pwd" should be
			// normalized first, as GetConnectionStringDisplayForm does.
			return
				ConnectionStringManagement.RemoveParameter(строкаПодключения, Параметры.Password);
		} //УдалитьСекретнуюИнформацию

		/// <summary>
		/// Удалить сохранение безопасности.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Строка подключения без сохранения безопасности.</returns>
		public static string УдалитьPersistSecurityInfo(string строкаПодключения)
		{
			return
				ConnectionStringManagement.RemoveParameter(строкаПодключения, Параметры.PersistSecurityInfo);
		} // УдалитьPersistSecurityInfo

		/// <summary>
		/// Удалить исходный каталог.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Строка подключения без исходного каталога.</returns>
		public static string УдалитьInitialCatalog(string строкаПодключения)
		{
			return
				ConnectionStringManagement.RemoveParameter(строкаПодключения, Параметры.InitialCatalog);
		} //УдалитьInitialCatalog

		/// <summary>
		/// Установить исходный каталог.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="initialCatalog">Новый исходный каталог.</param>
		/// <returns>Строка подключения с обновлённым исходным каталогом.</returns>
		public static string УстановитьInitialCatalog(string строкаПодключения, string initialCatalog)
		{
			return ConnectionStringManagement.SetParameterValue(строкаПодключения, Параметры.InitialCatalog, initialCatalog);
		} //УстановитьInitialCatalog

		/// <summary>
		/// Получить отображаемое имя хранилища данных из строки подключения.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Отображаемое имя хранилища данных из строки подключения.</returns>
		public static string ПолучитьОтображаемоеИмяХранилищаДанных(string строкаПодключения)
		{
			string[] values =
				ConnectionStringManagement.GetParameterValues(строкаПодключения, Параметры.Server,
				Параметры.InitialCatalog);
			// For example, Server=SRV with Initial Catalog=Docs gives "Docs@SRV".
			return values[1] + "@" + values[0];
		} //ПолучитьОтображаемоеИмяХранилищаДанных

		/// <summary>
		/// Получить Исходный каталог из строки подключения.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Исходный каталог из строки подключения.</returns>
		public static string ПолучитьInitialCatalog(string строкаПодключения)
		{
			return ConnectionStringManagement.GetParameterValue(строкаПодключения, Параметры.InitialCatalog);
		} //ПолучитьInitialCatalog

		/// <summary>
		/// Установить имя сервера.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="сервер">Имя сервера.</param>
		/// <returns>Строка подключения с обновленным сервером.</returns>
		public static string УстановитьСервер(string строкаПодключения, string сервер)
		{
			return ConnectionStringManagement.SetParameterValue(строкаПодключения, Параметры.Server, сервер);
		} //УстановитьСервер

		/// <summary>
		/// Получить имя сервера.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Имя сервера.</returns>
		public static string ПолучитьСервер(string строкаПодключения)
		{
			return ConnectionStringManagement.GetParameterValue(строкаПодключения, Параметры.Server);
		} //ПолучитьСервер

		/// <summary>
		/// Удалить сохранение безопасности и исходный каталог.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Строка подключения без сохранения безопасности и исходного каталога.</returns>
		public static string УдалитьPersistSecurityInfoИInitialCatalog(string строкаПодключения)
		{
			return
				ConnectionStringManagement.RemoveParameters(строкаПодключения, Параметры.PersistSecurityInfo,
				Параметры.InitialCatalog);
		} //УдалитьPersistSecurityInfoИInitialCatalog

		/// <summary>
		/// Удалить сохранение безопасности и установить в качестве исходного каталога мастер каталог без сохранения безопасности.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Строка подключения без сохранения безопасности и с установленным исходным каталогом как master каталог без сохранения безопасности.</returns>
		public static string УдалитьPersistSecurityInfoИУстановитьMasterInitialCatalog(
			string строкаПодключения)
		{
			// Persist Security Info is removed and the catalog is forced to master, so
			// server-level commands work whatever database the string named.
			return
				УстановитьInitialCatalog(
				УдалитьPersistSecurityInfo(строкаПодключения), MasterInitialCatalog);
		} //УдалитьPersistSecurityInfoИУстановитьMasterInitialCatalog

		/// <summary>
		/// Получить отображаемую форму строки подключения.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <returns>Отображаемая форма строки подключения.</returns>
		public static string ПолучитьОтображаемуюФорму(string строкаПодключения)
		{
			// The password is stripped before the display form is built. The listed keys are the
			// ones passed for display.
			return
				ConnectionStringManagement.GetDisplayForm(УдалитьСекретнуюИнформацию(строкаПодключения), true,
				Параметры.Server, Параметры.IntegratedSecurity, Параметры.UserID,
				Параметры.PersistSecurityInfo, Параметры.InitialCatalog);
		} //ПолучитьОтображаемуюФорму

		/// <summary>
		/// Разделить строку подключения на исходный каталог и остаток.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="initialCatalog">Исходный каталог.</param>
		/// <returns>Строка подключения без исходного каталога.</returns>
		public static string РазделитьСтрокуПодключенияНаInitialCatalogИОстаток(
			string строкаПодключения, out string initialCatalog)
		{
			// For example, "Server=S;Initial Catalog=D" yields D and returns "Server=S". A missing
			// catalog throws ArgumentException, which DoesDataStorageExist catches by type.
			initialCatalog = ПолучитьInitialCatalog(строкаПодключения);
			if (initialCatalog == null)
			{
				throw new System.ArgumentException(Properties.Resources.String3);
			}
			return УдалитьInitialCatalog(строкаПодключения);
		} //РазделитьСтрокуПодключенияНаInitialCatalogИОстаток

		#endregion

		#region Константы для взаимодействия со строкой подключения к СУБД
		/// <summary>
		/// Исходный каталог мастера.
		/// </summary>
		public const string MasterInitialCatalog = "master";
		#endregion

		#region Работа с серверами
		/// <summary>
		/// Признак того, что имя сервера соответствует локальному серверу.
		/// </summary>
		/// <param name="имяСервера">Имя сервера.</param>
		/// <returns>Истина, если имя сервера соответствует локальному серверу.</returns>
		public static bool ЯвляетсяЛокальнымСервером(string имяСервера)
		{
			// Comparison is done in upper case. On machine PC1, "(local)\A", "pc1" and "PC1\A"
			// count as local; "PC2\A" does not.
			имяСервера = имяСервера.ToUpperInvariant();

			// A prefix match, so "(local)\INST" counts as local too.
			if (имяСервера.StartsWith(ИмяЛокальногоСервера.ToUpperInvariant()))
			{
				return true;
			}
			var изМашины = System.Environment.MachineName.ToUpperInvariant();
			if (имяСервера == изМашины) return true;
			var updsrv = имяСервера.Split('\\');
			// Exactly one backslash, with the part before it equal to the machine name.
			if (updsrv != null && updsrv.Length == 2 && updsrv[0] == изМашины)
			{
				// ТЕКУЩАЯ_МАШИНА\ИМЯ_СЕРВЕРА_БАЗЫ_ДАННЫХ
				return true;
			}
			return false;
		} // ЯвляетсяЛокальнымСервером ( string )
		/// <summary>
		/// Локальный сервер.
		/// </summary>
		public const string ИмяЛокальногоСервера = "(local)";
		#endregion
	} //УправлениеСтрокойПодключения
}
