/*
 * Template-configurator site for MySQL, used as one shared instance through Экземпляр. It supplies
 * the MySQL logo and the wizard behaviour: page wrapping is required, and the wrap puts the
 * connection selection page in place of the page it is given. Most server, database,
 * connection-string and service-dependency members throw NotSupportedException, the title
 * properties return null, and ConnectionStringUIOnly returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator.Properties;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
	/// <summary>
	/// The private constructor keeps Экземпляр the only instance.
	/// </summary>
	class СайтШаблонногоКонфигуратора : ISite
	{
		СайтШаблонногоКонфигуратора()
		{}

		/// <summary>
		///  Единственный экземпляр класса.
		/// </summary>
		public static readonly СайтШаблонногоКонфигуратора Экземпляр = new СайтШаблонногоКонфигуратора();

		#region Реализация свойств 

		public Image ThumbnailImage
		{
			get
			{
				return Resources.Логотип_MySQL;
			}
		}

		/// <summary>
		/// Reports support while EnsureAvailability does nothing, so an availability step on this
		/// site finishes without any action.
		/// </summary>
		public bool AvailabilityEnsuranceSupported
		{
			get
			{
				return true;
			}
		}

		public void EnsureAvailability()
		{
		}

		#endregion

		#region Управление соединением с сервером

		public Control CreateAuthenticationUIControl()
		{
			throw new NotSupportedException();
		}

		public string GetServerConnectionString(string originalConnectionString, string serverName, Control authenticatonUIControl)
		{
			throw new NotSupportedException();
		}

		public string SetServerConnectionString(ref string connectionString, out string serverName, Control authenticatonUIControl)
		{
			throw new NotSupportedException();
		}

		public string[] FindAvailableDatabaseServers()
		{
			throw new NotSupportedException();
		}

		public string[] GetAllExistingDatabases(string connectionString)
		{
			throw new NotSupportedException();
		}

		public bool IsDatabaseExists(string connectionString, string databaseName)
		{
			throw new NotSupportedException();
		}

		public void CreateDatabase(string connectionString, string databaseName)
		{
			throw new NotSupportedException();
		}

		public void RemoveDatabase(string connectionString, string databaseName)
		{
			throw new NotSupportedException();
		}

		public void RemoveDatabase(string connectionString)
		{
			throw new NotSupportedException();
		}


		public void ValidateDatabaseName(string databaseName)
		{
			throw new NotSupportedException();
		}

		public int MaxDatabaseNameLength
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		#endregion

		#region Зависимости служб

		/// <summary>
		/// Returns false, and both dependency methods below throw NotSupportedException.
		/// </summary>
		public bool CanManageServiceDependencies
		{
			get
			{
				return false;
			}
		}

		public void SetServicesDependentOn(IConfiguratorSite configuratorSite, string connectionString, out string[] oldServiceDependencies, out string[] newServiceDependencies)
		{
			throw new NotSupportedException();
		}

		public string[] CleanUpServicesDependentOn(IConfiguratorSite configuratorSite)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region Интерфейс мастера

		public bool UIWizardPagesWrappingRequired
		{
			get
			{
				return true; 
			}
		}

		/// <summary>
		/// The page argument is not used; the new page receives nextPages and the site, and passes
		/// nextPages on once it validates.
		/// </summary>
		public Page WrapUIWizardPages(Page[] nextPages, IConfiguratorSite site, Page page)
		{
			return new SelectСonnectionToMySQL(nextPages, site);
		}

		#endregion

		#region Утилиты для строки подключения

		public string SetConnectionStringDatabase(string connectionString, string databaseName)
		{
			throw new NotSupportedException();
		}

		public string GetConnectionStringDatabase(string connectionString)
		{
			return УправлениеСтрокойПодключения.ПолучитьUserId(connectionString);
		}

		public string RemoveConnectionStringDatabase(string connectionString)
		{
			throw new NotSupportedException();
		}

		#endregion

		/// <summary>
		/// This and the next three title and caption properties return null rather than text.
		/// </summary>
		public string DatabaseServerTitle
		{
			get
			{
				return null;
			}
		}

		public string ConnectionToDatabaseServerString
		{
			get
			{
				return null;
			}
		}

		public string DatabaseServerConnectionSettingsPageTitle
		{
			get
			{
				return null;
			}
		}

		public string DatabaseServerConnectionSettingsPageDescription
		{
			get
			{
				return null;
			}
		}


		/// <summary>
		/// Throws NotSupportedException even on read, unlike the null-returning titles above.
		/// </summary>
		public string DefaultDatabaseServerName
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public bool ConnectionStringUIOnly
		{
			get
			{
				return true;
			}
		}
	}
}
