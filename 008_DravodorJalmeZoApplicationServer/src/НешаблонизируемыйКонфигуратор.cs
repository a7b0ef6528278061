/*
 * MySQL implementation of the non-templatable configurator, used as one shared instance through
 * Экземпляр. It reports fixed identity values, hands validation to ConnectionStringManagement,
 * builds display names through УправлениеСтрокойПодключения and checks server and database through
 * УправлениеСУБД. PrepareStorageDataBase sets up an embedded server next to the application config
 * file: it copies default data files when the data folder has none, then rewrites my.ini from a
 * template with the port and paths taken from the connection string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
	/// <summary>
	/// Нешаблонизируемый конфигуратор.
	/// </summary>
	internal class НешаблонизируемыйКонфигуратор : INonTemplatableConfigurator, IDisposable
	{
		private НешаблонизируемыйКонфигуратор()
		{
		}

		/// <summary>
		/// Единственный экземпляр класса.
		/// </summary>
		public static readonly НешаблонизируемыйКонфигуратор Экземпляр = new НешаблонизируемыйКонфигуратор();

		#region Реализация свойств

		/// <summary>
		///  Выдаёт ошибку.
		/// </summary>
		public void Dispose()
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Отображаемое имя СУБД.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return "MySQL";
			}
		}

		public int Order
		{
			get
			{
				return 2;
			}
		}

		public string DatabaseProviderAssemblyDirectory
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Holds one AssemblyName, so every read of DatabaseProviderAssemblyName returns the same
		/// object.
		/// </summary>
		private static class DatabaseProviderAssemblyNameSingleton
		{
			public static readonly System.Reflection.AssemblyName Instance = new AssemblyName("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL, PublicKeyToken=b32294fdd37a99e1");
		}

		/// <summary>
		/// Сборка провайдера.
		/// </summary>
		public AssemblyName DatabaseProviderAssemblyName
		{
			get
			{
				return DatabaseProviderAssemblyNameSingleton.Instance;
			}
		}

		#endregion

		public void ValidateConnectionString(string connectionString)
		{
			ConnectionStringManagement.Validate(connectionString);
		}

		public void CheckConnectionToServer(string connectionString)
		{
			throw new NotSupportedException();
		}

		public string GetConnectionStringDisplayForm(string connectionString)
		{
			return УправлениеСтрокойПодключения.ПолучитьОтображаемуюФорму(connectionString);
		}

		public string GetServerDisplayNameFromConnectionString(string connectionString)
		{
			return УправлениеСтрокойПодключения.ПолучитьDataSource(connectionString);
		}


		public string GetDataStorageDisplayNameFromConnectionString(string connectionString)
		{
			// Example: "User Id=app; Data Source=db1" gives "app@db1".
			return УправлениеСтрокойПодключения.ПолучитьUserId(connectionString) + "@" + GetServerDisplayNameFromConnectionString(connectionString);
		}

		public bool DoesDataStorageExist(string connectionString)
		{
			throw new NotSupportedException();
		}

		public void CheckConnectionToServerAndDatabase(string connectionString)
		{
			УправлениеСУБД.ПроверитьПодключениеИБазуДанных(connectionString);
		}

		public string ConnectionStringTemplate
		{
			get
			{
				return "Server=127.0.0.1; Database=JalmeZo; User Id=root; Password=secret; Character Set=utf8";
			}
		}

		public void PrepareStorageDataBase(string appConfigFilePath, string connectionString)
		{
			// Only embedded setups are prepared; the check is an ordinal substring test, so
			// "Embedded = true" or "Embedded=True" returns here, and connectionString must not be
			// null.
			if (string.IsNullOrEmpty(appConfigFilePath)) return;
			if (!connectionString.Contains("Embedded=true")) return;

			string path = Path.GetDirectoryName(appConfigFilePath);

			string dataDir = Path.Combine(path, "data");
			// Example: a config file in C:\Srv\a\b gives the MySQL folder C:\Srv\a\b\..\..\MySQL,
			// which resolves to C:\Srv\MySQL.
			string MySQLPath = Path.Combine(Path.Combine(path, @"..\..\"), @"MySQL");
			string dataDef = Path.Combine(MySQLPath, @"data");
			string myiniTemplate = Path.Combine(MySQLPath, @"my.in_");
			string shareDir = Path.Combine(MySQLPath, @"share");
			string characterDir = Path.Combine(shareDir, @"charsets");
			string myIni = Path.Combine(path, "my.ini");

			// If any bundled part is missing, the method ends before anything is copied or
			// written.
			if (!Directory.Exists(MySQLPath) ||
				!Directory.Exists(dataDef) ||
				!File.Exists(myiniTemplate) ||
				!Directory.Exists(shareDir) ||
				!Directory.Exists(characterDir)) return;

			DirectoryInfo sourceData = new DirectoryInfo(dataDef);

			// Определим быть ли копированию дефолтных данных 
			bool copy = true;
			// Only top-level files count, so a data folder that holds just subfolders is still
			// filled with the defaults.
			if (Directory.Exists(dataDir))
			{
				DirectoryInfo copyData = new DirectoryInfo(dataDir);
				FileInfo[] files = copyData.GetFiles();
				if (files != null && files.Length != 0)
					copy = false;
			}

			if (copy)
			{
				_CopyDirectory(sourceData, dataDir);
			}

			FileInfo dataCfg = new FileInfo(myiniTemplate);
			// my.ini is recreated from the template on every call, so the placeholders are
			// replaced in a fresh copy each time.
			dataCfg.CopyTo(myIni, true);

			int port = 3306;
			string strRegex = @"port=(\d+)";
			// The first case-insensitive "port=<digits>" match wins: "Port=3307" gives 3307, while
			// "Port = 3307" with spaces does not match, and a number too large for Int32 makes
			// Convert throw, so both of those keep 3306.
			MatchCollection mc = Regex.Matches(connectionString, strRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
			if (mc.Count != 0)
			{
				try
				{
					port = System.Convert.ToInt32(mc[0].Groups[1].Value);
				}
				catch { }
			}

			using (Stream st = System.IO.File.Open(myIni, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
			{
				using (StreamReader sr = new StreamReader(st))
				{
					string text = sr.ReadToEnd();
					// Paths are written into my.ini with forward slashes.
					characterDir = characterDir.Replace(@"\", @"/");
					MySQLPath = MySQLPath.Replace(@"\", @"/");
					dataDir = dataDir.Replace(@"\", @"/");

					text = text.Replace("%port%", port.ToString());
					text = text.Replace("%characterdir%", characterDir);
					text = text.Replace("%basedir%", MySQLPath);
					text = text.Replace("%datadir%", dataDir);

					byte[] bytem = Encoding.UTF8.GetBytes(text);
					// Writes from the start and then truncates to the new length, so a shorter
					// text leaves no old bytes at the end.
					st.Seek(0, SeekOrigin.Begin);
					st.Write(bytem, 0, bytem.Length);
					st.SetLength(bytem.Length);
				}
			}
		}

		/// <summary>
		/// Copies a folder tree recursively, creating target folders and overwriting files that
		/// have the same name.
		/// </summary>
		private void _CopyDirectory(DirectoryInfo directory, string toDirectory)
		{
			DirectoryInfo newDirectory = new DirectoryInfo(toDirectory);

			if (!newDirectory.Exists)
			{
				newDirectory.Create();
			}

			// Копируем файлы
			FileInfo[] fiFiles = directory.GetFiles("*.*");
			foreach (FileInfo fileInfo in fiFiles)
			{
				fileInfo.CopyTo(toDirectory + @"\" + fileInfo.Name, true);
			}
			// Копируем папки
			DirectoryInfo[] diSubDirs = directory.GetDirectories();
			foreach (DirectoryInfo dir in diSubDirs)
			{
				_CopyDirectory(dir, toDirectory + @"\" + dir.Name);
			}
		}
    }
}
