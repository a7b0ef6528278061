using System.Reflection;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template
{
	/// <summary>
	/// One configurator made of the provider's non-templatable part and a template Configurator
	/// built on the provider's template site.
	/// </summary>
	internal class КомбинированныйКонфигуратор : IConfigurator
	{
		private Configurator _ШаблонныйКонфигуратор;
		private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;

		public КомбинированныйКонфигуратор(ISite сайтШаблона, INonTemplatableConfigurator нешаблонизируемыйКонфигуратор)
		{
			_ШаблонныйКонфигуратор = new Configurator(сайтШаблона, нешаблонизируемыйКонфигуратор);
			_НешаблонизируемыйКонфигуратор = нешаблонизируемыйКонфигуратор;
		}

		/// <summary>
		/// Releases the template part only: the providers keep their non-templatable part as a
		/// shared instance whose Dispose throws.
		/// </summary>
		public void Dispose()
		{
			_ШаблонныйКонфигуратор.Dispose();
		}

		#region ITemplatableConfigurator Members

		public IGUISupplier CreateGUISupplier()
		{
			return _ШаблонныйКонфигуратор.CreateGUISupplier();
		}

		public IActionsSupplier CreateConfigurationCleanupActionSupplier(IConfiguratorSite site, bool removeDataStorage)
		{
			return _ШаблонныйКонфигуратор.CreateConfigurationCleanupActionSupplier(site, removeDataStorage);
		}

		public void Attach(IConfiguratorSite site)
		{
			_ШаблонныйКонфигуратор.Attach(site);
		}

		#endregion

		#region INonTemplatableConfigurator Members

		public string DisplayName { get { return _НешаблонизируемыйКонфигуратор.DisplayName; } }

		public int Order { get { return _НешаблонизируемыйКонфигуратор.Order; } }

		public string DatabaseProviderAssemblyDirectory { get { return _НешаблонизируемыйКонфигуратор.DatabaseProviderAssemblyDirectory; } }

		public AssemblyName DatabaseProviderAssemblyName { get { return _НешаблонизируемыйКонфигуратор.DatabaseProviderAssemblyName; } }

		public string ConnectionStringTemplate { get { return _НешаблонизируемыйКонфигуратор.ConnectionStringTemplate; } }

		public void ValidateConnectionString(string connectionString)
		{
			_НешаблонизируемыйКонфигуратор.ValidateConnectionString(connectionString);
		}

		public void CheckConnectionToServer(string connectionString)
		{
			_НешаблонизируемыйКонфигуратор.CheckConnectionToServer(connectionString);
		}

		public void CheckConnectionToServerAndDatabase(string connectionString)
		{
			_НешаблонизируемыйКонфигуратор.CheckConnectionToServerAndDatabase(connectionString);
		}

		public string GetConnectionStringDisplayForm(string connectionString)
		{
			return _НешаблонизируемыйКонфигуратор.GetConnectionStringDisplayForm(connectionString);
		}

		public string GetServerDisplayNameFromConnectionString(string connectionString)
		{
			return _НешаблонизируемыйКонфигуратор.GetServerDisplayNameFromConnectionString(connectionString);
		}

		public string GetDataStorageDisplayNameFromConnectionString(string connectionString)
		{
			return _НешаблонизируемыйКонфигуратор.GetDataStorageDisplayNameFromConnectionString(connectionString);
		}

		public bool DoesDataStorageExist(string connectionString)
		{
			return _НешаблонизируемыйКонфигуратор.DoesDataStorageExist(connectionString);
		}

		public void PrepareStorageDataBase(string appConfigFilePath, string connectionString)
		{
			_НешаблонизируемыйКонфигуратор.PrepareStorageDataBase(appConfigFilePath, connectionString);
		}

		#endregion
	}
}
