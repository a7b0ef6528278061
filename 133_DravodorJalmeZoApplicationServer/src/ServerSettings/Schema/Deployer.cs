/*
 * Imports the server-settings data model into the session's object store from XML files embedded
 * in this assembly. Each file is paired with a resource set of localized strings. Deploy runs five
 * imports in a fixed sequence between two trace messages. The session comes from the caller, and
 * Dispose only drops the reference to it.
 */
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.TemplateLibrary;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema
{
	/// <summary>
	/// использоваться для разворачивания модели данных
	/// </summary>
	class Deployer : System.IDisposable
	{
		private ISession _Session;
		/// <summary>
		/// создает новый объект
		/// </summary>
		/// <param name="session"></param>
		public Deployer(ISession session)
		{
			_Session = session;
		}

		/// <summary>
		/// isCategories chooses between the categories deployer and the localizable object
		/// importer. With a null resource name the manager is null, which the using statement
		/// allows without calling Dispose.
		/// </summary>
		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			using (StreamEx str = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			using (ResourceManager resManager = (resourcesFileName != null) ? new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()) : null)
			{
				if (isCategories)
					_Session.ObjectDataManager.CategoriesManager.Deployer.Import(str, resManager, true);
				else
					_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(str, resManager, true);
			}
		}

		/// <summary>
		/// развернуть схему
		/// </summary>
		public void Deploy()
		{
			Trace.WriteLine(Resource.DeployStart);

			// Calls passing true import category definitions, including the mail-copy trigger
			// category, and calls passing false import objects, in the order listed.
			_ImportXMLData(@"Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Category.SearchSettings.xml", @"Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Category.SearchSettings", true);
			_ImportXMLData(@"Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Category.xml", @"Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Category", true);
			_ImportXMLData(@"Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Objects.xml", @"Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Objects", false);
			_ImportXMLData(@"Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.CategoryMailMessageCopyTrigger.xml", @"Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.CategoryMailMessageCopyTrigger", true);
			_ImportXMLData(@"Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.ObjectMailMessageCopyTrigger.xml", @"Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.ObjectMailMessageCopyTrigger", false);

			Trace.WriteLine(Resource.DeployEnd);
		}

		#region Create/Close
		public void Dispose()
		{
			_Session = null;
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}
}
