using System;
using System.Data.SqlClient;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator
{
	/// <summary>
	/// Нешаблонный конфигуратор.
	/// </summary>
	internal class НешаблонизируемыйКонфигуратор : INonTemplatableConfigurator, IDisposable
	{
		#region Конструктор

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <remarks>
		/// Конструктор приватный, а значит, этот класс нельзя создавать извне.
		/// </remarks>
		private НешаблонизируемыйКонфигуратор()
		{
		} //НешаблонизируемыйКонфигуратор

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Этот метод не должен никогда вызываться, потому что экземпляр класса не создается явным образом,
		/// а хранится в экземпляре класса ДоступККонфигуратору.
		/// </summary>
		public void Dispose()
		{
			// Any disposal attempt throws, so callers must not wrap this shared instance in a
			// using block.
			throw new InvalidOperationException();
		} //Dispose

		#endregion

		#region Экземпляр

		/// <summary>
		/// Экземпляр.
		/// </summary>
		public static readonly НешаблонизируемыйКонфигуратор Экземпляр = new НешаблонизируемыйКонфигуратор();

		#endregion

		#region INonTemplatableConfigurator Members

		#region IConfigurator Members

		/// <summary>
		/// Отображаемое название типа хранилища данных.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return "Microsoft SQL Server";
			}
		} //DisplayName

		/// <summary>
		/// Порядок конфигуратора относительно других конфигураторов.
		/// </summary>
		public int Order
		{
			get
			{
				return 1;
			}
		} //Order

		/// <summary>
		/// Каталог, в котором находится сборка поставщика базы данных.
		/// </summary>
		public string DatabaseProviderAssemblyDirectory
		{
			get
			{
				return null;
			}
		} //DatabaseProviderAssemblyDirectory

		// Реализация AssemblyName помещена в отдельный объект, поскольку она используется часто, и создавать ее при каждом обращении нецелесообразно.
		private static class DatabaseProviderAssemblyNameSingleton
		{
			/// <summary>
			/// Created on first access of the nested class and reused afterwards. The name carries
			/// no Version or Culture.
			/// </summary>
			public static readonly System.Reflection.AssemblyName Instance = new System.Reflection.AssemblyName("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL, PublicKeyToken=b32294fdd37a99e1");
		} //DatabaseProviderAssemblyNameSingleton
		/// <summary>
		/// Имя сборки поставщика базы данных.
		/// </summary>
		public System.Reflection.AssemblyName DatabaseProviderAssemblyName
		{
			get
			{
				return DatabaseProviderAssemblyNameSingleton.Instance;
			}
		} //DatabaseProviderAssemblyName

		/// <summary>
		/// Проверить строку подключения.
		/// </summary>
		/// <param name="connectionString">Проверяемая строка подключения.</param>
		/// <exception cref="System.ArgumentException">Строка подключения недействительна.</exception>
		public void ValidateConnectionString(string connectionString)
		{
			ConnectionStringManagement.Validate(connectionString);
		} //ValidateConnectionString

		/// <summary>
		/// Получить отображаемое форму строки подключения.
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <returns>Отображаемая форма строки подключения.</returns>
		public string GetConnectionStringDisplayForm(string connectionString)
		{
			// Synonyms such as Data Source or Database are rewritten to canonical keys first,
			// because the display helpers query only the canonical names.
			connectionString = УправлениеСтрокойПодключения.Нормализовать(connectionString);
			return УправлениеСтрокойПодключения.ПолучитьОтображаемуюФорму(connectionString);
		} //GetConnectionStringDisplayForm

		/// <summary>
		/// Получить отображаемое имя хранилища данных из строки подключения.
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <returns>Отображаемое имя хранилища данных из строки подключения.</returns>
		public string GetDataStorageDisplayNameFromConnectionString(string connectionString)
		{
			// The display name has the form "<catalog>@<server>".
			connectionString = УправлениеСтрокойПодключения.Нормализовать(connectionString);
			return УправлениеСтрокойПодключения.ПолучитьОтображаемоеИмяХранилищаДанных(connectionString);
		} //GetDataStorageDisplayNameFromConnectionString

		/// <summary>
		/// Проверить подключение к серверу БД используя указанную строку подключения.
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <exception cref="System.ArgumentException">Строка подключения недействительна.</exception>
		/// <exception cref="System.Exception">Ошибка при подключении к серверу.</exception>
		public void CheckConnectionToServer(string connectionString)
		{
			УправлениеСУБД.ПроверитьПодключение(connectionString);
		} //CheckConnectionToServer

		/// <summary>
		/// Получить отображаемое имя сервера, извлекаемое из строки подключения.
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <returns>Отображаемое имя сервера, извлекаемое из строки подключения.</returns>
		public string GetServerDisplayNameFromConnectionString(string connectionString)
		{
			// Unlike the display methods, this one does not normalize the string first.
			return УправлениеСтрокойПодключения.ПолучитьСервер(connectionString);
		} //GetServerDisplayNameFromConnectionString

		/// <summary>
		/// Определяет, существует ли хранилище данных, которое описывается указанной строкой подключения.
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <returns>true - хранилище данных существует, false - хранилище данных не существует.</returns>
		/// <exception cref="System.ArgumentException">Строка подключения недействительна.</exception>
		/// <exception cref="System.Exception">Ошибка при обращении к серверу.</exception>
		public bool DoesDataStorageExist(string connectionString)
		{
			string initialCatalog;
			try
			{
				// A string without Initial Catalog makes the split throw ArgumentException. That
				// is reported as "does not exist", while other failures propagate.
				connectionString = УправлениеСтрокойПодключения.РазделитьСтрокуПодключенияНаInitialCatalogИОстаток(connectionString, out initialCatalog);
			}
			catch (System.ArgumentException)
			{
				return false;
			}
			// The existence query runs against master, using the string with its catalog removed.
			return УправлениеСУБД.БазаДанныхСуществует(connectionString, initialCatalog);
		} //DoesDataStorageExist

		#endregion

		#region ISqlServerConfigurator Members

		/// <summary>
		/// Проверить подключение к серверу БД и доступ к хранилищу данных, описанному в указанной строке подключения
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <exception cref="System.ArgumentException">Ошибка в строке подключения.</exception>
		/// <exception cref="System.Exception">Ошибка при заполнении схемы.</exception>
		public void CheckConnectionToServerAndDatabase(string connectionString)
		{
			// Unlike CheckConnectionToServer, Initial Catalog is kept here, so the named database
			// itself must open.
			УправлениеСУБД.ПроверитьПодключениеИБазуДанных(connectionString);
		} //CheckConnectionToServerAndDatabase

		/// <summary>
		/// Шаблон строки подключения.
		/// </summary>
		public string ConnectionStringTemplate
		{
			get
			{
				return string.Empty;
			}
		} //ConnectionStringTemplate

		/// <summary>
		/// Подготовить хранилище данных.
		/// </summary>
		/// <param name="appConfigFilePath">Путь к файлу конфигурации приложения (app.config).</param>
		/// <param name="connectionString">Строка подключения.</param>
		public void PrepareStorageDataBase(string appConfigFilePath, string connectionString)
		{
		} //PrepareStorageDataBase

		#endregion

		#endregion
	} //НешаблонизируемыйКонфигуратор
}
