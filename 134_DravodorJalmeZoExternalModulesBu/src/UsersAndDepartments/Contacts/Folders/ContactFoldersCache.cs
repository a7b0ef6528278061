/*
 * Serves contact folder trees from a lazily loaded map of the folders reached from the global
 * address book and the contact persons dictionary. GetFolder builds a fresh ContactFolder tree
 * from the map, loading and merging any folder not yet in it. ClearCache drops the whole map when
 * an event touches a monitored folder, so the next call reloads it. All access to the map goes
 * through _LockRoot.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts.Folders
{
	internal class ContactFoldersCache : IContactFoldersCache
	{
		/// <summary>
		/// Folder categories whose changes clear the cache; the static constructor fills this set.
		/// </summary>
		private static readonly OIDSet _MONITORED_CATEGORIES;

		/// <summary>
		/// Property tags whose change clears the cache; the set holds only DisplayName.
		/// </summary>
		private static readonly PropertyTagSet _MONITORED_TAGS;

		private object _LockRoot = new object();

		/// <summary>
		/// Null until first use and after each clear; _Load fills it.
		/// </summary>
		private Dictionary<DS.OID, ContactFolderInternal> _Folders;

		private IContactFolderLoader _ContactFolderLoader;

		public ContactFoldersCache(IContactFolderLoader contactFolderLoader)
		{
			_ContactFolderLoader = contactFolderLoader ?? throw new ArgumentNullException("contactFolderLoader");
		}

		public ContactFolder GetFolder(DS.OID folderID)
		{
			// A new set per call records the folders already visited in this tree, so a cycle of
			// parent links cannot recurse without end.
			OIDSet antiRecursion = new OIDSet();
			return _GetFolder(folderID, antiRecursion);
		}

		/// <summary>
		/// Loads from the two roots only when the map is null. Callers already hold _LockRoot, and
		/// C# lock is reentrant, so the nested lock does not block the same thread.
		/// </summary>
		private void _Load()
		{
			DS.OID[] folderIDs = new DS.OID[2]
			{
				GlobalAddressBook.Objects.GlobalAddressBookOID,
				Consts.CONTACT_PERSONS_DICTIONARY_ID
			};
			lock (_LockRoot)
			{
				if (_Folders == null)
				{
					_Folders = _ContactFolderLoader.GetFolders(folderIDs);
				}
			}
		}

		private ContactFolder _GetFolder(DS.OID folderID, OIDSet antiRecursion)
		{
			// A folder seen before in this call yields null and is left out of its parent's
			// SubFolders.
			if (antiRecursion.ContainsKey(folderID))
			{
				return null;
			}
			antiRecursion.Add(new DS.OID[1] { folderID });
			lock (_LockRoot)
			{
				_Load();
				if (!_Folders.TryGetValue(folderID, out var value))
				{
					// A folder outside the cached roots is loaded with its subtree as its own root
					// and merged into the map. If the loader does not return it, the result is
					// null.
					Dictionary<DS.OID, ContactFolderInternal> folders = _ContactFolderLoader.GetFolders(new DS.OID[1] { folderID });
					if (!folders.TryGetValue(folderID, out value))
					{
						return null;
					}
					foreach (KeyValuePair<DS.OID, ContactFolderInternal> item in folders)
					{
						if (item.Value != null)
						{
							_Folders[item.Key] = item.Value;
						}
					}
				}
				// Children are the cached folders whose parent is this folder, ordered by name,
				// and each is expanded recursively.
				IEnumerable<ContactFolderInternal> enumerable = from fld in _Folders
					where DS.OIDExtensions.IsEquals(fld.Value.ParentFolderID, folderID)
					orderby fld.Value.Name
					select fld.Value;
				List<ContactFolder> list = new List<ContactFolder>();
				foreach (ContactFolderInternal item2 in enumerable)
				{
					ContactFolder contactFolder = _GetFolder(item2.ID, antiRecursion);
					if (contactFolder != null)
					{
						list.Add(contactFolder);
					}
				}
				// A new tree is built on every call; only the flat map is cached.
				return new ContactFolder(folderID, value.ParentFolderID, value.Name, value.CategoryID)
				{
					SubFolders = list.ToArray()
				};
			}
		}

		public void ClearCache(DS.OID parentID, DS.OID parentCategoryID, DS.TPropertyTag contTag, DS.OID objectCategoryID, DS.Events._Event ev)
		{
			// Clears only for changes to the folder-contents list of the global address book, the
			// contact persons dictionary, the public contacts storage or a folder in a monitored
			// category. Example: a new subfolder under an address book folder clears the cache,
			// but a change under any other contents tag does not.
			if (DS.TPropertyTagExtensions.IsEquals(contTag, MessagesFolder.PR_FOLDER_CONTENTS) && (DS.OIDExtensions.IsEquals(parentID, GlobalAddressBook.Objects.GlobalAddressBookOID) || DS.OIDExtensions.IsEquals(parentID, Consts.CONTACT_PERSONS_DICTIONARY_ID) || DS.OIDExtensions.IsEquals(parentID, PublicContactsStorage.OID) || _MONITORED_CATEGORIES.ContainsKey(parentCategoryID)))
			{
				_ClearCache();
			}
		}

		public void ClearCache(DS.OID objectID, DS.OID objectCategoryID, DS.TPropertyTag[] tags, DS.Events._Event ev)
		{
			// A null tag list clears nothing.
			if (tags == null)
			{
				return;
			}
			bool flag = false;
			DS.TPropertyTag[] array = tags;
			for (int i = 0; i < array.Length; i++)
			{
				if (_MONITORED_TAGS.ContainsKey(array[i]))
				{
					flag = true;
					break;
				}
			}
			// Clears only when a DisplayName change hits an object in a monitored category,
			// because folder names are held in the map.
			if (flag && _MONITORED_CATEGORIES.ContainsKey(objectCategoryID))
			{
				_ClearCache();
			}
		}

		private void _ClearCache()
		{
			lock (_LockRoot)
			{
				_Folders = null;
			}
		}

		static ContactFoldersCache()
		{
			OIDSet oIDSet = new OIDSet();
			oIDSet.Add(new DS.OID[1] { PublicContactsFolder.Category.OID });
			oIDSet.Add(new DS.OID[1] { ContactsFolder.Category.OID });
			oIDSet.Add(new DS.OID[1] { Consts.CONTACT_PERSONS_DICTIONARY_CATEGORY_ID });
			oIDSet.Add(new DS.OID[1] { AddressBookFolder.Category.OID });
			_MONITORED_CATEGORIES = oIDSet;
			PropertyTagSet propertyTagSet = new PropertyTagSet();
			propertyTagSet.Add(new DS.TPropertyTag[1] { PropertyTags.DisplayName });
			_MONITORED_TAGS = propertyTagSet;
		}
	}
}
