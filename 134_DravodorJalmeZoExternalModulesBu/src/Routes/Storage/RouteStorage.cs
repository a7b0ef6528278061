/*
 * Hands out the folder where a new route object is stored: a month folder nested inside a year
 * folder under the routes storage root, each found or created on demand. GetRouteStorage derives
 * the year and month names from the session clock. It resolves the year folder through one cache,
 * then the month folder through a second cache keyed by the year folder's OID. Both caches live as
 * long as the instance and are read or written only under a single lock.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Storage {
    using System;
    using System.Collections.Generic;

    using DS;

    using Dravodor.JalmeZo.ApplicationServer;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

    using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;


    /// <summary>
    /// Структура хранения маршрутов (рабочих процессов)
    /// Папки создаются на год и на месяц
    /// </summary>
    internal class RouteStorage : IRouteStorage {
	/// <summary>
	/// Текущая сессия
	/// </summary>
	private ISession _Session;

	/// <summary>
	/// Папки, в которых хранятся маршруты
	/// </summary>
	private Dictionary<string, OID> _YearFolders = new Dictionary<string, OID>();

	/// <summary>
	/// Month folder cache: maps a year folder OID to a map from two-digit month name to month
	/// folder OID, with keys compared through the OID equality comparer.
	/// </summary>
	private Dictionary<OID, Dictionary<string, OID>> _YearMonthFolders = new Dictionary<OID, Dictionary<string, OID>>(OIDConverter.EqualityComparer.Instance);


	/// <summary>
	/// Для синхронизации
	/// </summary>
	private object _LockObject = new Object();


	public RouteStorage(ISession session) {
	    _Session = session ?? throw new ArgumentNullException("session");
	}


	/// <summary>
	/// Вернуть хранилище для нового процесса
	/// Здесь проверяется существование года и месяца. Если нет - создаются
	/// </summary>
	/// <returns>Идентификатор хранилища - папки за месяц</returns>
	public OID GetRouteStorage() {
	    // The lock covers both cache lookups and any folder creation, so the check-then-create
	    // steps do not interleave between callers of this instance.
	    lock (_LockObject) {
		DateTime dt = this._Session.UTCTime;

		// Session time is UTC; converting it means year and month boundaries follow the server's
		// local time zone.
		DateTime currentDate = dt.ToLocalTime();
		int currentYear = currentDate.Year;

		// The year as decimal digits serves both as the cache key and as the year folder's unique
		// name.
		string yearFolderName = currentYear.ToString();

		if (_YearFolders.TryGetValue(yearFolderName, out OID yearFolderOid)) {
		    // есть папка на год, запомнили ранее
		    return _GetOrCreateMonthFolderInStorage(yearFolderOid, currentDate);
		} else {
		    // в первый раз работаем, ищем папку на год
		    OID folderFodYear = _GetOrCreateFolderInStorage(RoutesStorage.OID, YearStorage.Category.OID, yearFolderName);
		    // The year folder is cached only after find-or-create returns, so a failed call leaves
		    // no entry and the next call searches again.
		    _YearFolders[yearFolderName] = folderFodYear;

		    return _GetOrCreateMonthFolderInStorage(folderFodYear, currentDate);
		}
	    }
	}


	private OID _GetOrCreateMonthFolderInStorage(OID yearfolderOID, DateTime currentDate) {
	    if (_YearMonthFolders.TryGetValue(yearfolderOID, out Dictionary<string, OID> monthFolders)) {
		// целиком закешировали папки
		string month = currentDate.ToString("MM");

		// Month names come from format "MM", which is zero-padded, so March is "03"; the same
		// string is the cache key and the folder's unique name.
		if (monthFolders.TryGetValue(month, out OID folderID))
		    return folderID;
		else {
		    OID createdMonthFolder1 = _GetOrCreateFolderInStorage(yearfolderOID, MonthStorage.Category.OID, month);
		    // Adding to the existing month map keeps the months already cached for this year.
		    _YearMonthFolders[yearfolderOID].Add(month, createdMonthFolder1);

		    return createdMonthFolder1;
		}
	    } else {
		string month = currentDate.ToString("MM");
		OID createdMonthFolder2 = _GetOrCreateFolderInStorage(yearfolderOID, MonthStorage.Category.OID, month);

		// On the first lookup for this year folder, the map starts with only the current month;
		// later months are added by the branch above.
		_YearMonthFolders[yearfolderOID] = new Dictionary<string, OID>();
		_YearMonthFolders[yearfolderOID].Add(month, createdMonthFolder2);

		return createdMonthFolder2;
	    }
	}


	/// <summary>
	/// Поиск потомка с нужным уникальным именем, иначе создание
	/// </summary>
	private OID _GetOrCreateFolderInStorage(OID storageOID, OID categoryFolderOID, string folderName) {
	    // поиск по фильтру
	    PropertyRestrictionHelper searchByFolderNameTable = new PropertyRestrictionHelper(
		CategoryPropertyTags.UniqueName, folderName, DS.relopEQ.ConstVal);

	    TableRestrictionHelper restriction = new TableRestrictionHelper(DS.resAND.ConstVal, searchByFolderNameTable);

	    // Searches only the direct children held in the parent's Folders attribute, filtered on
	    // unique name equal to folderName; the root and the year folders both use this attribute.
	    OID[] founded = _Session.ObjectDataManager.GetChildren(new OID[] { storageOID },
		new TPropertyTag[] { RoutesStorage.Attributes.Folders.Tag }, restriction);

	    // If several children share the name, the first one returned is used.
	    if (founded != null && founded.Length > 0)
		return founded[0];

	    // создать
	    List<ObjectProperty> props = new List<ObjectProperty>();

	    // A new folder gets the given category, and folderName as both its unique name (the key
	    // the search above matches) and its display name.
	    props.Add(ObjectPropertyBuilder.Create(categoryFolderOID, PropertyTags.ObjectCategoryOID));
	    props.Add(ObjectPropertyBuilder.Create(folderName, CategoryPropertyTags.UniqueName));
	    props.Add(ObjectPropertyBuilder.Create(folderName, PropertyTags.DisplayName));

	    return _Session.ObjectDataManager.CreateObject(storageOID, RoutesStorage.Attributes.Folders.Tag, props.ToArray());
	}
    }
}
