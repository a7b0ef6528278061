using System;
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator
{
	// Используется как интерфейс для соединения между Конфигуратором и Шаблоном.
	public interface INonTemplatableConfigurator
		: IDisposable
	{
		/// <summary>
		/// Inserted into the cleanup step descriptions.
		/// </summary>
		string DisplayName
		{
			get;
		}

		/// <summary>
		/// Sort position among configurators.
		/// </summary>
		int Order
		{
			get;
		}

		string DatabaseProviderAssemblyDirectory
		{
			get;
		}

		AssemblyName DatabaseProviderAssemblyName
		{
			get;
		}

		/// <summary>
		/// Проверяет корректность строки подключения. Не подключается к серверу.
		/// </summary>
		/// <param name="connectionString">Строка подключения для проверки.
		/// </param>
		/// <exception cref="System.ArgumentNullException">Строка подключения 
		/// представляет собой null-ссылку.
		/// </exception>
		/// <exception cref="Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configuration.ConfigurationException">
		/// Строка подключения не является корректной.
		/// </exception>
		void ValidateConnectionString(string connectionString);

		/// <summary>
		/// Проверяет, можно ли подключиться к серверу баз данных по заданной 
		/// строке подключения.
		/// Игнорирует конкретную базу данных на сервере, указанную в строке 
		/// подключения. 
		/// Игнорирует режим проверки доступности, установленный в сайте.
		/// </summary>
		/// <param name="connectionString">Строка подключения для проверки.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// Строка подключения представляет собой null-ссылку.
		/// </exception>
		/// <exception cref="Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configuration.ConfigurationException">
		/// Строка подключения не проходит проверку 
		/// Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configuration.IConfigurator.ValidateConnectionString. 
		/// Невозможно подключиться к серверу по данной строке подключения.
		/// </exception>
		void CheckConnectionToServer(string connectionString);

		/// <summary>
		/// Проверяет возможность подключения к серверу и существование 
		/// базы данных по заданной строке подключения.
		/// Игнорирует режим проверки доступности, установленный в сайте.
		/// </summary>
		/// <param name="connectionString">Строка подключения для проверки.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// Строка подключения представляет собой null-ссылку.
		/// </exception>
		/// <exception cref="Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configuration.ConfigurationException">
		/// Строка подключения не проходит проверку 
		/// Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configuration.IConfigurator.ValidateConnectionString
		/// </exception>
		/// <exception cref="Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configuration.Template.DatabaseNotExistsException">
		/// Строка подключения допустима (строка подключения содержит 
		/// адрес сервера и имя базы данных), но указанная база данных на 
		/// сервере не существует.
		/// </exception>
		/// <exception cref="Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configuration.ConfigurationException">
		/// Невозможно подключиться к серверу по данной строке подключения.
		/// </exception>
		void CheckConnectionToServerAndDatabase(string connectionString);

		/// <summary>
		/// Display methods turn the raw connection string into names for the user; the storage name
		/// goes into the deletion step's description.
		/// </summary>
		string GetConnectionStringDisplayForm(string connectionString);

		string GetServerDisplayNameFromConnectionString(string connectionString);

		string GetDataStorageDisplayNameFromConnectionString(string connectionString);

		/// <summary>
		/// Reports whether the storage named in the connection string exists.
		/// </summary>
		bool DoesDataStorageExist(string connectionString);

		string ConnectionStringTemplate
		{
			get;
		}

		/// <summary>
		/// Prepares the storage database from the given config file path and connection string.
		/// </summary>
		void PrepareStorageDataBase(string appConfigFilePath, string connectionString);
	}
}
