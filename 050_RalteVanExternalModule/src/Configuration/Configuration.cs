/*
 * Prepares the module's server-side data when a session starts. Configuration caches managers from
 * the session, makes sure the "EDMS.RoutingDocuments" external module is running, and then hands a
 * SchemaLoader to a VersionUpdater and calls StartUpdate. SchemaLoader.LoadSchema stores the
 * session it receives, and all of its private helpers depend on that. It imports embedded XML
 * schema and object resources in a fixed order and writes template, product and default-provider
 * properties. It also runs UpgraderRalteVanLibrary, which keeps its own Version counter on the
 * library object apart from the schema version 14.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.TemplateLibrary;

namespace RalteVan.ExternalModule.Configuration
{
  /// <summary>
  /// Конфигурация модуля.
  /// </summary>
  internal class Configuration : Disposable
  {
    #region Constructors

    /// <summary>
    /// Fields are assigned before anything can throw. Any failure while starting the routing
    /// module, other than AlreadyStarted, becomes an ApplicationException that names the module.
    /// The schema update runs only after the module was started, was already running or was not
    /// found.
    /// </summary>
    public Configuration(SessionHolder sessionHolder, string serverInstanceName)
    {
      _ServerInstanceName = serverInstanceName;
      _SessionHolder = sessionHolder;
      _ObjectDataManager = _SessionHolder.Session.ObjectDataManager;
      _CategoriesManager = _ObjectDataManager.CategoriesManager;

      try
      {
        // A null result means no module of that name is registered. The start step is then skipped
        // without error and the schema update still runs.
        var externalModule = _SessionHolder.Session.ExternalModulesManager.GetExternalModuleByName("EDMS.RoutingDocuments");
        if (externalModule != null)
        {
          try
          {
            // The empty catch treats an already running module as success, so building a second
            // configuration does not fail here.
            _SessionHolder.Session.ExternalModulesManager.StartExternalModule(externalModule.ObjectID);
          }
          catch (Dravodor.JalmeZo.ApplicationServer.ExternalModules.AlreadyStarted)
          {
          }
        }
      }
      catch (System.Exception exception)
      {
        // This outer catch also covers exceptions from GetExternalModuleByName itself. The
        // original exception is kept as the inner exception.
        throw new System.ApplicationException(string.Format(Resources.UnableToStartModule, "EDMS.RoutingDocuments"), exception);
      }

      // The update runs inside the constructor, so any exception it raises leaves the constructor.
      // ServerSession catches that case and disposes its event manager before rethrowing.
      var updater = new VersionUpdater(_SessionHolder.Session, new SchemaLoader(_SessionHolder.Session, _ServerInstanceName));
      updater.StartUpdate();
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    #region Fields
    /// <summary>
    /// This holder's Session supplies the external-modules manager, the object data manager and the
    /// session passed to both VersionUpdater and SchemaLoader.
    /// </summary>
    SessionHolder _SessionHolder;
    private IObjectDataManager _ObjectDataManager;
    private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager _CategoriesManager;
    private readonly string _ServerInstanceName;
    #endregion
  }


  /// <summary>
  /// Installs the module's schema, objects and defaults. It is driven by SchemaVersionUpdater under
  /// the name "RalteVan" with version 14.
  /// </summary>
  public class SchemaLoader : SchemaVersionUpdater
  {
    /// <summary>
    /// Stays null until LoadSchema assigns it. Every private helper dereferences it, so they may
    /// only run from LoadSchema after that assignment.
    /// </summary>
    private Dravodor.JalmeZo.ApplicationServer.ISession _Session;
    private readonly string _ServerInstanceName;

    /// OID шаблона "Папка с category=Папка" (Папка)
    private DS.OID _CategoryTemplateFolderOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B5ECFF90AE524ED88DD1163ED7DE71B6");
    /// OID шаблона "Папка с category=Справочник" (Справочник)
    private DS.OID _CategoryTemplateDictionaryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000400AD7A611F1C4ABC94461A1F8A452D5D");
    /// OID Библиотеки модуля RalteVan
    private DS.OID _RalteVanLibraryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045FB467BA369348E0BF07CE6771E34C90");
    /// OID Шаблона конверта папки "Входящие"
    private DS.OID _EmployeeTempFolderOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C88EEE9C5B5541788A63A38E6F99B642");
    /// OID Папки "Люди"
    private DS.OID _EmployeesFolderOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DC6B4304B63B4BCD95CDCDE0CC81E1B2");

    /// <summary>
    /// Создает экземпляр класса <see cref="SchemaLoader"/>.
    /// </summary>
    /// <param name="session">Сессия.</param>
    internal SchemaLoader(Dravodor.JalmeZo.ApplicationServer.ISession session, string serverInstanceName)
      : base(session, "RalteVan", 14)
    {
      _ServerInstanceName = serverInstanceName;
    }

    /// <summary>
    /// Runs the steps in this order: library schema, module schema, template bindings, library
    /// upgrade, signature provider, product info, then default templates. Nothing here catches, so
    /// an exception from any step skips all later steps. The properties written after the imports
    /// refer to objects that the imports deploy, so the imports come first.
    /// </summary>
    public override void LoadSchema(Dravodor.JalmeZo.ApplicationServer.ISession session)
    {
      // Stored before any helper runs because every helper reads _Session rather than taking the
      // session as a parameter.
      _Session = session;

      // Разворачиваем схему библиотеки модуля RalteVan
      _DeploySchemaRalteVanLibrary();
      // Разворачиваем схему модуля RalteVan
      _DeploySchema();

      // Привязываем шаблоны категорий и конвертов к папкам и категориям библиотеки модуля
      _Session.ObjectDataManager.SetProperties(
        _RalteVanLibraryOID,
        new[]
          {
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_CategoryTemplateFolderOID,
                                                                                              Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes.BaseCategoryForFolderType
                                                                                                .Tag),
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_CategoryTemplateDictionaryOID,
                                                                                              Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes.BaseCategoryForDictionaryType
                                                                                                .Tag)
          });
      // Sets the default entry-point folder attribute of the Employee template to the envelope
      // template OID held in _EmployeeTempFolderOID.
      _Session.ObjectDataManager.SetProperties(
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Templates.Employee,
        new[]
          {
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_EmployeeTempFolderOID,
                                                                                              Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeTemplate.Attributes.DefaultEntryPointFolder
                                                                                                .Tag)
          });

      // Runs after the schema imports and bindings. Its version lives in the Version property of
      // the library object and moves independently of the schema version passed to the base
      // constructor.
      var updaterRalteVanLibrary = new UpgraderRalteVanLibrary(_Session);
      updaterRalteVanLibrary.Upgrade();

      // Runs on every schema load but writes only when no default provider is present, so an
      // existing setting is kept.
      _ValidateDigitalSignatureProvider();

      _ApplyProductName();
      _ApplyDefaultTemplates();
    }

    /// <summary>
    /// Writes the fixed product name and four localized strings to the common objects in one
    /// SetProperties call. The strings come from Resources, so their language follows that class's
    /// culture lookup at the moment of the call.
    /// </summary>
    private void _ApplyProductName()
    {
      DS.ObjectProperty[] properties =
        {
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create("RalteVan", CommonObjects.Attributes.ProductName.Tag),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Resources.Forum, CommonObjects.Attributes.Forum.Tag),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Resources.SupportEmail, CommonObjects.Attributes.SupportEmail.Tag),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Resources.Site, CommonObjects.Attributes.WebSite.Tag),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Resources.FeedbackPage, CommonObjects.Attributes.FeedbackPage.Tag)
        };
      _Session.ObjectDataManager.SetProperties(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.CommonObjectsOID, properties);
    }

    /// <summary>
    /// Если провайдер КЭП по умолчанию не задан, то задаем его
    /// </summary>
    private void _ValidateDigitalSignatureProvider()
    {
      // Requests a single tag. The check below reads element 0 and expects one returned property
      // per requested tag.
      DS.ObjectProperty[] properties = _Session.ObjectDataManager.
                                          GetProperties(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Objects.ProvidersDictionary,
                                                                                new[]
                                                                                  {
                                                                                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.DefaultProvider
                                                                                  });
      // If the returned property carries the requested DefaultProvider tag, a value is already
      // stored and the method returns. Any other tag is taken to mean the value is absent.
      if (properties[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.DefaultProvider))
        return;

      // This fixed provider OID is written only in the absent case above.
      DS.ObjectProperty objectProperty = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000008FB99DB3C0A24331B5895A697CAC28D1"),
                                                                                                                           Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.DefaultProvider);
      _Session.ObjectDataManager.SetProperties(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Objects.ProvidersDictionary,
                                               new[] { objectProperty }
                                               );
    }

    /// <summary>
    /// Imports the library's category and then its object, followed by the two template categories.
    /// The category goes first so that the object's category exists when the object is deployed.
    /// </summary>
    private void _DeploySchemaRalteVanLibrary()
    {
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Library.Category.RalteVanLibrary.xml", "RalteVan.ExternalModule.Schemas.Library.Category.RalteVanLibrary", true);
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Library.Object.RalteVanLibrary.xml", "RalteVan.ExternalModule.Schemas.Library.Object.RalteVanLibrary", false);
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Library.Category.RalteVanLibrary.TemplateFolder.xml", "RalteVan.ExternalModule.Schemas.Library.Category.RalteVanLibrary.TemplateFolder", true);
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Library.Category.RalteVanLibrary.TemplateDictionary.xml", "RalteVan.ExternalModule.Schemas.Library.Category.RalteVanLibrary.TemplateDictionary", true);
    }

    private void _DeploySchema()
    {
      // необходимо заимпортить категории, от которых наследуются схемы
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Category.Object with linked documents.xml", "RalteVan.ExternalModule.Schemas.Category.Object with linked documents", true);

      // The abstract base document category is imported before the concrete one, and both come
      // before the object that uses them. This follows the rule stated above that parent
      // categories must be imported first.
      _ImportXMLData("RalteVan.ExternalModule.Schemas.RalteVan.Document.Base document abstract.xml", "RalteVan.ExternalModule.Schemas.RalteVan.Document.Base document abstract", true);
      _ImportXMLData("RalteVan.ExternalModule.Schemas.RalteVan.Document.Base document.xml", "RalteVan.ExternalModule.Schemas.RalteVan.Document.Base document", true);
      // A null resource name makes _ImportXMLData pass a null ResourceManager, so this object is
      // imported without a localization resource.
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Object.RalteVan.Document.Base document.xml", null, false);

      _ImportXMLData("RalteVan.ExternalModule.Schemas.Category.Documents.Folder.xml", "RalteVan.ExternalModule.Schemas.Category.Documents.Folder", true);
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Object.EmpTempl.Folder.xml", null, false);
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Objects.MessagingFolder.Views.xml", "RalteVan.ExternalModule.Schemas.Objects.MessagingFolder.Views", false);
      
      // The resource base name here differs from the XML name. Localized strings for the template
      // fields are looked up in the shared "RalteVan.ExternalModule.Schemas.Category" resource.
      _ImportXMLData("RalteVan.ExternalModule.Schemas.RalteVan.Document.TemplateFields.xml", "RalteVan.ExternalModule.Schemas.Category", true);
      
      _ImportXMLData("RalteVan.ExternalModule.Schemas.Object.LibraryLinks.xml", null, false);
    }

    /// <summary>
    /// Loads an embedded manifest resource from the executing assembly by its exact manifest name
    /// and wraps it as a StreamEx. When resourcesFileName is not null, it also builds a
    /// ResourceManager for that base name. isCategories chooses the category deployer's Import
    /// (with false as its third argument) or the object deployer's LocalizableImport. The using
    /// block disposes the stream and the finally block disposes the resource manager, including
    /// when the import throws.
    /// </summary>
    private void _ImportXMLData(string xmlFileName,
      string resourcesFileName, bool isCategories)
    {
      using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx xmlStream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().  GetManifestResourceStream(xmlFileName)))
      {
        Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager resources = resourcesFileName == null
                                                                               ? null
                                                                               : new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager(resourcesFileName,
                                                                                                                                              System.Reflection.Assembly.
                                                                                                                                                GetExecutingAssembly());
        try
        {
          if (isCategories)
          {
            (_Session.ObjectDataManager).CategoriesManager.Deployer.Import(xmlStream, resources, false);
          }
          else
          {
            (_Session.ObjectDataManager).XmlObjectDeployer.LocalizableImport(xmlStream, resources);
          }
        }
        finally
        {
          // Runs even when the import throws, so the resource manager created above is released on
          // both paths.
          Disposable.TryDisposeAndClear(ref resources);
        }
      }
    }

    /// <summary>
    /// Для папок с шаблонами конвертов которые используются по умолчанию,
    /// для подразделенией и сотрудников, проставляет признак шаблона по умолчанию
    /// В случае если для этих шаблонов этот признак отсутствует, 
    /// это случай когда эти папки созданы до установки модуля RalteVan
    /// </summary>
    private void _ApplyDefaultTemplates()
    {
      // The order of this list sets the result indices: the department dictionary is 0 and the
      // employee dictionary is 1. The checks below rely on this order.
      var dictionaryOIDs = new System.Collections.Generic.List<DS.OID>();
      dictionaryOIDs.Add(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DepartmentTemplateDictionaryOID);
      dictionaryOIDs.Add(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.EmployeeTemplateDictionaryOID);

      // Builds one tag array per OID so that both arrays passed to GetProperties have the same
      // length. Each array asks only for Version.
      var propertiesTags = new System.Collections.Generic.List<DS.TPropertyTag[]>();
      for (int i = 0;
          i < dictionaryOIDs.Count; i++)
      {
        propertiesTags.Add(new[] { Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version });
      }

      DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(dictionaryOIDs.ToArray(), propertiesTags.ToArray());
      // A null or empty result ends the method without writing anything.
      if (properties == null || properties.Length == 0)
      {
        // C какой-то стороны Справочник с шаблонами для подразделений и сотрудников был удален
        return;
      }

      // Only a dictionary that carries no Version gets Version 1 and its default template in a
      // single write. A dictionary that already has a version is left unchanged.
      if (!properties[0][0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version))
      {
        // У справочника Подразделений шаблонов пока нет версии -> был еще не обновлен до второй версии схемы, 
        // помечаем ему первую, процедура установки шаблоном по умолчанию будет выполнена при обновлении схемы
        _Session.ObjectDataManager.SetProperties(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DepartmentTemplateDictionaryOID,
                                                 new[]
                                                 {
                                                   Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(1,
                                                                                                                                     Dravodor.JalmeZo.ApplicationServer
                                                                                                                                       .VersionControl.Schema
                                                                                                                                       .PropertyTags.Version),
                                                   Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString
                                                     ("00000004EF98C6C420554B5C96D39BA40A77D865"),
                                                                                                                                     Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentTemplateDictionary.Attributes.DefaultTemplate.
                                                                                                                                       Tag)
                                                 });
      }
      // Same rule for the employee dictionary at index 1, using its own default template OID.
      if (!properties[1][0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version))
      {
        // У справочника Сотрудников шаблонов пока нет версии -> был еще не обновлен до второй версии схемы, 
        // помечаем ему первую, процедура установки шаблоном по умолчанию будет выполнена при обновлении схемы
        _Session.ObjectDataManager.SetProperties(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.EmployeeTemplateDictionaryOID,
                                                 new[]
                                                 {
                                                   Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(1,
                                                                                                                                     Dravodor.JalmeZo.ApplicationServer
                                                                                                                                       .VersionControl.Schema
                                                                                                                                       .PropertyTags.Version),
                                                   Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString
                                                     ("0000000436E0350BE3EC4391909A736D6E208841"),
                                                                                                                                     Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeTemplateDictionary.Attributes.DefaultTemplate.Tag)
                                                 });
      }
    }
  }

  /// <summary>
  /// Applies numbered upgrade steps to the module library. It reads the library's Version property,
  /// runs each step whose starting version matches, and writes the new version only if a step ran.
  /// </summary>
  class UpgraderRalteVanLibrary : System.IDisposable
  {
    public UpgraderRalteVanLibrary(Dravodor.JalmeZo.ApplicationServer.ISession session)
    {
      _Session = session;
    }

    public void Upgrade()
    {
      // Example: with no stored long version, _GetVersion returns 0, so _UpdateTo1 runs,
      // newVersion becomes 1 and 1 is written. With a stored 1, no step runs and nothing is
      // written.
      int ralteVanLibraryVersion = _GetVersion(_RalteVanLibraryOID);
      int newVersion = ralteVanLibraryVersion;

      // обновление с 0 до 1
      if (ralteVanLibraryVersion == 0)
      {
        _UpdateTo1();
        ++newVersion;
      }

      if (newVersion != ralteVanLibraryVersion)
      {
        _SetVersion(newVersion, _RalteVanLibraryOID);
      }
    }

    /// <summary>
    /// Grants Allowed on Read for the users' public folders storage to the actors dictionary. Only
    /// the Read field is passed in the fields array.
    /// </summary>
    private void _UpdateTo1()
    {
      // Only Read is set to Allow. Applying only the Read field leaves the other ACL fields
      // on the storage unchanged.
      Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL ac = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL();
      ac.Read = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
      _Session.ObjectDataManager.AccessControlManager.SetACLs(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UsersPublicFoldersStorageOID,
        new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
        new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL[] { ac },
        new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.Read });
    }

    /// <summary>
    /// Returns the stored value only when it is of the long type; an absent or differently typed
    /// Version counts as 0. It reads element 0 and expects one property per requested tag.
    /// </summary>
    private int _GetVersion(DS.OID objectVersion)
    {
      DS.ObjectProperty[] op = _Session.ObjectDataManager.GetProperties(objectVersion,
        new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version });
      if (op[0].Value.Discriminator == DS.ptLong.ConstVal)
        return op[0].Value.GetlVal();

      return 0;
    }

    private void _SetVersion(int version, DS.OID objectVersion)
    {
      _Session.ObjectDataManager.SetProperties(objectVersion,
        new[]
          {
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(version, Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version)
          });
    }

    /// <summary>
    /// Only drops the session reference and does not dispose the session.
    /// </summary>
    public void Dispose()
    {
      _Session = null;
    }

    private Dravodor.JalmeZo.ApplicationServer.ISession _Session = null;
    /// <summary>
    /// Holds the same library OID as SchemaLoader's _RalteVanLibraryOID. The Version counter that
    /// Upgrade reads and writes lives on that object.
    /// </summary>
    private DS.OID _RalteVanLibraryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045FB467BA369348E0BF07CE6771E34C90");
  }
}
