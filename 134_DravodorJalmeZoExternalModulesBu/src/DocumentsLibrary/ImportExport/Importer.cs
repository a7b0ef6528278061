/*
 * Restores a library from a zip archive stream. Import extracts the archive into a new temporary
 * folder and reads SchemaOrder.xml as a Sequence whose Settings list names archive files in the
 * order they are applied. It then feeds each file to the category deployer or the object deployer,
 * depending on its path. The deployers and culture are taken from the session in the constructor,
 * and the temporary folder is removed in a finally block whether the import succeeds or throws.
 */
using System;
using System.Collections.Generic;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Import objects from library.
	/// </summary>
	internal class Importer
	{
		private ApplicationServer.ISession _Session;
		private Stream _ImportStream;
		private ApplicationServer.ObjectDataManagment.Categories.IDeployer _CategoryDeployer;
		private ApplicationServer.ObjectDataManagment.IXmlObjectDeployer _ObjectDeployer;
		

		private CultureInfo _ServerCulture;

		private const string _SchemaOrderName = "SchemaOrder.xml";
		/// <summary>
		/// Create new instance of importer.
		/// </summary>
		/// <param name="session">Current session.</param>
		/// <param name="stream">Opened stream for lib file.</param>
		public Importer(ApplicationServer.ISession session, Stream stream)
		{
			_Session = session;
			_ImportStream = stream;
			_ObjectDeployer = _Session.ObjectDataManager.XmlObjectDeployer;
			_CategoryDeployer = _Session.ObjectDataManager.CategoriesManager.Deployer;
			_ServerCulture = _Session.LocalizationManager.SolutionCultureInfo;
		}
		/// <summary>
		/// Setup current thread culture.
		/// </summary>
		private void _SetupThreadCulture()
		{
			// Both formatting and UI culture are switched to the solution culture, and the thread
			// keeps them after Import returns.
			Thread.CurrentThread.CurrentCulture = _ServerCulture;
			Thread.CurrentThread.CurrentUICulture = _ServerCulture;
		}
		/// <summary>
		/// Check that a path lies within the given folder.
		/// </summary>
		private static bool _IsInsideFolder(string folder, string path)
		{
			// The root gets a trailing separator so that a sibling such as C:\t2\a.xml does not
			// pass as inside C:\t. For folder C:\t and path C:\t\..\x.xml, the full path is
			// C:\x.xml, which fails the prefix test. The comparison ignores case.
			string root = Path.GetFullPath(folder);
			if (root.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
			{
				root += Path.DirectorySeparatorChar;
			}
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Import method.
		/// </summary>
		public void Import()
		{
			_SetupThreadCulture();

			string destinationFolder = TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "LibraryImportExport");
			try
			{

			try
			{
				using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(_ImportStream))
				{
					zip.ExtractAll(destinationFolder);
				}
			}
			catch (Ionic.Zip.ZipException)
			{
				// Only ZipException is turned into the library-format message; other errors from
				// reading the stream propagate as they are.
				throw new ApplicationException(Resources.ImportedFileIsNotLibraryText);
			}

			string schemaFolder = Path.Combine(destinationFolder, _SchemaOrderName);

			if (File.Exists(schemaFolder) == false)
			{
				throw new ApplicationException
					(string.Format(Resources.NotValidLibraryArchiveSchemaOrderNotFound, _SchemaOrderName));
			}

			Sequence order;

			try
			{
				using (Stream inputStreamScheme = 
					File.Open(schemaFolder, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(Sequence));
					order = (Sequence)serializer.Deserialize(inputStreamScheme);
				}
			}
			catch (Exception e)
			{
				throw new ApplicationException(String.Format(Resources.InvalidSchemaFile, schemaFolder), e);
			}

			List<string> settings = order.Settings;
			// An order file with no entries is rejected instead of importing nothing.
			if (settings == null || settings.Count == 0)
				throw new ApplicationException("XML Settings node empty");

			for (int i = 0; i <settings.Count; ++i)
			{
				string pathToFile = Path.Combine(destinationFolder, settings[i]);
				// An entry that resolves outside the extraction folder gets the same not-found
				// error as a missing file, and the import stops at the first such entry.
				if (_IsInsideFolder(destinationFolder, pathToFile) == false || File.Exists(pathToFile) == false)
					throw new ApplicationException("File " + settings[i] +" not found in flib archive");

				// The test runs on the combined full path and is case-sensitive. A path matching
				// both Category and Object is imported by both deployers, category first.
				if (pathToFile.IndexOf("Category") >= 0)
				{
					using (Stream inputStream = File.Open(pathToFile, FileMode.Open, FileAccess.Read))
					{
						using (ApplicationServer.IO.StreamEx streamBin = new ApplicationServer.IO.StreamExWrapper(new BufferedStream(inputStream)))
						{
							_CategoryDeployer.Import(streamBin, null, true, true);
						}
					}
				}
			
				if (pathToFile.IndexOf("Object") >= 0)
				{
					Stream inputStream;
					using (ApplicationServer.IO.StreamEx streamObjectImport = 
						new ApplicationServer.IO.StreamExWrapper(new BufferedStream(inputStream = File.Open(pathToFile, FileMode.Open, FileAccess.Read))))
					{
						_ObjectDeployer.Import(streamObjectImport, null);
					}
				}
			}
			}
			finally
			{
				_DeleteFolder(destinationFolder);
			}
		}
		/// <summary>
		/// Remove the extraction folder; removal is best effort so it does not hide an import error.
		/// </summary>
		private static void _DeleteFolder(string folder)
		{
			try
			{
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}


	}
}
