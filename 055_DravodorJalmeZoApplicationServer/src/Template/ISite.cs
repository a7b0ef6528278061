/*
 * Contract a database-specific site supplies to the configurator template: finding servers;
 * listing, checking, creating, validating and removing databases; editing the database part of
 * connection strings; managing service dependencies; optionally wrapping wizard pages; and
 * supplying UI texts, an image and an authentication control. The cleanup actions call
 * RemoveDatabase and CleanUpServicesDependentOn, and the action supplier reads
 * CanManageServiceDependencies.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template
{
	public interface ISite
	{
		System.Drawing.Image ThumbnailImage
		{
			get;
		}

		bool AvailabilityEnsuranceSupported
		{
			get;
		}

		void EnsureAvailability();

		System.Windows.Forms.Control CreateAuthenticationUIControl();

		string GetServerConnectionString(
			string originalConnectionString, 
			string serverName, 
			System.Windows.Forms.Control authenticatonUIControl);

		/// <summary>
		/// Takes the connection string by ref and reports the server name through out, besides its
		/// string result.
		/// </summary>
		string SetServerConnectionString
			(
			ref string connectionString,
			out string serverName,
			System.Windows.Forms.Control authenticatonUIControl);

		string[] FindAvailableDatabaseServers();

		string[] GetAllExistingDatabases(string connectionString);

		bool IsDatabaseExists(string connectionString, string databaseName);

		void CreateDatabase(string connectionString, string databaseName);

		void RemoveDatabase(string connectionString, string databaseName);

		/// <summary>
		/// The data storage removal action calls this overload at commit, passing the connection
		/// string captured when its transaction began.
		/// </summary>
		void RemoveDatabase(string connectionString);

		void ValidateDatabaseName(string databaseName);

		int MaxDatabaseNameLength
		{
			get;
		}

		bool CanManageServiceDependencies
		{
			get;
		}

		void SetServicesDependentOn(
			IConfiguratorSite configuratorSite, 
			string connectionString,
			out string[] oldServiceDependencies,
			out string[] newServiceDependencies);

		/// <summary>
		/// The returned array is what the dependency cleanup action keeps and hands back to
		/// AddServicesDependedOn on rollback.
		/// </summary>
		string[] CleanUpServicesDependentOn(IConfiguratorSite configuratorSite);

		bool UIWizardPagesWrappingRequired
		{
			get;
		}

		Page WrapUIWizardPages(Page[] nextPages, IConfiguratorSite site, Page page);

		string SetConnectionStringDatabase(string connectionString, string databaseName);

		string GetConnectionStringDatabase(string connectionString);

		string RemoveConnectionStringDatabase(string connectionString);

		string DatabaseServerTitle
		{
			get;
		}

		string ConnectionToDatabaseServerString
		{
			get;
		}

		string DatabaseServerConnectionSettingsPageTitle
		{
			get;
		}

		string DatabaseServerConnectionSettingsPageDescription
		{
			get;
		}

		string DefaultDatabaseServerName
		{
			get;
		}

		bool ConnectionStringUIOnly
		{
			get;
		}
	}
}
