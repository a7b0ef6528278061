/*
 * Serves one user's view of the directory: departments, users, favorites, generic dictionaries and
 * contacts. It delegates each call to caches and services that are injected and null-checked in
 * the constructor. The user OID is fixed at construction and used for every favorites call. User
 * results from the cache are converted to UserInfo before they are returned. Whether the user has
 * a favorites container is looked up once and kept for the lifetime of the instance.
 */
using System;

using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Cache;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Favorites;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.GenericDictionary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts.Folders;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
	class UsersAndDepartmentsManager2 : DisposableMarshalByRefObject, IUsersAndDepartmentsManager2
	{
		#region Constructors

		/// <summary>
		/// Every dependency except userID is required, and a null one throws ArgumentNullException
		/// with the parameter name.
		/// </summary>
		public UsersAndDepartmentsManager2(DS.OID userID, IUsersAndDepartmentsCache2 cache, IFavoritesCache favoritesCache,
			IFavoritesAvailability favoritesAvailability, IFavoritesOperations favoritesOperations,
			IGenericDictionaryCache cacheSpecialExecutors, IGenericDictionaryCache cacheDepartmentHeads,
			IGenericDictionaryCache cacheEDMSWorkflowLists,
			IGenericObjectByUserGroup genericObjectByUserGroup,
			IContactFoldersCache contactsFoldersCache,
			IContactsCache contactsCache)
		{
			_UserID = userID;
			_Cache = cache ?? throw new ArgumentNullException("cache");
			_FavoritesCache = favoritesCache ?? throw new ArgumentNullException("favoritesCache");
			_FavoritesAvailability = favoritesAvailability ?? throw new ArgumentNullException("favoritesAvailability");
			_FavoritesOperations = favoritesOperations ?? throw new ArgumentNullException("favoritesOperations");
			_CacheSpecialExecutors = cacheSpecialExecutors ?? 
				throw new ArgumentNullException("cacheSpecialExecutors");
			_CacheDepartmentHeads = cacheDepartmentHeads ?? 
				throw new ArgumentNullException("cacheDepartmentHeads");
			_CacheEDMSWorkflowLists = cacheEDMSWorkflowLists ?? 
				throw new ArgumentNullException("cacheEDMSWorkflowLists");
			_GenericObjectByUserGroup = genericObjectByUserGroup ?? 
				throw new ArgumentNullException("genericObjectByUserGroup");
			_ContactsFoldersCache = contactsFoldersCache ?? 
				throw new ArgumentNullException("contactsFoldersCache");
			_ContactsCache = contactsCache ?? throw new ArgumentNullException("contactsCache");
		}
		#endregion

		#region Public methods
		public DeparmentInfo GetDepartment(DS.OID departmentID, DS.OID restrictUserGroup)
		{
			return _Cache.GetDepartment(departmentID, restrictUserGroup);
		}

		public UserInfo[] GetUsers(DS.OID[] userIDs, DS.OID restrictUserGroup)
		{
			return UserInfoConverter.ToUserInfo(_Cache.GetUsers(userIDs, restrictUserGroup));
		}

		public UserInfo[] SearchUsers(SearchFields searchFields, string searchText, DS.OID valueOID, 
			DS.OID restrictUserGroup)
		{
			return UserInfoConverter.ToUserInfo(_Cache.SearchUsers(searchFields, searchText, valueOID,
				restrictUserGroup));
		}

		/// <summary>
		/// The group filter is applied only when restrictUserGroup is set. Otherwise the favorites
		/// come back exactly as the cache returned them, even though the cache call also receives
		/// the group.
		/// </summary>
		public GenericObject[] GetFavorites(DS.OID restrictUserGroup)
		{
			GenericObject[] favorites = _FavoritesCache.GetFavorites(_UserID, restrictUserGroup);
			if (restrictUserGroup.IsEmptyOrUnspecified())
				return favorites;
			return _GenericObjectByUserGroup.FilterByUserGroup(favorites, restrictUserGroup);
		}

		/// <summary>
		/// Both add and remove first check HasFavorites, so a user without a favorites container
		/// gets InvalidOperationException before any change is attempted.
		/// </summary>
		public void AddToFavorites(DS.OID objectID)
		{
			if (!HasFavorites)
				throw new InvalidOperationException("User " + _UserID.ToStringRepresentation() + 
					" has no Favorites container");
			_FavoritesOperations.AddToFavorites(_UserID, objectID);
		}

		public void RemoveFromFavorites(DS.OID objectID)
		{
			if (!HasFavorites)
				throw new InvalidOperationException("User " + _UserID.ToStringRepresentation() +
					" has no Favorites container");
			_FavoritesOperations.RemoveFromFavorites(_UserID, objectID);
		}

		/// <summary>
		/// Dispatches by dictionary OID to one of three record caches, checked in order. Any other
		/// OID throws NotSupportedException whose message is the OID's text.
		/// </summary>
		public GenericObject[] GetGenericDictionaryRecords(DS.OID dictionaryID)
		{
			if (dictionaryID.IsEquals(DepartmentHeadsDictionary.DictionaryID))
				return _CacheDepartmentHeads.GetRecords();
			if (dictionaryID.IsEquals(SpecialExecutors.DictionaryID))
				return _CacheSpecialExecutors.GetRecords();
			if (dictionaryID.IsEquals(Consts.EDMS_WORKFLOW_LISTS_DICTIONARY))
				return _CacheEDMSWorkflowLists.GetRecords();
			throw new NotSupportedException(dictionaryID.ToStringRepresentation());
		}
		#endregion

		#region Public properties
		/// <summary>
		/// The first read asks the availability service and stores the answer in _HasFavorites, and
		/// later reads reuse it, so a container created afterwards is not seen by this instance.
		/// </summary>
		public bool HasFavorites
		{
			get
			{
				if (!_HasFavorites.HasValue)
					_HasFavorites = _FavoritesAvailability.HasFavorites(_UserID);
				return _HasFavorites.Value;
			}
		}

		public ContactFolder GetContactFolder(DS.OID folderID)
		{
			return _ContactsFoldersCache.GetFolder(folderID);
		}

		public Contact[] GetContacts(DS.OID folderID)
		{
			return _ContactsCache.GetContacts(folderID);
		}
		#endregion

		#region Private variables
		IUsersAndDepartmentsCache2 _Cache;
		IFavoritesCache _FavoritesCache;
		IFavoritesAvailability _FavoritesAvailability;
		IFavoritesOperations _FavoritesOperations;
		DS.OID _UserID;
		IGenericDictionaryCache _CacheSpecialExecutors;
		IGenericDictionaryCache _CacheDepartmentHeads;
		IGenericDictionaryCache _CacheEDMSWorkflowLists;
		IGenericObjectByUserGroup _GenericObjectByUserGroup;
		IContactFoldersCache _ContactsFoldersCache;
		IContactsCache _ContactsCache;
		/// <summary>
		/// Null means "not yet asked", which is separate from a stored false.
		/// </summary>
		bool? _HasFavorites = null;
		#endregion
	}
}
