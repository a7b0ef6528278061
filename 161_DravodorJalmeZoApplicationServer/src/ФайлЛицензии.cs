using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;
using Ionic.Zip;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	/// <summary>
	/// Содержит путь к файлу Лицензии.
	/// </summary>
	class ФайлЛицензии
	{
		private string _ПапкаИзКоторойПроизводитсяИнсталляция = String.Empty;
		private string _ПутьКфайлуЛицензии = String.Empty;

		public ФайлЛицензии(string папкаИзКоторойПроизводитсяИнсталляция, string путьКфайлуЛицензии)
		{
			_ПапкаИзКоторойПроизводитсяИнсталляция = папкаИзКоторойПроизводитсяИнсталляция;
			_ПутьКфайлуЛицензии = путьКфайлуЛицензии;
			// Searching happens in the constructor. An explicit path skips it entirely and is used
			// unchecked.
			_НайтиФайлЛицензии();
		}

		/// <summary>
		/// Есть возможность автоматически найти Лицензию. Это происходит в случае,
		/// если в папки Solution лежит только 1 файл лицензии. Если в папоке Solution
		/// лежит несколько лицензий, то автоматический поиск происходить не будет. В
		/// этом случае пользователь сам умеет выбирать файл лицензии.
		/// </summary>
		private void _НайтиФайлЛицензии()
		{
			if ( String.IsNullOrEmpty(_ПутьКфайлуЛицензии) )
			{
				string путьКпапкеРешения = Path.Combine(_ПапкаИзКоторойПроизводитсяИнсталляция, "Solution");
				LicenseFinder licenseFinder = new LicenseFinder( путьКпапкеРешения );
				_ПутьКфайлуЛицензии = licenseFinder.LicenseFileName;
				// Archives are searched only when the Solution folder gave no result.
				_FindLicenseInZipFiles();
			}
		}

		/// <summary>
		/// Пробует найти внутри zip-архивов, нормально лицензию.
		/// </summary>
		private void _FindLicenseInZipFiles()
		{
			if ( !String.IsNullOrWhiteSpace(_ПутьКфайлуЛицензии) )
			{
				return;
			}
			// Only the top level of the installation folder is scanned, not its subfolders.
			string[] возможныеЗаказы
				= Directory.GetFiles( _ПапкаИзКоторойПроизводитсяИнсталляция, "*.zip");
			if ( возможныеЗаказы == null || возможныеЗаказы.Length == 0 )
			{
				return;
			}
			foreach ( string inZip in возможныеЗаказы )
			{
				try
				{
					using ( var zip = new ZipFile(inZip) )
					{
						bool естьФайлXml = false;
						var entryFileNames = zip.EntryFileNames;
						if ( entryFileNames != null )
						{
							foreach ( string fileInZip in entryFileNames )
							{
								if ( fileInZip.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase) )
								{
									естьФайлXml = true;
									break;
								}
							}
						}
						// Archives with no .xml entry are skipped without extracting anything.
						if ( !естьФайлXml )
						{
							continue;
						}

						string temp = Environment.GetEnvironmentVariable("TEMP");
						// Each archive is extracted into its own new folder under TEMP, so
						// contents of different archives never mix. The path found points into
						// that folder.
						string path = Path.Combine(temp, Guid.NewGuid().ToString());
						Directory.CreateDirectory(path);
						zip.ExtractAll( path );
						LicenseFinder licenseFinder = new LicenseFinder( path );
						if ( !string.IsNullOrWhiteSpace( licenseFinder.LicenseFileName) )
						{
							_ПутьКфайлуЛицензии = licenseFinder.LicenseFileName;
							LicenseFromZip = true;
							break;
						}
					}
				}
				catch ( Exception )
				{
					// ничего не делаем, т.к. мы перебираем архивы, и если первый не подходит,
					// то мы пробуем следующий и т.д.
				}
			}
		}

		/// <summary>
		/// True only when the path points into a folder extracted from an archive.
		/// </summary>
		public bool LicenseFromZip
		{
			get; private set;
		}

		/// <summary>
		/// Путь к файлу лицензии.
		/// </summary>
		public string ПутьКфайлуЛицензии
		{
			get { return _ПутьКфайлуЛицензии; }
		}

		/// <summary>
		/// Проверяет, был ли найден файл Лицензии.
		/// </summary>
		public bool ФайлНайден
		{
			get
			{
				return !String.IsNullOrEmpty( _ПутьКфайлуЛицензии ) ? true : false;
			}
		}
	}
}
