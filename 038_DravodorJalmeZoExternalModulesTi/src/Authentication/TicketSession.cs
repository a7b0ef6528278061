/*
 * Wraps an existing application-server session together with a ticket OID and an e-mail string, so
 * a ticket-authenticated caller can be handed one object that answers every session interface.
 * Almost every member forwards to the wrapped session. The ISession members go straight to
 * _Session. The data-storage, query, category, serialization, accessor, advise, external-module,
 * user, group and domain members cast _UserSession to the interface they need on each call.
 * Licensing values come from a licensing manager captured once in the constructor. The wrapper
 * owns the inner session: Dispose(true) disposes it, and Clone wraps a clone of it with the same
 * ticket and e-mail.
 */
using System;
using DS;
using FD;
using Dravodor.JalmeZo.ApplicationServer.Licensing;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Authentication
{
  /// <summary>
  /// One object is exposed through several session interfaces at once, so it can stand wherever the
  /// server's own session is expected. The ticket OID and e-mail are the only state it adds on top
  /// of the wrapped session.
  /// </summary>
  class TicketSession : Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface, IUserSession, Dravodor.JalmeZo.ApplicationServer.ISession, IManager, ITicketSession
  {
    /// <summary>
    /// Read from the wrapped session once, in the constructor. ServerLicenseID,
    /// ServerLicenseIDSignedXml, GetLicenseUserValue(s) and EnsureObjectCreationAllowed use this
    /// field, while the LicensingManager property asks _Session again on every read. Dispose does
    /// not clear it.
    /// </summary>
    private IManager _LicManager;

    /// <summary>
    /// The same object as _Session, typed as IUserSession. Most forwarding members cast it further
    /// to the interface they implement. Dispose(true) sets it to null.
    /// </summary>
    private IUserSession _UserSession;

    /// <summary>
    /// The wrapped session. This wrapper owns it, since Dispose(true) disposes it; the ISession
    /// members forward here directly.
    /// </summary>
    private Dravodor.JalmeZo.ApplicationServer.ISession _Session;

    /// <summary>
    /// Ticket identifier given at construction. Ticket returns it unchanged and Clone passes it to
    /// the new wrapper.
    /// </summary>
    private OID _Ticket;

    /// <summary>
    /// E-mail string given at construction. TicketEmail returns it and Clone passes it to the new
    /// wrapper.
    /// </summary>
    private string _TicketEmail;

    /// <summary>
    /// realSession must also implement IUserSession; _LicManager is its licensing manager. If it does not, the cast below
    /// throws InvalidCastException and no wrapper is created. ticket and ticketEmail are stored as
    /// given, with no null or empty check.
    /// </summary>
    public TicketSession(Dravodor.JalmeZo.ApplicationServer.ISession realSession, OID ticket, string ticketEmail)
    {
      _Session = realSession;
      _Ticket = ticket;
      _TicketEmail = ticketEmail;

      // _Session and _UserSession refer to the same object, seen through different interfaces; the cast is done once
      // here, so a session lacking it fails at construction rather than on first use.
      _UserSession = (IUserSession)_Session;
      // Because the manager is read only here, the licensing members keep using this same object
      // even if the session's LicensingManager later returns a different one.
      _LicManager = _Session.LicensingManager;
    } // TicketSession

    /// <summary>
    /// Получение имени пользователя.
    /// </summary>
    public string TicketEmail
    {
      get
      {
        // Returns the constructor's ticketEmail argument as stored, which can be null because the
        // constructor does not check it.
        return _TicketEmail;
      }
    }

    /// <summary>
    /// Получение заявки.
    /// </summary>
    public OID Ticket
    {
      get
      {
        // Returns the constructor's ticket argument; nothing in the class ever reassigns it.
        return _Ticket;
      } 
    }

    #region IUserSession Members
    /// <summary>
    /// Возврашает корень доступа для данного пользователя.
    /// </summary>
    public IAccessRoot AccessRoot
    {
      get
      {
        // AccessRoot and UserId are taken from the wrapped session. The user this wrapper reports
        // is therefore the wrapped session's user, not a value derived from the ticket.
        return _UserSession.AccessRoot;
      } // get AccessRoot
    } // AccessRoot

    /// <summary>
    /// Уникальный идентификатор пользователя (p_user).
    /// </summary>
    public OID UserId
    {
      get
      {
        return _UserSession.UserId;
      } // get UserId
    } // UserId
    #endregion

    #region IDataStoragesManager Members
    /// <summary>
    /// Симметричная функция для TLocationStringToElements
    /// </summary>
    /// <param name="LocationString">Исходная строка</param>
    /// <param name="LocationElement">Добавляемый элемент</param>
    /// <returns>Новая строка</returns>
    public string AppendLocationStringElement(string LocationString, TLocationElement LocationElement)
    {
      // Each IDataStoragesManager member casts _UserSession to that interface on every call. The
      // constructor checks only IUserSession, so an inner session lacking IDataStoragesManager
      // throws InvalidCastException on the first such call. After Dispose the field is null, the
      // cast yields null and the call throws NullReferenceException.
      return ((IDataStoragesManager)_UserSession).AppendLocationStringElement(LocationString, LocationElement);
    }

    /// <summary>
    /// The array is passed through as given; the inner session alone decides how an empty or null
    /// array is handled.
    /// </summary>
    public string AppendLocationStringElements(string LocationString, TLocationElement[] LocationElements)
    {
      return ((IDataStoragesManager)_UserSession).AppendLocationStringElements(LocationString, LocationElements);
    }

    /// <summary>
    /// Создание хранилища 
    /// </summary>
    /// <returns>Объект</returns>
    public IDataStorage CreateDataStorage()
    {
      // The new storage is created by the inner session, and the returned IDataStorage is its
      // object, not a wrapper.
      return ((IDataStoragesManager)_UserSession).CreateDataStorage();
    }

    public IObject CreateObject(OID DataStorageOID, TPropertyTag ContainerPropertyTag)
    {
      return ((IDataStoragesManager)_UserSession).CreateObject(DataStorageOID, ContainerPropertyTag);
    }

    /// <summary>
    /// CreateNotExistentObjects is passed on untouched; whether missing path elements get created
    /// is decided entirely by the inner session.
    /// </summary>
    public IObject CreateObjectByLocationString(string LocationString, bool CreateNotExistentObjects)
    {
      return ((IDataStoragesManager)_UserSession).CreateObjectByLocationString(LocationString, CreateNotExistentObjects);
    }

    /// <summary>
    /// Nothing is returned and nothing is caught, so any exception from the inner delete reaches
    /// the caller directly.
    /// </summary>
    public void DeleteObject(OID ObjectOID, TPropertyTag ContainerPropertyTag)
    {
      ((IDataStoragesManager)_UserSession).DeleteObject(ObjectOID, ContainerPropertyTag);
    }

    public void DeleteObjectByLocationString(string LocationString)
    {
      ((IDataStoragesManager)_UserSession).DeleteObjectByLocationString(LocationString);
    }

    /// <summary>
    /// The caller's progress callback goes to the inner session unchanged, so progress reports come
    /// from the inner implementation.
    /// </summary>
    public void DeleteObjectsByLocationString(string[] LocationStrings, IProgressCallback ProgressCallback)
    {
      ((IDataStoragesManager)_UserSession).DeleteObjectsByLocationString(LocationStrings, ProgressCallback);

    }

    /// <summary>
    /// Resolving which storage holds an object is done by the inner session; the wrapper keeps no
    /// cache.
    /// </summary>
    public OID DetermineDataStorage(OID oidObjectID)
    {
      return ((IDataStoragesManager)_UserSession).DetermineDataStorage(oidObjectID);
    }

    /// <summary>
    /// Содержимое p_DataStorages
    /// </summary>
    /// <returns>Содержимое</returns>
    public IContainerTable GetDataStorageTable()
    {
      return ((IDataStoragesManager)_UserSession).GetDataStorageTable();
    }

    public IContainerTable GetMultiParentContainerTable(OID[] Parents, TPropertyTag ContainerPropertyTag)
    {
      return ((IDataStoragesManager)_UserSession).GetMultiParentContainerTable(Parents, ContainerPropertyTag);
    }

    public IContainerTable GetMultiStorageFullSearchTable()
    {
      return ((IDataStoragesManager)_UserSession).GetMultiStorageFullSearchTable();
    }

    public bool IsObjectExist(OID oidObject)
    {
      return ((IDataStoragesManager)_UserSession).IsObjectExist(oidObject);
    }

    public string LocationStringFromElements(TLocationElement[] LocationElements)
    {
      return ((IDataStoragesManager)_UserSession).LocationStringFromElements(LocationElements);
    }

    public string LocationStringFromOID(OID ObjectId)
    {
      return ((IDataStoragesManager)_UserSession).LocationStringFromOID(ObjectId);
    }

    public TLocationElement[] LocationStringToElements(string LocationString)
    {
      return ((IDataStoragesManager)_UserSession).LocationStringToElements(LocationString);
    }

    public OID LocationStringToOID(string LocationString)
    {
      return ((IDataStoragesManager)_UserSession).LocationStringToOID(LocationString);
    }

    /// <summary>
    /// OID and string conversions both go to the inner session, so a string made by OIDToString
    /// here parses back the same way through OIDFromString.
    /// </summary>
    public OID OIDFromString(string stringID)
    {
      return ((IDataStoragesManager)_UserSession).OIDFromString(stringID);
    }

    public string OIDToString(OID oidID)
    {
      return ((IDataStoragesManager)_UserSession).OIDToString(oidID);
    }

    public IDataStorage OpenDataStorage(OID oidStorage)
    {
      return ((IDataStoragesManager)_UserSession).OpenDataStorage(oidStorage);
    }

    public IObject OpenLoneObject(OID oidObject)
    {
      return ((IDataStoragesManager)_UserSession).OpenLoneObject(oidObject);
    }

    public IObject OpenObject(TPropertyTag ContainerPropertyTag, OID oidObject)
    {
      return ((IDataStoragesManager)_UserSession).OpenObject(ContainerPropertyTag, oidObject);
    }

    public IObject OpenObjectByLocationString(string LocationString)
    {
      return ((IDataStoragesManager)_UserSession).OpenObjectByLocationString(LocationString);
    }

    public TPropertyTag PropertyTagFromString(string stringTag)
    {
      return ((IDataStoragesManager)_UserSession).PropertyTagFromString(stringTag);
    }

    public string PropertyTagToString(TPropertyTag Tag)
    {
      return ((IDataStoragesManager)_UserSession).PropertyTagToString(Tag);
    }

    /// <summary>
    /// Removal of every storage is passed straight through. The wrapper adds no confirmation or
    /// check of its own before the inner call.
    /// </summary>
    public void RemoveAllDataStorages(IProgressCallback ProgressCallback)
    {
      ((IDataStoragesManager)_UserSession).RemoveAllDataStorages(ProgressCallback);
    }

    public void RemoveDataStorage(OID oidStorage)
    {
      ((IDataStoragesManager)_UserSession).RemoveDataStorage(oidStorage);
    }

    /// <summary>
    /// All four wide-string conversions forward element by element as the inner session defines
    /// them. The wrapper does no conversion itself.
    /// </summary>
    public string StringToWideString(string Value)
    {
      return ((IDataStoragesManager)_UserSession).StringToWideString(Value);
    }

    public string[] StringsToWideStrings(string[] Values)
    {
      return ((IDataStoragesManager)_UserSession).StringsToWideStrings(Values);
    }

    public string WideStringToString(string Value)
    {
      return ((IDataStoragesManager)_UserSession).WideStringToString(Value);
    }

    public string[] WideStringsToStrings(string[] Values)
    {
      return ((IDataStoragesManager)_UserSession).WideStringsToStrings(Values);
    }

    #endregion

    #region IDataQueryManager Members
    /// <summary>
    /// (X) Возвращает ткущий порядок сортировки для потока, указанного в параметре StreamIterator. 
    /// </summary>
    /// <param name="StreamIterator">Поток</param>
    /// <returns>Порядок сортировки</returns>
    public SortOrderSet LoadSortOrder(IStreamIterator StreamIterator)
    {
      // The IDataQueryManager members use the same per-call cast of _UserSession, with the same
      // InvalidCastException or NullReferenceException behavior as the storage members.
      return ((IDataQueryManager)_UserSession).LoadSortOrder(StreamIterator);
    }

    /// <summary>
    /// (X) Возвращает ткущее ограничение для потока, указанного в параметре StreamIterator. 
    /// </summary>
    /// <param name="StreamIterator">Поток</param>
    /// <returns>Ограничение на выдачу страницы</returns>
    public TableRestriction LoadTableRestriction(IStreamIterator StreamIterator)
    {
      return ((IDataQueryManager)_UserSession).LoadTableRestriction(StreamIterator);
    }

    /// <summary>
    /// (X) Позволяет запомнить порядок сортировки для конкретного потока, указанного в параметре StreamIterator. 
    /// (Значение сохранится в свойстве объекта.)
    /// </summary>
    /// <param name="StreamIterator">Поток</param>
    /// <param name="SortOrder">Порядок сортировки</param>
    public void SaveSortOrder(IStreamIterator StreamIterator, SortOrderSet SortOrder)
    {
      ((IDataQueryManager)_UserSession).SaveSortOrder(StreamIterator, SortOrder);
    }

    /// <summary>
    /// (X) Позволяет запомнить параметры ограничения вывода страницы для конкретного потока, 
    /// указанного в параметре StreamIterator. 
    /// </summary>
    /// <param name="StreamIterator">Поток</param>
    /// <param name="Restriction">Ограничение для нужного потока StreamIterator</param>
    public void SaveTableRestriction(IStreamIterator StreamIterator, TableRestriction Restriction)
    {
      ((IDataQueryManager)_UserSession).SaveTableRestriction(StreamIterator, Restriction);
    }
    #endregion

    #region ICategoriesManager Members
    /// <summary>
    /// Возврищает имена категорий доступных в системе
    /// </summary>
    public string[] CategoryNames
    {
      get
      {
        // The ICategoriesManager members follow the same per-call cast pattern. Each property read
        // asks the inner session again, so two reads may return different arrays if categories
        // change in between.
        return ((ICategoriesManager)_UserSession).CategoryNames;
      } // get CategoryNames
    } // CategoryNames

    /// <summary>
    /// Возврищает OIDы категорий. Представляет строки p_Categories
    /// </summary>
    public OID[] CategoryOIDs
    {
      get
      {
        return ((ICategoriesManager)_UserSession).CategoryOIDs;
      } // get CategoryOIDs
    } // CategoryOIDs


    /// <summary>
    /// (X) Возвращает свойства маркированные категориями из oidCategories.
    /// </summary>
    /// <param name="oidCategories">Категории, из которых выбираются свойства.</param>
    /// <param name="seqPropertyNames">Имена свойств, полдежащих поиску.</param>
    /// <returns>Последовательность свойств.</returns>
    public PropertyInfoDescription[] CategoryPropertyDescFromPropertyNames(OID[] oidCategories,
        string[] seqPropertyNames)
    {
      // Both arrays are forwarded as given; how null or empty filters are treated is left to the
      // inner session.
      return ((ICategoriesManager)_UserSession).CategoryPropertyDescFromPropertyNames(oidCategories, seqPropertyNames);
    } // CategoryPropertyDescFromPropertyNames

    /// <summary>
    /// (X) Создание новой категории.
    /// </summary>
    /// <param name="sCategoryName">Имя категории.</param>
    /// <param name="ContainerTagId">Container Property Tag контейнера.</param>
    /// <returns>Объект категории.</returns>
    public ICategory CreateCategory(string sCategoryName, short ContainerTagId)
    {
      // The wrapper adds nothing of its own to category creation; the name, container tag and
      // returned ICategory pass through unchanged.
      return ((ICategoriesManager)_UserSession).CreateCategory(sCategoryName, ContainerTagId);
    } // CreateCategory

    /// <summary>
    /// (X) Создание категории с заданным OID.
    /// </summary>
    /// <param name="sCategoryName">Имя категории.</param>
    /// <param name="ContainerTagId">Container Property Tag контейнера.</param>
    /// <param name="oidNewCategory">OID новой категории</param>
    /// <returns>Объект категории.</returns>
    public ICategory CreateCategoryWithOID(string sCategoryName, short ContainerTagId, OID oidNewCategory)
    {
      return ((ICategoriesManager)_UserSession).CreateCategoryWithOID(sCategoryName, ContainerTagId, oidNewCategory);
    } // CreateCategoryWithOID

    /// <summary>
    /// (X) По имени категории определяет CPT.
    /// </summary>
    /// <param name="CategoryName">Имя категории.</param>
    /// <returns>CPT, соответствующий категории.</returns>
    public TPropertyTag GetCategoryContainerTagFromName(string CategoryName)
    {
      return ((ICategoriesManager)_UserSession).GetCategoryContainerTagFromName(CategoryName);
    } // GetCategoryContainerTagFromName

    /// <summary>
    /// (X) По имени категории определяет ID категории.
    /// </summary>
    /// <param name="sCategoryName">Имя категории.</param>
    /// <returns>ID категории.</returns>
    public OID GetCategoryIdByName(string sCategoryName)
    {
      return ((ICategoriesManager)_UserSession).GetCategoryIdByName(sCategoryName);
    } // GetCategoryIdByName

    /// <summary>
    /// (X) Возвращает Property Tag для свойства с именем, указанным параметром PropertyName, 
    /// в категории, для которой задано имя, указанное параметром CategoryName.
    /// </summary>
    /// <param name="CategoryName">Имя категории.</param>
    /// <param name="PropertyName">Имя свойства.</param>
    /// <returns>Property Tag.</returns>
    public TPropertyTag GetPropertyTagFromName(string CategoryName, string PropertyName)
    {
      return ((ICategoriesManager)_UserSession).GetPropertyTagFromName(CategoryName, PropertyName);
    } // GetPropertyTagFromName

    /// <summary>
    /// (X) Открывает категорию.
    /// </summary>
    /// <param name="CategoryID">OID категории.</param>
    /// <returns>Объект категории.</returns>
    public ICategory OpenCategory(OID CategoryID)
    {
      return ((ICategoriesManager)_UserSession).OpenCategory(CategoryID);
    } // OpenCategory

    /// <summary>
    /// (X) Открывает icon-поток для категории.
    /// </summary>
    /// <param name="CategoryName">Имя категории.</param>
    /// <param name="PropertyAccessMode">Модификатор доступа к свойству.</param>
    /// <returns>Контейнер для категории CategoryID.</returns>
    public IStreamIterator OpenCategoryIcon(string CategoryName, DS.IObject_package.PropertyAccessMode PropertyAccessMode)
    {
      // The access mode is passed through, so the returned stream iterator has whatever read or
      // write rights the inner session grants for that mode.
      return ((ICategoriesManager)_UserSession).OpenCategoryIcon(CategoryName, PropertyAccessMode);
    }

    /// <summary>
    /// Возврашает информацию о свойствах по Id
    /// </summary>
    public PropertyInfoDescription[] PropertyDescFromPropertyIds(short[] seqPropertyIds)
    {
      return ((ICategoriesManager)_UserSession).PropertyDescFromPropertyIds(seqPropertyIds);
    } // PropertyDescFromPropertyIds

    /// <summary>
    /// (X) По имени свойств формирует последовательность описаний свойств.
    /// </summary>
    /// <param name="seqPropertyNames">Имена свойств.</param>
    /// <returns>Последовательность описаний.</returns>
    public PropertyInfoDescription[] PropertyDescFromPropertyNames(string[] seqPropertyNames)
    {
      return ((ICategoriesManager)_UserSession).PropertyDescFromPropertyNames(seqPropertyNames);
    } // PropertyDescFromPropertyNames

    /// <summary>
    /// (X) Удаляет категорию.
    /// </summary>
    /// <param name="CategoryID">OID категории.</param>
    public void RemoveCategory(OID CategoryID)
    {
      ((ICategoriesManager)_UserSession).RemoveCategory(CategoryID);
    } // RemoveCategory
    #endregion

    #region ISerializable Members

    public IStreamIterator Serialize(DS.ISerializable_package.SerializeEnum SerializationDirection)
    {
      // Ticket and TicketEmail are not passed on, so the returned iterator comes entirely from the
      // inner session's Serialize.
      return ((ISerializable)_UserSession).Serialize(SerializationDirection);
    }

    #endregion

    #region IAccessor Members

    public ObjectProperty[][] GetObjectProperties(OID[] OIDs, TPropertyTag[] PropertyTags)
    {
      // The OID and tag arrays are forwarded as given; the shape of the jagged result is whatever
      // the inner session builds.
      return ((IAccessor)_UserSession).GetObjectProperties(OIDs, PropertyTags);
    }

    #endregion

    #region IAdviseManager Members

    /// <summary>
    /// Subscriptions are registered on the inner session with the caller's own callback object. To
    /// remove one, pass that same callback to UnadviseFromEvents or UnadviseFromObjectsEvents,
    /// which forward to the same inner session.
    /// </summary>
    public void AdviseOnAllEvents(DS.Events.EventTypeEnum[] EventsToAdvise, IEventsCallback Callback)
    {
      ((IAdviseManager)_UserSession).AdviseOnAllEvents(EventsToAdvise, Callback);
    }

    public void AdviseOnObjectsEvents(DS.IAdviseManager_package.AdviseInfo[] AdviseInfo, IEventsCallback Callback)
    {
      ((IAdviseManager)_UserSession).AdviseOnObjectsEvents(AdviseInfo, Callback);
    }

    public void UnadviseFromEvents(IEventsCallback Callback)
    {
      ((IAdviseManager)_UserSession).UnadviseFromEvents(Callback);
    }

    public void UnadviseFromObjectsEvents(IEventsCallback Callback, OID[] seqObjectIds)
    {
      ((IAdviseManager)_UserSession).UnadviseFromObjectsEvents(Callback, seqObjectIds);
    }

    #endregion

    #region IManager Members

    public string[] ExternalModuleLocationStrings
    {
      get
      {
        // The external-module members cast _UserSession to EXT.IManager on each call. They fail
        // the same way as the other casts when the inner session lacks that interface or has been
        // disposed.
        return ((EXT.IManager)_UserSession).ExternalModuleLocationStrings;
      }
    }

    public string[] ExternalModuleNames
    {
      get
      {
        return ((EXT.IManager)_UserSession).ExternalModuleNames;
      }
    }

    public MarshalByRefObject GetExternalModuleInterface(string Name, string InterfaceName)
    {
      // The MarshalByRefObject comes from the inner session unchanged; this wrapper does not wrap
      // or track it.
      return ((EXT.IManager)_UserSession).GetExternalModuleInterface(Name, InterfaceName);
    }

    public string GetExternalModuleLocationStringByName(string Name)
    {
      return ((EXT.IManager)_UserSession).GetExternalModuleLocationStringByName(Name);
    }

    public string GetExternalModuleLocationStringByURL(string Name)
    {
      return ((EXT.IManager)_UserSession).GetExternalModuleLocationStringByURL(Name);
    }

    public string GetExternalModuleURL(string LocationString)
    {
      return ((EXT.IManager)_UserSession).GetExternalModuleURL(LocationString);
    }

    public bool IsExternalModuleRequired(string LocationString)
    {
      return ((EXT.IManager)_UserSession).IsExternalModuleRequired(LocationString);
    }

    public void OnewayStopExternalModule(string LocationString)
    {
      ((EXT.IManager)_UserSession).OnewayStopExternalModule(LocationString);
    }

    /// <summary>
    /// The four Register variants differ here only in which inner method they call. Each returns
    /// the inner session's string result as is.
    /// </summary>
    public string RegisterExternalModule(string Name, string URL)
    {
      return ((EXT.IManager)_UserSession).RegisterExternalModule(Name, URL);
    }

    public string RegisterExternalModuleWithUniqueURL(string Name, string URL)
    {
      return ((EXT.IManager)_UserSession).RegisterExternalModuleWithUniqueURL(Name, URL);
    }

    public string RegisterRequiredExternalModule(string Name, string URL)
    {
      return ((EXT.IManager)_UserSession).RegisterRequiredExternalModule(Name, URL);
    }

    public string RegisterRequiredExternalModuleWithUniqueURL(string Name, string URL)
    {
      return ((EXT.IManager)_UserSession).RegisterRequiredExternalModuleWithUniqueURL(Name, URL);
    }

    public void RestartExternalModule(string LocationString)
    {
      ((EXT.IManager)_UserSession).RestartExternalModule(LocationString);
    }

    public void SetExternalModuleName(string LocationString, string Name)
    {
      ((EXT.IManager)_UserSession).SetExternalModuleName(LocationString, Name);
    }

    public void SetExternalModuleRequirity(string LocationString, bool Requirity)
    {
      ((EXT.IManager)_UserSession).SetExternalModuleRequirity(LocationString, Requirity);
    }

    public void SetExternalModuleURL(string LocationString, string URL)
    {
      ((EXT.IManager)_UserSession).SetExternalModuleURL(LocationString, URL);
    }

    public void StartExternalModule(string LocationString)
    {
      ((EXT.IManager)_UserSession).StartExternalModule(LocationString);
    }

    public void StopExternalModule(string LocationString)
    {
      ((EXT.IManager)_UserSession).StopExternalModule(LocationString);
    }

    public void UnregisterExternalModule(string LocationString)
    {
      ((EXT.IManager)_UserSession).UnregisterExternalModule(LocationString);
    }

    #endregion

    #region IUserControl Members

    public AAC.IUser CreateUser(string DomainName, string Login, string HashPassword)
    {
      // HashPassword is forwarded exactly as received; the wrapper does not hash or validate it.
      return ((AAC.IUserControl)_UserSession).CreateUser(DomainName, Login, HashPassword);
    }

    /// <summary>
    /// User lookup, removal and the login and OID lists all read from the inner session on every
    /// call, with no caching in the wrapper.
    /// </summary>
    public AAC.IUser OpenUser(OID OID)
    {
      return ((AAC.IUserControl)_UserSession).OpenUser(OID);
    }

    public void RemoveUser(OID OID)
    {
      ((AAC.IUserControl)_UserSession).RemoveUser(OID);
    }

    public OID UserLoginToOID(string Login)
    {
      return ((AAC.IUserControl)_UserSession).UserLoginToOID(Login);
    }

    public string[] UserLogins
    {
      get
      {
        return ((AAC.IUserControl)_UserSession).UserLogins;
      }
    }

    public OID[] UserOIDs
    {
      get
      {
        return ((AAC.IUserControl)_UserSession).UserOIDs;
      }
    }

    #endregion

    #region IGroupControl Members

    public AAC.IGroup CreateGroup(string Name)
    {
      // The group members use the same per-call cast pattern, here to AAC.IGroupControl.
      return ((AAC.IGroupControl)_UserSession).CreateGroup(Name);
    }

    public OID GroupNameToOID(string Name)
    {
      return ((AAC.IGroupControl)_UserSession).GroupNameToOID(Name);
    }

    public string[] GroupNames
    {
      get
      {
        return ((AAC.IGroupControl)_UserSession).GroupNames;
      }
    }

    public OID[] GroupOIDs
    {
      get
      {
        return ((AAC.IGroupControl)_UserSession).GroupOIDs;
      }
    }

    public AAC.IGroup OpenGroup(OID OID)
    {
      return ((AAC.IGroupControl)_UserSession).OpenGroup(OID);
    }

    public void RemoveGroup(OID OID)
    {
      ((AAC.IGroupControl)_UserSession).RemoveGroup(OID);
    }

    #endregion

    #region IDomainControl Members

    public string[] DomainNames
    {
      get
      {
        // Domain names and lookups come from the inner session through AAC.IDomainControl, cast on
        // each call.
        return ((AAC.IDomainControl)_UserSession).DomainNames;
      }
    }

    public AAC.IDomain GetDomain(string DomainName)
    {
      return ((AAC.IDomainControl)_UserSession).GetDomain(DomainName);
    }

    #endregion

    #region ISession Members

    public OID USID
    {
      get
      {
        // The session identifier is the inner session's own. A clone therefore reports the USID of
        // the inner session's clone.
        return _Session.USID; 
      }
    }

    public DateTime CreationTime
    {
      get
      {
        return _Session.CreationTime;
      }
    }

    public string Origin
    {
      get
      {
        return _Session.Origin;
      }
      set
      {
        // The setter writes through, so anyone holding the inner session directly sees the new
        // Origin as well.
        _Session.Origin = value;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.Features Features
    {
      get
      {
        // This property and the manager properties below read _Session on every access. After
        // Dispose they throw NullReferenceException, because _Session is then null.
        return _Session.Features;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager AccessControlManager
    {
      get
      {
        return _Session.AccessControlManager;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager ObjectDataManager
    {
      get
      {
        return _Session.ObjectDataManager;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.Events.IManager EventsManager
    {
      get
      {
        return _Session.EventsManager;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.Events.IEventManager EventsManagerSimple
    {
      get
      {
        return _Session.EventsManagerSimple;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.IReccurentTaskManager ReccurentTaskManager
    {
      get { return _Session.ReccurentTaskManager; }
    }

    public Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager ExternalModulesManager
    {
      get { return _Session.ExternalModulesManager; }
    }

    public DateTime UTCTime
    {
      get { return _Session.UTCTime; }
    }

    public Dravodor.JalmeZo.ApplicationServer.IO.StreamEx CreateStream(Dravodor.JalmeZo.ApplicationServer.StreamKind streamKind)
    {
      // The stream is created by the inner session for the given kind and returned as is.
      return _Session.CreateStream(streamKind);
    }

    public Dravodor.JalmeZo.ApplicationServer.ITransactionManager TransactionManager
    {
      get
      {
        return _Session.TransactionManager;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.Messaging.IManager MessagingManager
    {
      get
      {
        return _Session.MessagingManager;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.Localization.IManager LocalizationManager
    {
      get { return _Session.LocalizationManager; }
    }

    public Dravodor.JalmeZo.ApplicationServer.ISession Clone()
    {
      // Wraps _Session.Clone() in a fresh TicketSession with the same ticket and e-mail. The new
      // wrapper repeats the IUserSession cast, reads its own licensing manager and owns the cloned
      // inner session, so each wrapper disposes only its own inner session.
      return new TicketSession(_Session.Clone(), this.Ticket, TicketEmail);
    }

    public Dravodor.JalmeZo.ApplicationServer.VersionsManagement.IVersionsManager VersionsManager
    {
      get { return _Session.VersionsManager; }
    }

    public Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.ITaskManager TaskManager
    {
      get { return _Session.TaskManager; }
    }

    public Dravodor.JalmeZo.ApplicationServer.Licensing.IManager LicensingManager
    {
      get
      {
        // Unlike ServerLicenseID and the other licensing members, this property asks _Session on
        // each read instead of using the captured _LicManager.
        return _Session.LicensingManager;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.Scripting.IManager ScriptingManager
    {
      get
      {
        return _Session.ScriptingManager;
      }
    }

    public void GetCurrentUserProfile(out OID profileOID, out DateTime modificationTime)
    {
      // Both out values are filled in by the inner session and passed back unchanged.
      _Session.GetCurrentUserProfile(out profileOID, out modificationTime);
    }

    public Dravodor.JalmeZo.ApplicationServer.Remoting.IRemotingManager RemotingManager
    {
      get
      {
        return _Session.RemotingManager;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.ServerSettings.IServerSettings ServerSettings
    {
      get
      {
        return _Session.ServerSettings;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.UserSettings.IUserSettings UserSettings
    {
      get
      {
        return _Session.UserSettings;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater.IApplicationUpdater ApplicationUpdater
    {
      get
      {
        return _Session.ApplicationUpdater;
      }
    }

    public string ServerLicenseID
    {
      get
      {
        // Reads the manager captured in the constructor rather than _Session, so this value does
        // not depend on _Session still being set.
        return _LicManager.ServerLicenseID;
      }
    }

    public string ServerLicenseIDSignedXml
    {
      get
      {
        return _LicManager.ServerLicenseIDSignedXml;
      }
    }

    public Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.IWorkablingMonitoring WorkablingMonitoring
    {
      get { return _Session.WorkablingMonitoring; }
    }

    #endregion

    #region IManager Members

    public string GetLicenseUserValue(string key)
    {
      return _LicManager.GetLicenseUserValue(key);
    }

    public string[] GetLicenseUserValues(params string[] keys)
    {
      // With params, a call with no keys passes an empty array, and the array goes to the
      // licensing manager as given.
      return _LicManager.GetLicenseUserValues(keys);
    }

    #endregion

    public override System.Runtime.Remoting.ObjRef CreateObjRef(Type requestedType)
    {
      // Returns the base class result unchanged.
      return base.CreateObjRef(requestedType);
    }

    /// <summary>
    /// With disposing true, the inner session is disposed and both session references are cleared;
    /// _LicManager is kept. With disposing false, only the base class runs and the inner session is
    /// not touched.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // A repeated Dispose finds _Session already null and skips this, so the inner session is
        // disposed at most once through this wrapper.
        if (_Session != null)
        {
          _Session.Dispose();
        }
        _Session = null;
        _UserSession = null;
      }
      // The base class is disposed last, after the inner session has been released.
      base.Dispose(disposing);
    }

    #region IManager Members


    public void EnsureObjectCreationAllowed()
    {
      // Forwards to the captured licensing manager without catching anything, so any exception it
      // throws to refuse creation reaches the caller.
      _LicManager.EnsureObjectCreationAllowed();
    }

    #endregion
  } // TicketSession
}
