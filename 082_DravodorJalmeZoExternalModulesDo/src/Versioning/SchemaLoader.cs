/*
 * Imports the module's schema from XML files embedded in the assembly. Each file is paired with a
 * resource set of the same base name, used for localisation. The base class receives the session,
 * the name DocumentDiscussion and the number 9. LoadSchema imports library categories, library
 * objects, the discussion document category and the module objects. Category files go through the
 * categories deployer, and object files through the localizable object deployer.
 */
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Versioning
{
   /// <summary>
   /// Загружает схему подмодуля "EDMS.DocumentDiscussion"
   /// </summary>
	class SchemaLoader : SchemaVersionUpdater
	{
      ISession _Session;

      public SchemaLoader(ISession session)
         : base(session, "DocumentDiscussion", 9)
		{
			_Session = session;
		}

      public override void LoadSchema(ISession session)
      {
         // Imports run in this order, each finishing before the next starts. The first exception
         // stops the remaining imports.
         _ImportXMLData("Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Library.Category.DocumentDiscussionLibrary.TemplateDictionary.xml", 
            "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Library.Category.DocumentDiscussionLibrary.TemplateDictionary", true);
         _ImportXMLData("Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Library.Category.DocumentDiscussionLibrary.TemplateFolder.xml",
            "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Library.Category.DocumentDiscussionLibrary.TemplateFolder", true);
         _ImportXMLData("Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Library.Category.DocumentDiscussionLibrary.xml",
            "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Library.Category.DocumentDiscussionLibrary", true);
         _ImportXMLData("Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Library.Objects.DocumentDiscussionLibrary.xml",
            "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Library.Objects.DocumentDiscussionLibrary", false);

         _ImportXMLData("Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Category.Discussion.Document.xml",
            "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Category.Discussion.Document", true);
         _ImportXMLData("Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Objects.xml",
            "Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema.Objects", false);
      }

      private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
      {
         // GetManifestResourceStream matches the full name, including the namespace prefix and the
         // .xml extension, and returns null when no resource has that name.
         using (StreamEx stream = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
         {
            // The resource set name is the XML name without .xml. A null name would import without
            // localisation, but every call here passes one.
            ResourceManager resources = resourcesFileName == null ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
            try
            {
               if (isCategories)
               {
                  _Session.ObjectDataManager.CategoriesManager.Deployer.Import(stream, resources, false);
               }
               else
               {
                  _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(stream, resources);
               }
            }
            finally
            {
               // The resource manager is disposed even when the import throws; the enclosing using
               // closes the stream.
               Disposable.TryDisposeAndClear(ref resources);
            }
         }
      }
	}
}
