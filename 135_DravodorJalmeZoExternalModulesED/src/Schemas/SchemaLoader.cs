/*
 * Deploys the category schemas for the incoming and outgoing acknowledgement packages from XML
 * embedded in this assembly, each paired with a localisation resource set of the matching name.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

using Dravodor.TemplateLibrary;

using CS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;




namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Schemas
{
  /// <summary>
  /// Загрузчик схем деловых бумаг и реквизитов
  /// </summary>
  public class SchemaLoader
  {
    #region Fields
    /// <summary>
    /// Supplies the ObjectDataManager whose deployers do the import; it is set once in the
    /// constructor.
    /// </summary>
    private ISession _Session;
    #endregion



    #region Constructor

    /// <summary> Конструктор.</summary>
    /// <param name="session">Сессия обработки данных.</param>
    public SchemaLoader(ISession session)
    {
      if (session == null)
        throw new ArgumentNullException("session");
      _Session = session;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Загрузка.
    /// </summary>
    public void Load()
    {
      //ecomemory            выходящие оповещающие пакеты
      _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Schemas.Category.BaseAcknowledgement.xml"
          , "Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Schemas.Category.BaseAcknowledgement"
          , true);

      //ecomemory            входящие оповещающие пакеты
      _ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Schemas.Category.Acknowledgement.xml"
          , "Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Schemas.Category.Acknowledgement"
          , true);
    }

    /// <summary>
    /// With isCategories set, the XML goes to the categories deployer; otherwise it goes to the
    /// localizable XML object deployer. A null resourcesFileName produces a null ResourceManager,
    /// which the using statement accepts.
    /// </summary>
    private void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
    {
      // The resource name must match the embedded manifest name exactly, including the namespace
      // prefix and the .xml extension.
      using (StreamEx xmlInput = new StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))
      using (Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager res = resourcesFileName == null ? null : new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager(resourcesFileName, System.Reflection.Assembly.GetExecutingAssembly()))
      {
        if (isCategories)
        {
          // The early return keeps the categories path from also running LocalizableImport; both
          // usings still dispose their objects on return.
          _Session.ObjectDataManager.CategoriesManager.Deployer.Import(xmlInput, res, false);
          return;
        }
        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlInput, res);
      }
    }

    #endregion

  }

}
