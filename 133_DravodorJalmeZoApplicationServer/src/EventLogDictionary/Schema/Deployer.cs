/*
 * Loads the event log dictionary schema into the object store from XML documents embedded in the
 * executing assembly, each paired with a resource base name in the same assembly that supplies its
 * localized strings. Deploy calls _ImportXMLData once per document in a fixed sequence. The helper
 * opens the manifest resource stream, builds a ResourceManager and passes both either to the
 * categories deployer or to the localizable object deployer, depending on the flag. The session
 * given to the constructor is the only shared state.
 */
using System;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema
{
  internal class Deployer : IDisposable
  {

    private ISession _Session;

    public Deployer(ISession session)
    {
      this._Session = session;
    }

    /// <summary>
    /// The stream is released by the using block and the resource manager by the finally, even when
    /// the import throws. A null resourcesFileName means the import receives no resource manager.
    /// Both import paths are called with true as the third argument.
    /// </summary>
    private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
    {
        using (
          StreamEx importFile =
            new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName))
          )
        {
          ResourceManager resourceManager = (resourcesFileName == null) ? null : new ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly());
          try
          {
            if (isCategories)
            {
                this._Session.ObjectDataManager.CategoriesManager.Deployer.Import(importFile, resourceManager, true);
            }
            else
            {
                this._Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(importFile, resourceManager, true);
            }
          }
          finally
          {
              if (resourceManager != null)
              {
                  resourceManager.Dispose();
                  resourceManager = null;
              }
          }
        }
    }


    /// <summary>
    /// Runs seven imports strictly in the listed order, with the Objects document fourth. Nothing
    /// here catches exceptions, so a failing import stops all the imports after it and leaves the
    /// earlier ones in place.
    /// </summary>
    public void Deploy()
    {

      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.BaseDocument.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.BaseDocument", true);
      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Folder.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Folder", true);
      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category", true);
      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Objects.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Objects", false);

      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Information.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Information", true);
      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Warning.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Warning", true);
      _ImportXMLData("Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Error.xml", "Dravodor.JalmeZo.ApplicationServer.EventLogDictionary.Schema.Category.Error", true);
    }

    /// <summary>
    /// Only drops the reference to the session; the session itself is not disposed here.
    /// </summary>
    public void Dispose()
    {
      this._Session = null;
      System.GC.SuppressFinalize(this);
    }
  }
}
