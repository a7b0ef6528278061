using System;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator;
using MySql.Data.MySqlClient;
using Xunit;

// Mono's configuration system (which MySql.Data reads first) is not safe for threads: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The MySQL configurator (008) as the host configurator loads it, through its IConfiguratorAccessor (055's combined configurator),
/// against this machine's MariaDB: a database that does not exist yet passes its check (the provider creates it when the server
/// starts), a login the server refuses does not.
/// </summary>
public class MySqlConfiguratorTests
{
	static readonly IConfigurator Configurator = new ДоступККонфигуратору().Configurator;

	[Fact]
	public void ConnectionToTheLocalServerPassesItsCheckBeforeTheDatabaseExists()
	{
		string connectionString = "Server=/run/mysqld/mysqld.sock; Protocol=unix; Database=JalmeZo_programs_cfg_" + Guid.NewGuid().ToString("N") + "; User Id=root; Character Set=utf8";

		Configurator.ValidateConnectionString(connectionString);
		Configurator.CheckConnectionToServerAndDatabase(connectionString);

		Assert.Equal("MySQL", Configurator.DisplayName);
		Assert.Equal("root@/run/mysqld/mysqld.sock", Configurator.GetDataStorageDisplayNameFromConnectionString(connectionString.Replace("Server=", "Data Source=")));
	}

	[Fact]
	public void WrongPasswordIsRefused()
	{
		// The configurator's own template: root over TCP with the password "secret", which the local server refuses.
		string template = Configurator.ConnectionStringTemplate;
		Configurator.ValidateConnectionString(template);

		var refused = Assert.Throws<MySqlException>(() => Configurator.CheckConnectionToServerAndDatabase(template));

		Assert.Contains("Access denied for user 'root'", refused.Message);
	}
}
