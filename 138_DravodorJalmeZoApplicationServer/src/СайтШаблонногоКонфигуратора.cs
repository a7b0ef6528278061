using System;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceProcess;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using HyperTemplate = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator
{
	/// <summary>
	/// Сайт шаблонного конфигуратора.
	/// </summary>
	internal class СайтШаблонногоКонфигуратора : HyperTemplate.ISite
	{
		#region Конструкторы

		/// <summary>
		/// Конструктор.
		/// </summary>
		private СайтШаблонногоКонфигуратора() { }

		#endregion
		#region Экземпляр

		/// <summary>
		/// The only instance; the constructor is private.
		/// </summary>
		public static readonly СайтШаблонногоКонфигуратора Экземпляр = new СайтШаблонногоКонфигуратора();

		#endregion

		#region Функции Interface

		/// <summary>
		/// Получить эскизное изображение для визуального представления конфигуратора хранилища данных.
		/// </summary>
		public Image ThumbnailImage
		{
			get
			{
				return Properties.Resources.Логотип_Microsoft_SQL_Server;
			}
		} //ThumbnailImage

		/// <summary>
		/// Создать элемент управления для ввода информации об аутентификации сервера.
		/// </summary>
		/// <returns>Созданный элемент управления.</returns>
		/// <remarks>
		/// Данный метод вызывается в методе <see cref="DatabaseProvider.Configurator.IConfigurator.UIWizardPages"/>.
		/// </remarks>
		public Control CreateAuthenticationUIControl()
		{
			// A new control on every call. GetServerConnectionString and SetServerConnectionString
			// cast their Control argument to this type, so they must receive a control created
			// here.
			return new ЭлементУправленияАутентификацией();
		} //CreateAuthenticationUIControl

		/// <summary>
		/// Получить строку подключения к серверу.
		/// </summary>
		/// <param name="originalConnectionString">
		/// Существующая строка подключения или null, если до этого в хранилище параметров конфигурирования была создана строка подключения.
		/// </param>
		/// <param name="serverName">
		/// Имя сервера или null, если до этого в хранилище параметров конфигурирования была создана строка подключения.
		/// </param>
		/// <param name="authenticatonUIControl">Элемент управления для ввода информации об аутентификации сервера.</param>
		/// <returns>Созданная строка подключения.</returns>
		/// <remarks>
		/// Данный метод вызывается во внутреннем обработчике события окончания обработки страницы <see cref="DatabaseProvider.Configurator.IConfigurator.UIWizardPages"/>.
		/// </remarks>
		public string GetServerConnectionString(string originalConnectionString, string serverName, Control authenticatonUIControl)
		{
			// Any other control type throws InvalidCastException.
			ЭлементУправленияАутентификацией typedAuthenticationUIControl =
				(ЭлементУправленияАутентификацией)authenticatonUIControl;

			System.Collections.Specialized.StringDictionary connectionStringElements;
			// A null or empty original starts from an empty set. Otherwise existing keys such as
			// Initial Catalog are kept, and only server and credentials are overwritten.
			if (string.IsNullOrEmpty(originalConnectionString))
			{
				connectionStringElements =
					new System.Collections.Specialized.StringDictionary();
			}
			else
			{
				connectionStringElements =
					ConnectionStringManagement.Parse(originalConnectionString);
			}

			if (serverName != null)
				connectionStringElements["Server"] = serverName;

			// Integrated security and SQL login exclude each other. Each branch removes the other
			// mode's keys, so the compiled string never carries both.
			if (typedAuthenticationUIControl.ФлажокИспользованияIntegratedSecurity.Checked)
			{
				connectionStringElements["Integrated Security"] = "true";
				connectionStringElements.Remove("User ID");
				connectionStringElements.Remove("Password");
			}
			else
			{
				connectionStringElements.Remove("Integrated Security");
				// Login and password are stored as entered, even when empty.
				connectionStringElements["User ID"] = typedAuthenticationUIControl.Login;
				connectionStringElements["Password"] = typedAuthenticationUIControl.Password;
			}

			return ConnectionStringManagement.Compile(connectionStringElements);
		} //GetServerConnectionString

		/// <summary>
		/// Returns "(local)" for a default instance, or "(local)\NAME" when the chosen service is
		/// named "MSSQL$NAME". With no matching service, "(local)" is returned.
		/// </summary>
		private string _DetectLocalSQLServer()
		{
			string serverName = УправлениеСтрокойПодключения.ИмяЛокальногоСервера;
			ServiceController service = null;

			// найти первую службу SQL-сервера
			var services = System.ServiceProcess.ServiceController.GetServices();
			var found = new System.Collections.Generic.List<ServiceController>();
			// The scan stops at the first matching service whether or not it is running, and that
			// service is used either way.
			for (int i = 0; i < services.Length; ++i)
			{
				var svcItem = services[i];
				string svcname = svcItem.ServiceName;
				// This is a case-sensitive substring match, not an exact name comparison.
				if (svcname.Contains("MSSQLSERVER") || svcname.Contains("MSSQL$"))
				{
					found.Add(svcItem);
					if (svcItem.Status != ServiceControllerStatus.Running)
					{
						break;
					}
					service = svcItem;
					break;
				}
			} // foreach Контроллер SQL-служб

			if (service == null && found != null && found.Count > 0)
				service = found[0]; // взять базовую службу если запущенных нет

			// Взять имя инстанции из имени сервера
			if (service != null)
			{
				// For example, "MSSQL$INST" splits into two parts and gives "(local)\INST".
				// "MSSQLSERVER" has no '$' and keeps "(local)".
				var svcname = service.ServiceName.Split('$');
				if (svcname.Length > 1)
				{
					// set instance name to server name
					serverName = УправлениеСтрокойПодключения.ИмяЛокальногоСервера + "\\" + svcname[1];
				}
			}

			foreach (var svc in services)
				svc.Dispose();

			return serverName;
		} // _DetectLocalSQLServer

		/// <summary>
		/// Установить элементы ввода информации подключения к серверу на основе строки подключения к нему.
		/// </summary>
		/// <param name="connectionString">
		/// Существующая строка подключения или null, если до этого в хранилище параметров конфигурирования была создана строка подключения.
		/// </param>
		/// <param name="serverName">Имя сервера.</param>
		/// <param name="authenticatonUIControl">Элемент управления для ввода информации об аутентификации сервера.</param>
		/// <returns>Обновленная строка подключения.</returns>
		/// <remarks>
		/// Данный метод вызывается в методах <see cref="DatabaseProvider.Configurator.IConfigurator.UIWizardPages"/>,
		/// <see cref="DatabaseProvider.Configurator.IConfigurator.Edit"/> и <see cref="DatabaseProvider.Configurator.IConfigurator.ShowEditDialog"/>.
		/// </remarks>
		public string SetServerConnectionString(ref string connectionString, out string serverName, Control authenticatonUIControl)
		{
			ЭлементУправленияАутентификацией typedAuthenticationUIControl =
				(ЭлементУправленияАутентификацией)authenticatonUIControl;

			// Null means there is no prior string. The local server is detected and integrated
			// security is preselected. connectionString stays null and is returned as null.
			if (connectionString == null)
			{
				// по умолчанию локальный сервер
				serverName = _DetectLocalSQLServer();
				typedAuthenticationUIControl.ФлажокИспользованияIntegratedSecurity.Checked = true;
			}
			else
			{
				string serverNameResult = null;
				bool integratedSecurity = false;
				string login;
				string password;

				// Normalized first so that Data Source, Trusted_Connection, uid, Pwd and the like
				// are found under the canonical names queried below. The normalized form is
				// written back through ref and returned.
				connectionString =
					УправлениеСтрокойПодключения.Нормализовать(connectionString);

				// Values come back in the order requested: server, integrated security, user,
				// password.
				string[] values =
					ConnectionStringManagement.GetParameterValues(
					connectionString, УправлениеСтрокойПодключения.Параметры.Server,
					УправлениеСтрокойПодключения.Параметры.IntegratedSecurity,
					УправлениеСтрокойПодключения.Параметры.UserID,
					УправлениеСтрокойПодключения.Параметры.Password);

				serverNameResult = values[0];
				string stringIntegratedSecurity = values[1];
				// Lower-cased so that "SSPI", "True" or "YES" match. An absent value means SQL
				// login. Any other value, e.g. "1", throws.
				if (stringIntegratedSecurity != null)
					stringIntegratedSecurity =
						stringIntegratedSecurity.ToLower();
				switch (stringIntegratedSecurity)
				{
					case "sspi":
					case "yes":
					case "true":
						integratedSecurity = true;
						break;
					case "no":
					case "false":
					case null:
						integratedSecurity = false;
						break;
					default:
						throw new ApplicationException(
							string.Format(
							Properties.Resources.String5,
							УправлениеСтрокойПодключения.Параметры.IntegratedSecurity));
				} // stringIntegratedSecurity

				login = values[2];
				password = values[3];

				// SQL login needs both keys present. Empty values pass; only missing keys fail.
				if (!integratedSecurity)
				{
					if (login == null || password == null)
					{
						throw new ApplicationException(Properties.Resources.String4);
					} // if
				} // if

				// Results are written only after all validation, so an exception leaves the
				// control unchanged.
				serverName = serverNameResult;

				typedAuthenticationUIControl.ФлажокИспользованияIntegratedSecurity.Checked =
					integratedSecurity;

				// With integrated security, the login fields keep whatever they already held.
				if (!integratedSecurity)
				{
					typedAuthenticationUIControl.Login = login;
					typedAuthenticationUIControl.Password = password;
				}
			}

			return connectionString;
		} //SetServerConnectionString

		/// <summary>
		/// Найти доступные серверы баз данных.
		/// </summary>
		/// <returns>Массив найденных серверов баз данных.</returns>
		public string[] FindAvailableDatabaseServers()
		{
			// Never null; the locator returns an empty array on failure.
			return
				ЛокаторСерверов.Найти();
		} //FindAvailableDatabaseServers

		/// <summary>
		/// Получить массив имен баз данных на сервере по строке подключения.
		/// </summary>
		/// <param name="connectionString">Строка подключения к серверу.</param>
		/// <returns>Имена баз данных на сервере.</returns>
		public string[] GetAllExistingDatabases(string connectionString)
		{
			return УправлениеСУБД.ПолучитьВсеБазыДанных(connectionString);
		} //GetAllExistingDatabases

		/// <summary>
		/// Определить, существует ли база данных.
		/// </summary>
		/// <param name="connectionString">Строка подключения к серверу.</param>
		/// <param name="databaseName">Имя БД.</param>
		/// <returns>True, если база данных <paramref name="databaseName"/>
		/// существует на сервере, определяемом строкой подключения
		/// <paramref name="connectionString"/>.</returns>
		public bool IsDatabaseExists(string connectionString, string databaseName)
		{
			return УправлениеСУБД.БазаДанныхСуществует(connectionString, databaseName);
		} //IsDatabaseExists

		/// <summary>
		/// Создать базу данных.
		/// </summary>
		/// <param name="connectionString">Строка подключения к серверу.</param>
		/// <param name="databaseName">Имя создаваемой базы данных.</param>
		public void CreateDatabase(string connectionString, string databaseName)
		{
			УправлениеСУБД.СоздатьБазуДанных(connectionString, databaseName);
		} //CreateDatabase

		/// <summary>
		/// Удалить базу данных.
		/// </summary>
		/// <param name="connectionString">Строка подключения к серверу.</param>
		/// <param name="databaseName">Имя удаляемой базы данных.</param>
		public void RemoveDatabase(string connectionString, string databaseName)
		{
			УправлениеСУБД.УдалитьБазуДанных(connectionString, databaseName);
		} //RemoveDatabase

		/// <summary>
		/// Удалить базу данных.
		/// </summary>
		/// <param name="connectionString">Строка подключения для доступа к хранилищу данных.</param>
		public void RemoveDatabase(string connectionString)
		{
			// Throws ArgumentException if Initial Catalog is missing. The drop runs against master
			// with the catalog removed from the string.
			string databaseName;
			connectionString =
				УправлениеСтрокойПодключения.РазделитьСтрокуПодключенияНаInitialCatalogИОстаток(connectionString, out databaseName);
			УправлениеСУБД.УдалитьБазуДанных(connectionString, databaseName);
		} //RemoveDatabase

		/// <summary>
		/// Проверить имя создаваемой базы данных на то, что оно допустимо.
		/// </summary>
		/// <exception cref="System.Exception">Недопустимое имя базы данных.</exception>
		/// <param name="databaseName">Проверяемое на допустимость имя создаваемой базы данных.</param>
		public void ValidateDatabaseName(string databaseName)
		{
		} //ValidateDatabaseName

		/// <summary>
		/// Определяет, поддерживаются ли различные алгоритмы управления зависимостями сервисов от службы сервера
		/// базы данных.
		/// </summary>
		/// <remarks>
		/// Под зависимостью сервиса от службы сервера БД понимается необходимость запуска этого сервера для
		/// успешного запущения указанного сервиса.
		/// Типичный пример - для сервиса настроена работа с БД MSSQL, расположенной на локальном компьютере.
		/// В этом случае сервис должен быть зависим от ("предварительно запускать") от служб "MSSQLSERVER",
		/// поскольку без запуска этой службы сервис не сможет получить доступа к БД.
		/// Еще пример - для сервиса настроена работа с БД MSSQL, расположенной на сетевом удаленном сервере.
		/// В этом случае сервис не должен быть зависим от ("предварительно запускать") никакие службы,
		/// потому что он не зависит ни от каких служб, настроенных на локальном компьютере.
		/// </remarks>
		public bool CanManageServiceDependencies
		{
			get
			{
				return true;
			}
		} //CanManageServiceDependencies

		/// <summary>
		/// Удалить зависимость указанного сервиса от службы серверов БД, с которыми может работать этот
		/// конфигуратор.
		/// </summary>
		/// <param name="configuratorSite">Ассоциированный объект с вызывающим конфигуратором.</param>
		/// <returns>Зависимости, которые были удалены (смотрите описание значений возвращаемого параметра в
		/// методе <see cref="DatabaseProvider.Configurator.IConfigurator.GetServicesDependentOn"/>).</returns>
		/// <remarks>
		/// Для сервиса очистка зависимостей сервиса от служб баз данных обынчо выполняется при
		/// переключении типа хранилища данных - для очистки старого значения зависимости.
		/// </remarks>
		public string[] CleanUpServicesDependentOn(IConfiguratorSite configuratorSite)
		{
			// Removes every dependency the site matches against "MSSQL", ignoring case, and
			// returns what was removed.
			return
				configuratorSite.RemoveServicesDependedOn("MSSQL",
					ServiceNameMatch.FullComparisionMask | ServiceNameMatch.IgnoreCase);
		} //CleanUpServicesDependentOn

		/// <summary>
		/// Добавить зависимость указанного сервиса от службы сервера, с которой работает указанная строка подключения.
		/// </summary>
		/// <param name="configuratorSite">Ассоциированный объект с вызывающим конфигуратором.</param>
		/// <param name="connectionString">Строка подключения.</param>
		/// <param name="oldServiceDependencies">Старые значения зависимостей сервиса (по альтернативной типизации указанного сервиса) - формат значений смотрите в описании метода <see cref="DatabaseProvider.Configurator.IConfigurator.CleanUpServicesDependentOn"/>.</param>
		/// <param name="newServiceDependencies">Новые значения зависимостей сервиса (по альтернативной типизации указанного сервиса) - формат значений смотрите в описании метода <see cref="DatabaseProvider.Configurator.IConfigurator.GetServicesDependentOn"/>.</param>
		public void SetServicesDependentOn(IConfiguratorSite configuratorSite,
			string connectionString, out string[] oldServiceDependencies, out string[] newServiceDependencies)
		{
			string serverName = УправлениеСтрокойПодключения.ПолучитьСервер(connectionString);
			// Upper-cased so that the instance part of the service name is upper case, e.g.
			// "(local)\inst" gives "MSSQL$INST".
			serverName = serverName.ToUpper();

			string serviceName = null;
			// Only a local server gets a service dependency. For a remote server the new
			// dependencies are null, but old ones are still cleaned up.
			if (УправлениеСтрокойПодключения.ЯвляетсяЛокальнымСервером(serverName))
			{
				// For example, "PC1\INST" gives "MSSQL$INST" and "(LOCAL)" gives "MSSQLSERVER".
				int instanceDelimiterIndex = serverName.IndexOf("\\");
				if (instanceDelimiterIndex != -1)
				{
					serviceName = "MSSQL$" + serverName.Substring(instanceDelimiterIndex + 1);
				}
				else
				{
					serviceName = "MSSQLSERVER";
				}
			} //if

			// Cleanup runs before the add, so switching instances leaves only the new dependency.
			// It also runs for remote servers.
			oldServiceDependencies =
				CleanUpServicesDependentOn(configuratorSite);

			if (serviceName != null)
			{
				configuratorSite.AddServiceDependedOn(serviceName);
				newServiceDependencies =
					new string[] { serviceName };
			}
			else
			{
				newServiceDependencies = null;
			}
		} //SetServicesDependentOn

		/// <summary>
		/// Определяет, является ли обязательным обертывание страниц LocalConfigurationUIWizardPage, передаваемых на исполнение UIWizard, страницами интерфейса.
		/// </summary>
		/// <remarks>
		/// Если <c>true</c>, то страницы <c>LocalConfigurationUIWizardPage</c> обариваются методом <see cref="WrapUIWizardPages"/>,
		/// в данном методе обработанные данными страницы УЭ <see cref="T:IConfigurator.UIWizard"/> освобождаются конфигуратором,
		/// можно сразу удалять объекты обработанных страниц.
		/// Если же <c>false</c>, то страницы <c>LocalConfigurationUIWizardPage</c> обариваются базовым конфигуратором методом <c>Setup</c> интерфейса <see cref="IConfigurator"/>.
		/// </remarks>
		public bool UIWizardPagesWrappingRequired
		{
			get
			{
				return false;
			}
		} //UIWizardPagesWrappingRequired

		/// <summary>
		/// Обертка страниц UI в случае UIWizardPagesWrappingRequired == true.
		/// </summary>
		/// <param name="nextPages">Страница UI сервера хранилища данных.</param>
		/// <param name="site">Сайт конфигуратора.</param>
		/// <param name="page">UI, являющиеся локальным конфигурированием.</param>
		/// <returns>Обернутая страница.</returns>
		public Dravodor.FUIS.Wizard.Page WrapUIWizardPages(Dravodor.FUIS.Wizard.Page[] nextPages, IConfiguratorSite site, Dravodor.FUIS.Wizard.Page page)
		{
			// Pairs with UIWizardPagesWrappingRequired returning false.
			throw new System.NotSupportedException();
		} //WrapUIWizardPages

		/// <summary>
		/// Установить базу данных, используемую в строке подключения.
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <param name="databaseName">Имя используемой в строке подключения базы данных.</param>
		/// <returns>Строка подключения с установленной в качестве используемой указанной базой данных.</returns>
		public string SetConnectionStringDatabase(string connectionString, string databaseName)
		{
			return УправлениеСтрокойПодключения.УстановитьInitialCatalog(connectionString, databaseName);
		} //SetConnectionStringDatabase

		/// <summary>
		/// Получить используемую в строке подключения базу данных.
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <returns>Базы данных, используемой в строке подключения или null, если в строке подключения не указана база данных.</returns>
		public string GetConnectionStringDatabase(string connectionString)
		{
			return УправлениеСтрокойПодключения.ПолучитьInitialCatalog(connectionString);
		} //GetConnectionStringDatabase

		/// <summary>
		/// Удалить базу данных для подключения из строки подключения.
		/// </summary>
		/// <param name="connectionString">Строка подключения.</param>
		/// <returns>Строка подключения без базы данных для подключения.</returns>
		public string RemoveConnectionStringDatabase(string connectionString)
		{
			return УправлениеСтрокойПодключения.УдалитьInitialCatalog(connectionString);
		} //RemoveConnectionStringDatabase

		/// <summary>
		/// Фиксированная описывающая строка подключения к серверу БД.
		/// Если вместо нее используется описание из шаблона, то возвращается <c>null</c>.
		/// </summary>
		/// <remarks>
		/// Описание в данной строке начинается с прописного глагола.
		/// </remarks>
		public string ConnectionToDatabaseServerString
		{
			get
			{
				return null;
			}
		} //ConnectionToDatabaseServerString

		/// <summary>
		/// Возвращает заголовок страницы настроек соединения с сервером (шаг мастера установки).
		/// </summary>
		public string DatabaseServerConnectionSettingsPageTitle
		{
			get
			{
				return null;
			}
		} //DatabaseServerConnectionSettingsPageTitle

		/// <summary>
		/// Возвращает описание страницы настроек соединения с сервером (шаг мастера установки).
		/// </summary>
		public string DatabaseServerConnectionSettingsPageDescription
		{
			get
			{
				return null;
			}
		} //DatabaseServerConnectionSettingsPageDescription

		/// <summary>
		/// Возвращает заголовок для сервера БД.
		/// </summary>
		public string DatabaseServerTitle
		{
			get
			{
				return "Microsoft SQL";
			}
		} //DatabaseServerTitle

		/// <summary>
		/// Получить имя сервера БД по умолчанию для отображения в визуальных элементах конфигуратора.
		/// </summary>
		public string DefaultDatabaseServerName
		{
			get
			{
				// Same "(local)" value that _DetectLocalSQLServer starts from.
				return УправлениеСтрокойПодключения.ИмяЛокальногоСервера;
			}
		} //DefaultDatabaseServerName

		/// <summary>
		/// Возвращает максимально допустимую длину имени базы данных.
		/// </summary>
		public int MaxDatabaseNameLength
		{
			get
			{
				// 128 characters is the SQL Server limit for identifiers (sysname).
				return 128;
			}
		} //MaxDatabaseNameLength

		/// <summary>
		/// Определяет, предусматривается ли в конфигураторе возможность включения, выключения и ожидания включения сервера
		/// базы данных (смотрите методы сайта конфигуратора <see cref="DatabaseProvider.Configurator.IConfiguratorSite.ResetServer"/> и
		/// <see cref="DatabaseProvider.Configurator.IConfiguratorSite.BringServerDown"/>).
		/// Если включен (<c>true</c>), то в интерфейс администрирования будут добавлены соответствующие средства управления.
		/// </summary>
		public bool AvailabilityEnsuranceSupported
		{
			get
			{
				return false;
			}
		} //AvailabilityEnsuranceSupported

		/// <summary>
		/// Запуск сервера БД.
		/// </summary>
		public void EnsureAvailability()
		{
			// Pairs with AvailabilityEnsuranceSupported returning false.
			throw new System.NotSupportedException();
		} //EnsureAvailability

		/// <summary>
		/// Определяема имеющейся информацией настраиваемая строка подключения - только в параметрах приложения, а не в строке подключения.
		/// </summary>
		/// <remarks>
		/// Если строка подключения формируется из установленных параметров приложения, то в строке подключения не сохраняется информация о сервере и получателе, которые хранятся в параметрах приложения и, будучи введенным с пользовательского интерфейса, отображается в заголовке типа сервера и хранилища данных и хранилища данных и в свойствах сервера и хранилища данных. В этом случае значение свойства является <c>true</c>. Если же строка подключения полная, то результирующее значение свойства <see cref="ConfiguratedConnectionStringTypeInfo.ConnectionStringUIOnly"/> является <c>false</c>.
		/// </remarks>
		public bool ConnectionStringUIOnly
		{
			get
			{
				return false;
			}
		} //ConnectionStringUIOnly

		#endregion
	} //СайтШаблонногоКонфигуратора
}
