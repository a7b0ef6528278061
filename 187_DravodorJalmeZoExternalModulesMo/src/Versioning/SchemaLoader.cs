/*
 * Loads the MobileID schema into a session from XML files and matching localized string tables
 * embedded in this assembly. LoadSchema imports three category files and then the object file,
 * sending each through either the category deployer or the localizable object deployer.
 */
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.MobileID.Versioning
{
    internal class SchemaLoader : SchemaVersionUpdater
    {
		private ISession _Session;

		public SchemaLoader(ISession session)
            : base(session, "MobileID", 3)
		{
			_Session = session;
		}

		/// <summary>
		/// Imports go through the _Session captured at construction; the session argument is not
		/// read.
		/// </summary>
		public override void LoadSchema(ISession session)
		{
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Category.MobileIDLibrary.TemplateDictionary.xml",
				"Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Category.MobileIDLibrary.TemplateDictionary", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Category.MobileIDLibrary.TemplateFolder.xml",
				"Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Category.MobileIDLibrary.TemplateFolder", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Category.MobileIDLibrary.xml",
				"Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Category.MobileIDLibrary", true);
			// The object data goes last and is the only file sent through the object deployer
			// instead of the category deployer.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Objects.MobileIDLibrary.xml",
				"Dravodor.JalmeZo.ExternalModules.MobileID.Schema.Library.Objects.MobileIDLibrary", false);
		}

		private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
		{
			// The embedded resource name must match exactly; the using block disposes the stream
			// after the import.
			using (StreamEx xmlStream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
			{
				// Takes a resource base name without the .xml suffix; a null name passes a null
				// ResourceManager to the deployer.
				ResourceManager resourceManager = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
				try
				{
					if (isCategories)
					{
						_Session.ObjectDataManager.CategoriesManager.Deployer.Import(xmlStream, resourceManager, false);
					}
					else
					{
						_Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlStream, resourceManager);
					}
				}
				finally
				{
					// Releases the resource manager even when the import throws.
					Disposable.TryDisposeAndClear(ref resourceManager);
				}
			}
		}
	}
}
