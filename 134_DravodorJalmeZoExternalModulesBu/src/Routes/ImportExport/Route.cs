/*
 * Exports and imports route templates as XML. Route.Load reads a stored route and all of its
 * points from the session's object data manager into plain serializable objects, and Serialize
 * writes them as XML to a temporary file. On import, ImportTemplateStreamEx, when disposed, opens
 * the file named by FileName and passes it to Importer. Importer deserializes a Route and, inside
 * one transaction, recreates the route, its points, their executors and the links between points
 * under a given parent. Identifiers travel as strings in the XML and are turned back into OIDs, so
 * an imported route and its points keep the OIDs they had when exported.
 */
using Dravodor.JalmeZo.ApplicationServer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.IO;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ImportExport
{
  /// <summary>
  /// Rebuilds one route from an XML stream. The route is created with the OID stored in the
  /// template, so importing the same template a second time stops at the existence check in Import.
  /// </summary>
  class Importer
  {
    public Importer(ISession session,
                    OID parentOID,
                    TPropertyTag containerPropertyTag,
                    Stream stream)
    {
      _Session = session;
      _ParentOID = parentOID;
      _ContainerPropertyTag = containerPropertyTag;
      _ImportStream = stream;
    }

    /// <summary>
    /// Импорт маршрута
    /// </summary>
    public void Import()
    {
      // This instance only supplies the Deserialize method, which does not use its state; the
      // result is a separate Route.
      Route router = new Route();
      Route template = null;

      //Десереализуем шаблон маршрута
      try
      {
        template = router.Deserialize(_ImportStream);
      }
      catch
      {
        // Any failure while reading the XML is replaced by one generic format message, and the
        // original exception is not kept as the inner exception.
        throw new JalmeZoException(Resources.InvalidTemplateFormatErrorText);
      }

      // Every exception below, including the JalmeZoException and ApplicationException thrown
      // here, is rethrown by the catch at the end as a JalmeZoException with the same message and
      // the original as its inner exception.
      try
      {

        OID templateID = OIDConverter.FromString(template.ID);
        //Маршрут с таким идентификатором уже сужествует
        if (_Session.ObjectDataManager.GetExistance(templateID))
        {
          // This check runs before the transaction starts, so a duplicate route aborts the import
          // before anything is written.
          throw new JalmeZoException(string.Format(Resources.ExistRouteTemplateText, template.Name));
        }

        // Commit is called only at the end of this block and only on a non-null trn. An exception
        // thrown anywhere inside leaves the block before Commit, so the objects created here are
        // committed only when every step succeeds.
        using (ITransaction trn = _Session.TransactionManager.BeginTransactionIfNotExist())
        {
          //Проверка наличия категории маршрута
          if (!_Session.ObjectDataManager.GetExistance(OIDConverter.FromString(template.RouteCategoryID)))
          {
            // A missing route category aborts the whole import. Missing document types, scripts,
            // folders and executors are handled differently below.
            throw new ApplicationException(string.Format(Resources.CategoryRouteDoesNotExistErrorText, template.RouteCategoryID));
          }

          //Создаем маршрут согласно шаблона
          _Session.ObjectDataManager.CreateObjectWithOID(_ParentOID, _ContainerPropertyTag, templateID, ObjectPropertyBuilder.Create(OIDConverter.FromString(template.RouteCategoryID), PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(template.Name, PropertyTags.DisplayName));

          // Linked document types whose OIDs do not exist are skipped without error. For example,
          // with three IDs of which one is missing, two children are added. If none exist,
          // AddChildren is not called.
          if (template.LinkedDocumentTypes != null && template.LinkedDocumentTypes.Length > 0)
          {
            List<OID> inputDocumentTypes = new List<OID>();

            for (int i = 0; i < template.LinkedDocumentTypes.Length; i++)
            {
              OID relatedDocTypeOID = OIDConverter.FromString(template.LinkedDocumentTypes[i]);

              if (_Session.ObjectDataManager.GetExistance(relatedDocTypeOID))
                inputDocumentTypes.Add(relatedDocTypeOID);
            }

            if (inputDocumentTypes != null && inputDocumentTypes.Count > 0)
              _Session.ObjectDataManager.AddChildren(templateID, Routes.Schema.Route.Attributes.LinkedDocumentTypes.Tag, inputDocumentTypes.ToArray());
          }

          // Links to next points are collected here and added only after the loop, because a point
          // may name a next point that appears later in the array and has not been created yet.
          // The OID comparer makes keys compare by value. A repeated point ID overwrites the
          // earlier entry.
          Dictionary<OID, OID[]> relationPointDictionary = new Dictionary<OID, OID[]>(OIDConverter.EqualityComparer.Instance);

          if (template.Points != null && template.Points.Length > 0)
          {
            //Формируем пункты маршрута согласно шаблона
            for (int i = 0; i < template.Points.Length; i++)
            {
              RoutePoint point = template.Points[i];

              OID pointID = OIDConverter.FromString(point.ID);

              //Проверка наличия категории пункта маршрута
              if (!_Session.ObjectDataManager.GetExistance(OIDConverter.FromString(point.CategoryID)))
              {
                // As with the route category, a point whose category does not exist aborts the
                // import, including the points already created in this transaction.
                throw new ApplicationException(string.Format(Resources.CategoryRoutePointDoesNotExistErrorText, point.CategoryID));
              }

              //Порпоерти создаваемого пункта маршрута
              List<ObjectProperty> objectProperties = new List<ObjectProperty>();

              objectProperties.Add(ObjectPropertyBuilder.Create(OIDConverter.FromString(point.CategoryID), PropertyTags.ObjectCategoryOID));
              objectProperties.Add(ObjectPropertyBuilder.Create(point.Name, PropertyTags.DisplayName));
              // TaskType is stored only when present, and date corrections only when the array is
              // non-empty. PointClosedNotification and the other bool flags below are always
              // written, so a false in the XML is stored explicitly.
              if (point.TaskType != null) //Тип задания
                objectProperties.Add(ObjectPropertyBuilder.Create(OIDConverter.FromString(point.TaskType), Route._EDMS_FIELD_DOC_TYPE));
              if (point.DateCorretions != null && point.DateCorretions.Length > 0)
                objectProperties.Add(ObjectPropertyBuilder.Create(point.DateCorretions, Route._DateCorrections));
              objectProperties.Add(ObjectPropertyBuilder.Create(point.PointClosedNotification, Route._PointClosedNotification));

              // Stays true when the template has no executor or its OID does not exist. In the
              // second case, a replacement executor object is created after the point itself.
              bool executorEmpty = true;
              if (point.Executor != null)  // Проверка наличия исполнителя пункта маршрута
              {
                OID executorID = OIDConverter.FromString(point.Executor.ID);
                if (_Session.ObjectDataManager.GetExistance(executorID))
                {
                  executorEmpty = false;
                  objectProperties.Add(ObjectPropertyBuilder.Create(executorID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag));
                }
              }
              // These three values are added without any presence check, whatever the template
              // holds.
              objectProperties.Add(ObjectPropertyBuilder.Create(point.DoNotCloseRouteOnResultApproval, Schema.RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag));
              objectProperties.Add(ObjectPropertyBuilder.Create(point.Content, Schema.RoutePoint.Attributes.Content.Tag));
              objectProperties.Add(ObjectPropertyBuilder.Create(point.ORStep, Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag));


              // The script, publication folder and folder link are each kept only when the ID is
              // non-blank and the object exists. Otherwise the property is dropped without an
              // error, unlike the categories checked above.
              if (!string.IsNullOrWhiteSpace(point.ScriptID)) //Проверка наличия скрипта пункта маршрута
              {
                var scriptID = OIDConverter.FromString(point.ScriptID);
                if (_Session.ObjectDataManager.GetExistance(scriptID))
                {
                  objectProperties.Add(ObjectPropertyBuilder.Create(scriptID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ScriptRoutePoint.Attributes.Script.Tag));
                }
              }

              if (!string.IsNullOrWhiteSpace(point.PublicationFolderID)) //Проверка наличия папки публикации пункта маршрута для публикации документов
              {
                var folderID = OIDConverter.FromString(point.PublicationFolderID);
                if (_Session.ObjectDataManager.GetExistance(folderID))
                {
                  objectProperties.Add(ObjectPropertyBuilder.Create(folderID, Route._PublicationFolderLinkTag));
                }
              }

              // FolderName is plain text and is copied as long as it is not blank. No object
              // lookup is involved.
              if (!string.IsNullOrWhiteSpace(point.FolderName)) //Проверка наличия имени папки пункта маршрута для создания в ней и публикации документов
              {
                objectProperties.Add(ObjectPropertyBuilder.Create(point.FolderName, Route._FolderName));
              }

              if (!string.IsNullOrWhiteSpace(point.FolderLinkID)) //Проверка на наличие папки в которой создается папка с именем на уровень выше (в которой создается папка пункта маршрута или она же ссылается)
              {
                var folderLinkID = OIDConverter.FromString(point.FolderLinkID);
                if (_Session.ObjectDataManager.GetExistance(folderLinkID))
                {
                  objectProperties.Add(ObjectPropertyBuilder.Create(folderLinkID, Route._FolderLinkID));
                }
              }

              objectProperties.Add(ObjectPropertyBuilder.Create(point.SearchInDepartment, Route._SearchInDepartment));
              objectProperties.Add(ObjectPropertyBuilder.Create(point.SearchInHomeFolder, Route._SearchInHomeFolder));


              //Формирование очереди задач к исполнению для создания последующих пунктов маршрута
              if (point.NextPoints != null && point.NextPoints.Length > 0)
              {
                // Next-point IDs are converted but not checked for existence; they are linked only
                // after all points have been created.
                List<OID> routepoints = new List<OID>();
                for (int k = 0; k < point.NextPoints.Length; k++)
                {
                  routepoints.Add(OIDConverter.FromString(point.NextPoints[k]));
                }
                relationPointDictionary[pointID] = routepoints.ToArray();
              }

              // The point is created under the route with the template's OID. It must exist before
              // the fallback executor below is created as its child and before Executors are added
              // to it.
              _Session.ObjectDataManager.CreateObjectWithOID(templateID, Routes.Schema.Route.Attributes.RoutePoints.Tag, pointID, objectProperties.ToArray());

              //Если исполнитель из шаблона не найден, создаем его как новый объект
              if (executorEmpty && point.Executor != null)
                _Session.ObjectDataManager.CreateObject(pointID, Routes.Schema.RoutePoint.Attributes.Executor.Tag,
                                                        ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.CategoryOID, PropertyTags.ObjectCategoryOID),
                                                        ObjectPropertyBuilder.Create(point.Executor.Name, PropertyTags.DisplayName));

              // For the executor list, unknown OIDs are simply skipped. Unlike the single
              // Executor, no replacement object is created for them, and AddChildren runs only if
              // at least one executor exists.
              if (point.Executors != null && point.Executors.Length > 0)
              {
                List<OID> executorsList = new List<OID>();
                for (int k = 0; k < point.Executors.Length; k++)
                {
                  OID executorID = OIDConverter.FromString(point.Executors[k].ID);
                  if (_Session.ObjectDataManager.GetExistance(executorID))
                  {
                    executorsList.Add(executorID);
                  }
                }
                if (executorsList.Count > 0)
                  _Session.ObjectDataManager.AddChildren(pointID, Routes.Schema.RoutePoint.Attributes.Executors.Tag, executorsList.ToArray());
              }
            }
          }

          //Связываем пункты маршрута со следующими пунктами
          if (relationPointDictionary != null && relationPointDictionary.Count > 0)
            foreach (var item in relationPointDictionary)
              _Session.ObjectDataManager.AddChildren(item.Key, Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag, item.Value);

          //Подтверждаем транзакцию 
          if (trn != null)
            trn.Commit();
        }

        
      }
      catch (Exception ex)
      {
        // The message is kept as is, so callers see the same text as the format and existence
        // errors above.
        throw new JalmeZoException(ex.Message, ex);
      }

    }

    private ISession _Session;

    private OID _ParentOID;

    private TPropertyTag _ContainerPropertyTag;

    /// <summary>
    /// Importer reads this stream but does not close it. ImportTemplateStreamEx opens it in a using
    /// block and disposes it after Import returns.
    /// </summary>
    private Stream _ImportStream;
  }

  /// <summary>
  /// Поток шаблона маршрута, который при закрытии его десереализует
  /// </summary>
  public class ImportTemplateStreamEx : StreamExWrapper
  {
    /// <param name="src">Исходный поток</param>
    /// <param name="fileName">Имя файла, куда будет сбрасываться входной поток</param>
    /// <param name="session">Сессия, в которой будет происходить десереализация потока</param>
    /// <param name="parentOID">Родительский элемент для создаваемого маршрута</param>
    /// <param name="containerPropertyTag">Свойство, которое содержит родительский элемент для создаваемого маршрута</param>
    public ImportTemplateStreamEx(Stream src, string fileName, ISession session, OID parentOID, TPropertyTag containerPropertyTag)
      :
      base(src)
    {
      // All values are kept until disposal, when they are handed to a new Importer. Nothing is
      // imported during construction or writing.
      FileName = fileName;
      Session = session;
      ParentOID = parentOID;
      ContainerPropertyTag = containerPropertyTag;
    }

    /// <summary>
    /// Имя файла, куда будет сбрасываться входной поток
    /// </summary>
    public string FileName
    {
      get;
      private set;
    }

    /// <summary>
    /// Сессия, от имени которой идет импорт шаблона маршрута
    /// </summary>
    public ISession Session
    {
      get;
      private set;
    }

    /// <summary>
    /// Родительский элемент для последующего создания маршрута из шаблона
    /// </summary>
    public OID ParentOID
    {
      get;
      private set;
    }

    /// <summary>
    /// Свойство, которое содержит родительский элемент для создаваемого маршрута
    /// </summary>
    public TPropertyTag ContainerPropertyTag
    {
      get;
      private set;
    }

    /// <summary>
    /// The import runs inside Dispose. Its exceptions therefore come out of Dispose or Close, and
    /// the file at FileName is not deleted here. When disposing is false, no import takes place.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Base disposal runs first, so the wrapper's own closing work is finished before FileName is
      // opened for reading.
      base.Dispose(disposing);

      if (disposing)
      {
        // open saved file
        using (Stream stream = File.Open(FileName, FileMode.Open, FileAccess.Read))
        {
          // do deserialization
          Importer importer = new Importer(Session, ParentOID, ContainerPropertyTag, stream);
          // Runs synchronously on the session given to the constructor.
          importer.Import();
        }
      }
    }
  }

  /// <summary>
  /// Маршрутный лист
  /// </summary>
  [Serializable]
  public class Route
  {

    /// <summary>
    /// Property tags shared by Load (export) and Importer (import). The same tag must be used on
    /// both sides so an exported value lands on the same property again. As static fields, they are
    /// not written to the XML.
    /// </summary>
    public static TPropertyTag _EDMS_FIELD_DOC_TYPE = PropertyTag.FromUInt32(0x50AC0F00);  // Тип задания

    public static TPropertyTag _DateCorrections = PropertyTag.FromUInt32(0x6673101E); //Корректировка свойства Дата

    /// <summary>
    /// Unlike its neighbours, this tag is built from a string form rather than a UInt32.
    /// </summary>
    public static TPropertyTag _PointClosedNotification = PropertyTag.FromString("0x8430000B"); //Извещать о закрытии пункта

    public static TPropertyTag _PublicationFolderLinkTag = PropertyTag.FromUInt32(0x80900F00);//папка публикации для ссылок

    public static TPropertyTag _FolderName = PropertyTag.FromUInt32(0x800B001E);//Имя папки

    public static TPropertyTag _FolderLinkID = PropertyTag.FromUInt32(0x80080F00);//Папка в которой будет создаваться папка с именем FolderName

    public static TPropertyTag _SearchInDepartment = PropertyTag.FromUInt32(0x8015000B); //Искать в подразделении

    public static TPropertyTag _SearchInHomeFolder = PropertyTag.FromUInt32(0x802F000B); //Искать в папке


    /// <summary>
    /// Загрузка маршрута по его идентификатору
    /// </summary>
    /// <param name="session">Сессия</param>
    /// <param name="routeID">Идентификатор маршрута</param>
    public void Load(ISession session, OID routeID)
    {
      // Only the ID is set unconditionally. Every other member is set only when the matching
      // property slot is returned.
      ID = routeID.ToStringRepresentation();

      // The returned array is read by position, with slot 0 to 3 matching the order of the
      // requested tags. Each slot's tag is checked before its value is read, and a slot whose tag
      // does not match is skipped, leaving that member unset.
      ObjectProperty[] properties = session.ObjectDataManager.GetProperties(routeID,
                                                                            PropertyTags.DisplayName,
                                                                            PropertyTags.ObjectCategoryOID,
                                                                            Schema.Route.Attributes.RoutePoints.Tag,
                                                                            Schema.Route.Attributes.LinkedDocumentTypes.Tag
                                                                            );
      if (properties[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
        Name = properties[0].Value.GetstrVal();

      if (properties[1].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
        RouteCategoryID = properties[1].Value.GetoidVal().ToStringRepresentation();
      // Slot 3 is handled before slot 2. The order does not matter, because each slot is read
      // independently.
      if (properties[3].PropertyTag.IsEquals(Schema.Route.Attributes.LinkedDocumentTypes.Tag))
      {
        OID[] documentTypes = properties[3].Value.GetMVoidVal();
        List<string> documentTypesIDs = new List<string>();
        for (int i = 0; i < documentTypes.Length; i++)
        {
          documentTypesIDs.Add(documentTypes[i].ToStringRepresentation());
        }

        LinkedDocumentTypes = documentTypesIDs.ToArray();
      }
      // If this slot does not match, Points stays null and the exported template has no points.
      if (properties[2].PropertyTag.IsEquals(Schema.Route.Attributes.RoutePoints.Tag))
      {
        RoutePoint[] pointsTemp;

        OID[] pointIDs = properties[2].Value.GetMVoidVal();

        // Each pointProperty slot below is read by its index in this array. For example, Executors
        // is last, at index 17. Inserting a tag in the middle shifts every index after it, and
        // each IsEquals check and read below must be moved with it.
        TPropertyTag[] requiredProperties = new TPropertyTag[]{  
          PropertyTags.DisplayName,//Имя пункта маршрута
          _EDMS_FIELD_DOC_TYPE,//Тип задания
          _DateCorrections,
          _PointClosedNotification,
          Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag,//не менять значения свойств
          Schema.RoutePoint.Attributes.Executor.Tag,//Исполнитель
          Schema.RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag,//Не закрывать маршрут по исполнении пункта 
          Schema.RoutePoint.Attributes.Content.Tag,//приложения
          Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag,//Шаг ОРа в пункте маршрута
          Schema.RoutePoint.Attributes.NextRoutePoints.Tag,//Следующие задачи к исполнению
          PropertyTags.ObjectCategoryOID,//Категория пункта маршрута
          Schema.ScriptRoutePoint.Attributes.Script.Tag,//Скрипт пункта маршрута,
          _PublicationFolderLinkTag,
          _FolderName,
          _FolderLinkID,
          _SearchInDepartment,
          _SearchInHomeFolder,
          Schema.RoutePoint.Attributes.Executors.Tag
};

        // One batched call for all points. routePonintProperties[i] belongs to pointIDs[i], and
        // each inner array follows the order of requiredProperties.
        ObjectProperty[][] routePonintProperties = session.ObjectDataManager.GetProperties(pointIDs, requiredProperties);

        // Sized from the point IDs, so every point gets an entry, even one whose properties all
        // fail the tag checks.
        pointsTemp = new RoutePoint[pointIDs.Length];

        for (int i = 0; i < pointIDs.Length; i++)
        {
          ObjectProperty[] pointProperty = routePonintProperties[i];
          RoutePoint point = new RoutePoint();
          pointsTemp[i] = point;

          point.ID = pointIDs[i].ToStringRepresentation();
          if (pointProperty[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
            point.Name = pointProperty[0].Value.GetstrVal();

          if (pointProperty[1].PropertyTag.IsEquals(_EDMS_FIELD_DOC_TYPE))
          {
            point.TaskType = pointProperty[1].Value.GetoidVal().ToStringRepresentation();
          }

          if (pointProperty[2].PropertyTag.IsEquals(_DateCorrections))
          {
            point.DateCorretions = pointProperty[2].Value.GetMVstrVal();
          }

          if (pointProperty[3].PropertyTag.IsEquals(_PointClosedNotification))
          {
            point.PointClosedNotification = pointProperty[3].Value.GetbVal();
          }

          if (pointProperty[4].PropertyTag.IsEquals(Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag))
          {
            point.AttribsForbiddenModification = pointProperty[4].Value.GetMVstrVal();
          }

          // Only the executor's OID is stored on the point, so one extra lookup per point reads
          // the executor's name and category.
          if (pointProperty[5].PropertyTag.IsEquals(Schema.RoutePoint.Attributes.Executor.Tag))
          {
            OID executorID = pointProperty[5].Value.GetoidVal();

            ObjectProperty[] executorProperty = session.ObjectDataManager.GetProperties(executorID, PropertyTags.DisplayName, PropertyTags.ObjectCategoryOID);

            RoutePointExecutor executor = new RoutePointExecutor();
            executor.ID = executorID.ToStringRepresentation();
            if (executorProperty[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
              executor.Name = executorProperty[0].Value.GetstrVal();

            if (executorProperty[1].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
              executor.CategoryID = executorProperty[1].Value.GetoidVal().ToStringRepresentation();

            point.Executor = executor;
          }

          if (pointProperty[6].PropertyTag.IsEquals(Schema.RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag))
            point.DoNotCloseRouteOnResultApproval = pointProperty[6].Value.GetbVal();

          if (pointProperty[7].PropertyTag.IsEquals(Schema.RoutePoint.Attributes.Content.Tag))
            point.Content = pointProperty[7].Value.GetstrVal();

          if (pointProperty[8].PropertyTag.IsEquals(Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag))
            point.ORStep = pointProperty[8].Value.GetbVal();

          if (pointProperty[9].PropertyTag.IsEquals(Schema.RoutePoint.Attributes.NextRoutePoints.Tag))
          {
            // Select is lazy, and ToArray below turns the next-point OIDs into their string forms.
            IEnumerable<string> ids = pointProperty[9].Value.GetMVoidVal().Select<OID, string>(id => id.ToStringRepresentation());

            point.NextPoints = ids.ToArray();
          }

          if (pointProperty[10].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
            point.CategoryID = pointProperty[10].Value.GetoidVal().ToStringRepresentation();

          if (pointProperty[11].PropertyTag.IsEquals(Schema.ScriptRoutePoint.Attributes.Script.Tag))
            point.ScriptID = pointProperty[11].Value.GetoidVal().ToStringRepresentation();

          if (pointProperty[12].PropertyTag.IsEquals(_PublicationFolderLinkTag))
            point.PublicationFolderID=pointProperty[12].Value.GetoidVal().ToStringRepresentation();

          if(pointProperty[13].PropertyTag.IsEquals(_FolderName))
            point.FolderName=pointProperty[13].Value.GetstrVal();

          if (pointProperty[14].PropertyTag.IsEquals(_FolderLinkID))
            point.FolderLinkID = pointProperty[14].Value.GetoidVal().ToStringRepresentation();

          if (pointProperty[15].PropertyTag.IsEquals(_SearchInDepartment))
            point.SearchInDepartment = pointProperty[15].Value.GetbVal();

          if (pointProperty[16].PropertyTag.IsEquals(_SearchInHomeFolder))
            point.SearchInHomeFolder = pointProperty[16].Value.GetbVal();

          if(pointProperty[17].PropertyTag.IsEquals(Schema.RoutePoint.Attributes.Executors.Tag))
          {

            // Each executor costs one GetProperties call. A point with five executors makes five
            // extra round trips.
            OID[] executorsIDs = pointProperty[17].Value.GetMVoidVal();

            List<RoutePointExecutor> executors = new List<RoutePointExecutor>();

            for (int i1 = 0; i1 < executorsIDs.Length; i1++)
            {
              OID executorID =executorsIDs[i1];
              ObjectProperty[] executorProperty = session.ObjectDataManager.GetProperties(executorID, PropertyTags.DisplayName, PropertyTags.ObjectCategoryOID);

              RoutePointExecutor executor = new RoutePointExecutor();
              executor.ID = executorID.ToStringRepresentation();
              if (executorProperty[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
                executor.Name = executorProperty[0].Value.GetstrVal();

              if (executorProperty[1].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                executor.CategoryID = executorProperty[1].Value.GetoidVal().ToStringRepresentation();

              executors.Add(executor);
            }

            // An empty OID list leaves Executors null rather than an empty array.
            if (executors.Count > 0)
              point.Executors = executors.ToArray();
          }
        }
        // Points is assigned only after every point has been filled in.
        Points = pointsTemp;
      }
    }

    /// <summary>
    /// Идентификатор маршрута
    /// </summary>
    public string ID { get; set; }

    /// <summary>
    /// Имя маршрута
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Идентификатор категории маршрута
    /// </summary>
    public string RouteCategoryID { get; set; }

    /// <summary>
    /// String forms of the OIDs of the document types linked to the route. Importer keeps only
    /// those that still exist.
    /// </summary>
    public string[] LinkedDocumentTypes { get; set; }

    /// <summary>
    /// Пункты маршрута
    /// </summary>
    public RoutePoint[] Points { get; set; }



    /// <summary>
    /// Writes to a new temporary file and returns it wrapped; the writer is flushed and the stream
    /// rewound to its start, but neither is closed here.
    /// </summary>
    public StreamEx Serialize()
    {
      // XmlSerializer writes the public read-write properties, recursing into RoutePoint and
      // RoutePointExecutor. The static tag fields are left out.
      XmlSerializer serializer = new XmlSerializer(typeof(Route));
      // GetTempFileName creates an empty file with a unique name, and File.Create opens it with
      // its contents truncated.
      FileStream fileStream = File.Create(Path.GetTempFileName());
      StreamWriter writer = new StreamWriter(fileStream);
      serializer.Serialize(writer, this);
      // The writer buffers its output, so without Flush the file could still be short when the
      // caller reads from position 0.
      writer.Flush();
      fileStream.Position = 0;

      // The buffered wrapper owns fileStream from here, and closing the returned stream is the
      // caller's job.
      return new StreamExWrapper(new BufferedStream(fileStream));
    }

    /// <summary>
    /// Reads the stream as UTF-8, which matches StreamWriter's default encoding used by Serialize.
    /// The reader is not disposed, so the stream stays open for its owner.
    /// </summary>
    public Route Deserialize(Stream stream)
    {
      StreamReader reader = new StreamReader(stream, Encoding.UTF8);

      XmlSerializer serializer = new XmlSerializer(typeof(Route));
      return ((Route)serializer.Deserialize(reader));
    }
  }

  /// <summary>
  /// Пункт маршрута
  /// </summary>
  [Serializable]
  public class RoutePoint
  {
    /// <summary>
    /// Every ID here is the string form of an OID, written with ToStringRepresentation and parsed
    /// back with OIDConverter.FromString.
    /// </summary>
    public string ID { get; set; }
    public string CategoryID { get; set; }
    public string Name { get; set; }
    public string TaskType { get; set; }
    /// <summary>
    /// Stored as a multi-value string property and copied without change.
    /// </summary>
    public string[] DateCorretions { get; set; }

    public bool PointClosedNotification { get; set; }

    /// <summary>
    /// Filled by Load from the point's forbidden-for-modification attribute.
    /// </summary>
    public string[] AttribsForbiddenModification { get; set; }

    /// <summary>
    /// Исполнитель пункта маршрута
    /// </summary>
    public RoutePointExecutor Executor { get; set; }

    /// <summary>
    /// Held alongside the single Executor and exported and imported separately from it.
    /// </summary>
    public RoutePointExecutor[] Executors { get; set; }

    /// <summary>
    /// Флаг контроля исполнения
    /// </summary>
    public bool DoNotCloseRouteOnResultApproval { get; set; }

    /// <summary>
    /// Приложения к пункту маршрута
    /// </summary>
    public string Content { get; set; }

    /// <summary>
    /// В этом пункте осуществляется ОР-шаг
    /// </summary>
    public bool ORStep { get; set; }

    /// <summary>
    /// Следующие пункты маршрута
    /// </summary>
    public string[] NextPoints { get; set; }

    /// <summary>
    /// String form of the script's OID. On import, it is ignored when blank or when the object does
    /// not exist.
    /// </summary>
    public string ScriptID { get; set; }

    public string PublicationFolderID { get; set; }

    public string FolderName { get; set; }

    /// <summary>
    /// String form of the OID of the folder in which a folder named FolderName is made. On import,
    /// it is dropped if the OID does not exist.
    /// </summary>
    public string FolderLinkID { get; set; }

    public bool SearchInDepartment { get; set; }

    public bool SearchInHomeFolder { get; set; }
  }

  /// <summary>
  /// Исполнитель пункта маршрута
  /// </summary>
  [Serializable]
  public class RoutePointExecutor
  {
    /// <summary>
    /// On import, CategoryID is not read. If the executor's OID does not exist, a new object with
    /// the Recipient category and this Name is created instead.
    /// </summary>
    public string Name { get; set; }
    public string ID { get; set; }
    public string CategoryID { get; set; }
  }
}
