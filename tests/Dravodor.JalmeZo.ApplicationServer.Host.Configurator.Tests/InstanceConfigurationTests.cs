using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator;
using JalmeZo.ServerHarness;
using Xunit;

// Mono's configuration system is not safe for threads: the test classes (which read the configuration) run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The configurator's wizard stops here at its OS check page (only Windows NT qualifies), so the test begins behind it, with what
/// the pages after it do: the instances controller over the server folder, a new instance whose data storage is the local MariaDB
/// through the MySQL configurator (008/055), its channels moved to a base port, and its saving, which writes the host's
/// configuration file (then installing the Windows service fails here). The server harness then starts with that file.
/// </summary>
public class InstanceConfigurationTests
{
	const string Database = "JalmeZo_programs_cfg";
	static readonly Assembly Configurator = typeof(Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера.Channel).Assembly;

	static object Get(object o, string name) { return o.GetType().GetProperty(name).GetValue(o); }
	static void Set(object o, string name, object value) { o.GetType().GetProperty(name).SetValue(o, value); }
	static object Call(object o, string name, params object[] args)
	{
		try { return o.GetType().GetMethod(name, args.Select(a => a.GetType()).ToArray()).Invoke(o, args); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	static object Scalar(string sql)
	{
		using (var connection = new MySql.Data.MySqlClient.MySqlConnection("Server=/run/mysqld/mysqld.sock; Protocol=unix; User Id=root"))
		using (var command = new MySql.Data.MySqlClient.MySqlCommand(sql, connection))
		{
			connection.Open();
			command.Parameters.AddWithValue("@name", Database);
			return command.ExecuteScalar();
		}
	}

	static int Port(string url)
	{
		string rest = url.Substring(url.LastIndexOf(':') + 1);
		return int.Parse(rest.Substring(0, rest.IndexOf('/')));
	}

	[Fact]
	public void NewInstanceWritesTheHostConfigurationTheServerStartsWith()
	{
		string root = Path.Combine(Path.GetTempPath(), "configurator-instance-" + Guid.NewGuid().ToString("N"));
		string serverFolder = Path.Combine(root, "Server");
		string build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
		Directory.CreateDirectory(serverFolder);
		File.Copy(Path.Combine(build, "JalmeZo Application Server", "JalmeZo Application Server.exe.config"), Path.Combine(serverFolder, "JalmeZo Application Server.exe.config"));
		string harnessBefore = Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS");
		object controller = null;
		try
		{
			Scalar("DROP DATABASE IF EXISTS " + Database);
			IConfigurator mysql = new ДоступККонфигуратору().Configurator;
			string connectionString = "Server=/run/mysqld/mysqld.sock; Protocol=unix; Database=" + Database + "; User Id=root; Character Set=utf8";
			mysql.ValidateConnectionString(connectionString);
			((INonTemplatableConfigurator)mysql).CheckConnectionToServerAndDatabase(connectionString);

			controller = Activator.CreateInstance(Configurator.GetType("Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера.Контроллер"));
			Set(controller, "ИмяПапкиСервера", serverFolder);
			object instance = Call(controller, "СоздатьНовыйЭкземплярСервера");
			Set(instance, "Имя", "Programs");
			string basePort = Port(ServerProcess.IiopUrl).ToString();
			Set(instance, "БазовыйСетевойПорт", basePort);
			Set(instance, "ПоставщикХранилищаДанных", "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL");
			Set(instance, "СтрокаПодключенияПровайдераХранилищаДанных", connectionString);
			Set(instance, "Configurator", mysql);
			try { Call(instance, "СохранитьИзменения"); }
			catch (Exception e) { Assert.False(e is XmlException || e is IOException, e.ToString()); }

			string written = Path.Combine(serverFolder, "Instances", "Programs", "JalmeZo Application Server.exe.config");
			var config = new XmlDocument();
			config.Load(written);
			Assert.Equal(connectionString, config.SelectSingleNode("/configuration/appSettings/add[@key='ConnectionString']/@value").Value);
			Assert.Equal(new[] { basePort, Port(ServerProcess.TcpUrl).ToString() },
				config.SelectNodes("/configuration/system.runtime.remoting/application/channels/channel/@port").Cast<XmlNode>().Select(p => p.Value).ToArray());

			string harness = Path.Combine(root, "Harness");
			Directory.CreateDirectory(harness);
			using (var copy = System.Diagnostics.Process.Start("cp", "-r \"" + Path.Combine(build, "JalmeZo.ServerHarness") + "/.\" \"" + harness + "\""))
				copy.WaitForExit();
			File.Copy(written, Path.Combine(harness, "JalmeZo.ServerHarness.exe.config"), true);
			Environment.SetEnvironmentVariable("JALMEZO_SERVER_HARNESS", harness);
			using (new ServerProcess())
			{
				var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
				Assert.NotNull(session.USID);
			}
			Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @name"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("JALMEZO_SERVER_HARNESS", harnessBefore);
			// The controller watches its instances folder and makes it again when it is removed; it stops watching first.
			if (controller != null)
				((FileSystemWatcher)controller.GetType().GetField("_НаблюдениеЗаФайловойСистемой", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller)).EnableRaisingEvents = false;
			try { Directory.Delete(root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}
