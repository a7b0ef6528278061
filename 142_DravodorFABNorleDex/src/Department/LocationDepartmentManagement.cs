/*
 * Mirrors contacts into a folder tree built from slash-separated location strings under the
 * address-book storage. Adding groups contacts by location, resolves or creates each folder level
 * recursively with a per-call cache, and links only contacts whose e-mail address is not already
 * in that folder. Removing groups contacts the same way and resolves folders without creating
 * them. It then unlinks the contacts and deletes each folder left with no subfolders or records,
 * walking up towards the root. Contacts with an empty location string are ignored on both paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.TemplateLibrary;

namespace Dravodor.FAB.NorleDex.Department
{
  using Dravodor.FAB.NorleDex.Contact;
  using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

  class LocationDepartmentManagement
    : ILocationDepartmentManagement
  {
    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
    DS.OID _AddressBooksStorageID;
    /// <summary>
    /// Category OID stamped on every department folder this class creates.
    /// </summary>
    DS.OID _FolderCategoryID;
    readonly System.Diagnostics.TraceSource _Trace;

    public LocationDepartmentManagement(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj,
      DS.OID addressBooksStorageID, DS.OID folderCategoryID, System.Diagnostics.TraceSource trace)
    {
      _Obj = obj ?? throw new System.ArgumentNullException("obj");
      if (addressBooksStorageID.IsEmptyOrUnspecified())
      {
        throw new System.ArgumentException("addressBooksStorageID.IsEmptyOrUnspecified", "addressBooksStorageID");
      }

      if (folderCategoryID.IsEmptyOrUnspecified())
      {
        throw new System.ArgumentException("folderCategoryID.IsEmptyOrUnspecified", "folderCategoryID");
      }

      _AddressBooksStorageID = addressBooksStorageID;
      _FolderCategoryID = folderCategoryID;

      _Trace = trace ?? throw new ArgumentNullException("trace");
    }

    public void AddContacts(params ContactSimpleData[] contacts)
    {
      if (contacts == null || contacts.Length == 0)
      {
        throw new ArgumentNullException("contacts");
      }


      // Keys are sorted, so a path such as "Sales" is handled before "Sales/East".
      SortedDictionary<string, List<ContactSimpleData>> locationStringToContactSortedDictionary
        = _GetLocationStringToContactSortedDictionary(contacts);

      // Maps each full location string to its resolved folder, so each path level is looked up or
      // created at most once per call.
      var departmensCache = new Dictionary<string, DepartmentInfo>();
      foreach (var locationStringInfo in locationStringToContactSortedDictionary)
      {
        // With createIfNotExist true, missing folders are created, and null comes back only if
        // both lookup and creation yield an empty OID.
        var departmentInfo = _GetDepartmentInfo(locationStringInfo.Key, true, departmensCache);
        if (departmentInfo != null)
        {
          _AddContactToDepartment(departmentInfo.DepartmentOID, locationStringInfo.Value.ToArray());
        }
      }
    }

    void _AddContactToDepartment(DS.OID departmentOID, ContactSimpleData[] contacts)
    {
      if (departmentOID.IsEmptyOrUnspecified())
      {
        throw new ArgumentException("departmentOID.IsEmptyOrUnspecified", "departmentOID");
      }
      if (contacts == null || contacts.Length == 0)
      {
        throw new ArgumentNullException("contacts");
      }

      // Existing contacts are matched by e-mail address ignoring case, not by OID, so an incoming
      // contact with the same address as one already in the folder is skipped.
      var existingDepartmentContactMap = new Dictionary<string, ContactSimpleData>(StringComparer.OrdinalIgnoreCase);

      DS.OID[] existingContactOIDs = _Obj.GetChildren(departmentOID, FAB.Attributes.Contacts.Tag);

      if (existingContactOIDs != null && existingContactOIDs.Length != 0)
      {
        var existingContacts = ContactSimpleData.LoadContactsSimpleData(_Obj, existingContactOIDs);

        foreach (var existingContact in existingContacts)
        {
          // Indexer assignment lets duplicate addresses among the existing contacts overwrite each
          // other instead of throwing.
          existingDepartmentContactMap[existingContact.EmailAddress] = existingContact;
        }
      }

      var newContactOIDs = new List<DS.OID>();
      for (int contactIndex = 0; contactIndex < contacts.Length; contactIndex++)
      {
        ContactSimpleData contact = contacts[contactIndex];

        // Only the folder's existing contacts are consulted, and incoming contacts are not
        // compared with each other.
        if (!existingDepartmentContactMap.ContainsKey(contact.EmailAddress))
        {
          newContactOIDs.Add(contact.ContactOID);
        }
      }

      // Skips the server call when every contact is already present.
      if (newContactOIDs.Count > 0)
      {
        _Obj.AddChildren(
          departmentOID,
          FAB.Attributes.Contacts.Tag,
          newContactOIDs.ToArray());
      }
    }

    /// <summary>
    /// Resolves a path recursively: "A/B/C" first resolves "A/B", which resolves "A" under the
    /// storage root, and then C is looked up by unique name under B. Each resolved level is cached
    /// under its full path. Returns null for an empty path, when any ancestor can't be resolved, or
    /// when the folder is missing and createIfNotExist is false.
    /// </summary>
    DepartmentInfo _GetDepartmentInfo(string departmentLocationString, bool createIfNotExist,
      Dictionary<string, DepartmentInfo> departmensCache)
    {
      if (string.IsNullOrEmpty(departmentLocationString))
      {
        return null;
      }

      if (departmensCache == null)
      {
        throw new ArgumentNullException("departmensCache");
      }

      DepartmentInfo departmentInfo;

      if (departmensCache.TryGetValue(departmentLocationString, out departmentInfo))
      {
        return departmentInfo;
      }

      // A leading slash, as in "/A", makes the parent path empty, so the whole lookup returns
      // null.
      string[] components = departmentLocationString.Split('/');

      DS.OID departmentParentOID;
      string departmentName;

      DepartmentInfo departmentParentInfo = null;

      if (components.Length == 1)
      {
        departmentParentOID = _AddressBooksStorageID;
        departmentName = components[0];
      }
      else
      {
        // Rebuilds the parent path from all components but the last; for "A/B/C" that is "A/B".
        var newComponents = new string[components.Length - 1];
        for (int componentIndex = 0; componentIndex < newComponents.Length; componentIndex++)
        {
          newComponents[componentIndex] = components[componentIndex];
        }

        departmentParentInfo = _GetDepartmentInfo(string.Join("/", newComponents), createIfNotExist, departmensCache);
        if (departmentParentInfo == null)
        {
          return null;
        }

        departmentParentOID = departmentParentInfo.DepartmentOID;
        departmentName = components[components.Length - 1];
      }


      DS.OID departmentOID = _GetDepartmentOIDByName(departmentParentOID, departmentName);

      // Lookup comes first, so an existing folder with the same unique name is reused rather than
      // duplicated.
      if (departmentOID.IsEmptyOrUnspecified() && createIfNotExist)
      {
        departmentOID = _CreateDepartment(departmentParentOID, departmentName);
      }

      if (departmentOID.IsEmptyOrUnspecified())
      {
        return null;
      }

      departmentInfo = new DepartmentInfo()
      {
        DepartmentOID = departmentOID,
        LocationString = departmentLocationString,
        Name = departmentName,
        Parent = departmentParentInfo
      };
      // Only successful results are cached, so a path that failed is tried again each time it
      // comes up within the call.
      departmensCache[departmentLocationString] = departmentInfo;

      return departmentInfo;
    }

    /// <summary>
    /// Creates a folder among parentOID's Folders children with the department category, the name
    /// as both display name and unique name (the unique name is what _GetDepartmentOIDByName
    /// matches), and the "IPF.Contact" container class.
    /// </summary>
    DS.OID _CreateDepartment(DS.OID parentOID, string departmentName)
    {
      return _Obj.CreateObject(
        parentOID,
        AddressBookFolder.Attributes.Folders.Tag,
        new DS.ObjectProperty[]
        {
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_FolderCategoryID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(departmentName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(departmentName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create("IPF.Contact", MessagesFolder.PR_CONTAINER_CLASS)
        });
    }

    DS.OID _GetDepartmentOIDByName(DS.OID parentOID, string departmentName)
    {
      // An AND restriction with a single condition: UniqueName equals departmentName.
      TableRestrictionHelper restrictionHelper
        = new TableRestrictionHelper(
          DS.resAND.ConstVal,
          new IRestrictionHelper[]
          {
            new PropertyRestrictionHelper(
              Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, 
              departmentName, 
              DS.relopEQ.ConstVal)
          });

      DS.OID[] oids = _Obj.GetChildren(
        new DS.OID[] { parentOID },
        new DS.TPropertyTag[] { AddressBookFolder.Attributes.Folders.Tag },
        restrictionHelper.GetTableRestriction());

      // No match yields the Unspecified OID, which callers test with IsEmptyOrUnspecified; when
      // several folders match, only the first is used.
      if (oids.Length == 0)
      {
        return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
      }

      return oids[0];
    }

    /// <summary>
    /// Groups contacts by their exact location string and drops those whose string is null or
    /// empty.
    /// </summary>
    SortedDictionary<string, List<ContactSimpleData>> _GetLocationStringToContactSortedDictionary(
      ContactSimpleData[] contacts)
    {
      var departmensContactMap = new SortedDictionary<string, List<ContactSimpleData>>();
      foreach (var contact in contacts)
      {
        if (string.IsNullOrEmpty(contact.DepartmentLocationString))
        {
          continue;
        }
        List<ContactSimpleData> contactSimpleDatas;
        if (!departmensContactMap.TryGetValue(contact.DepartmentLocationString, out contactSimpleDatas))
        {
          contactSimpleDatas = new List<ContactSimpleData>();
          departmensContactMap[contact.DepartmentLocationString] = contactSimpleDatas;
        }
        contactSimpleDatas.Add(contact);
      }

      return departmensContactMap;
    }

    #region RemoveContacts

    /// <summary>
    /// Unlike AddContacts, this never creates folders; paths that can't be resolved are traced and
    /// skipped.
    /// </summary>
    public void RemoveContacts(params ContactSimpleData[] contacts)
    {
      if (contacts == null || contacts.Length == 0)
      {
        throw new ArgumentNullException("contacts");
      }

      var locationStringToContactSortedDictionary = _GetLocationStringToContactSortedDictionary(contacts);
      // Shared with the removal helpers, so folders deleted as empty are evicted and are not
      // reused for later groups.
      var departmensCache = new Dictionary<string, DepartmentInfo>();
      foreach (var locationStringToContactsEntry in locationStringToContactSortedDictionary)
      {
        var departmentLocationString = locationStringToContactsEntry.Key;

        _Trace.TraceInformation("LocationDepartmentManagement.RemoveContacts: {0}",
          departmentLocationString);

        var departmentInfo = _GetDepartmentInfo(departmentLocationString, false, departmensCache);

        if (departmentInfo == null)
        {
          _Trace.TraceInformation("LocationDepartmentManagement.RemoveContacts: {0} departmentInfo == null, skip",
            departmentLocationString);

          continue;
        }

        var contactsToRemove = locationStringToContactsEntry.Value.ToArray();
        _RemoveContactFromDepartment(departmentInfo, contactsToRemove, departmensCache);
      }
    }

    void _RemoveContactFromDepartment(DepartmentInfo departmentInfo, ContactSimpleData[] contacts,
      Dictionary<string, DepartmentInfo> departmensCache)
    {
      if (departmentInfo == null)
      {
        throw new System.ArgumentNullException("departmentInfo");
      }
      if (departmensCache == null)
      {
        throw new System.ArgumentNullException("departmensCache");
      }
      if (contacts == null || contacts.Length == 0)
      {
        throw new System.ArgumentNullException("contacts");
      }

      DS.OID[] contactsOIDs = contacts.Select(
        contact => contact.ContactOID)
        .ToArray();

      foreach (var contactOID in contactsOIDs)
      {
        _Trace.TraceInformation("LocationDepartmentManagement._RemoveContactFromDepartment: department ID={0}, contact ID={1}",
          departmentInfo.DepartmentOID.ToStringRepresentation(),
          contactOID.ToStringRepresentation());
      }
      // All contacts of the group are unlinked in one call, before the emptiness check.
      _Obj.RemoveChildren(departmentInfo.DepartmentOID, FAB.Attributes.Contacts.Tag, contactsOIDs);

      _RemoveDepartmentAndParentsIfNeed(departmentInfo, departmensCache);
    }

    void _RemoveDepartmentAndParentsIfNeed(DepartmentInfo departmentInfo, Dictionary<string, DepartmentInfo> departmensCache)
    {
      if (departmentInfo == null)
      {
        throw new ArgumentNullException("departmentInfo");
      }
      if (departmensCache == null)
      {
        throw new ArgumentNullException("departmensCache");
      }

      // The same folder OID is passed twice, paired with the two tags in FOLDERS_AND_RECORDS_TAGS;
      // the code reads index 0 as the subfolder count and index 1 as the record count.
      int[] childrenCounts = _Obj.GetChildrenCount(
        new DS.OID[] { departmentInfo.DepartmentOID, departmentInfo.DepartmentOID },
        FOLDERS_AND_RECORDS_TAGS,
        true);

      // Any other result shape aborts the cleanup and leaves the folder in place.
      if (childrenCounts == null || childrenCounts.Length != 2)
      {
        _Trace.TraceInformation("GetChildrenCount unexpected result!");
        return;
      }

      // A top-level folder, one with no Parent, sits directly under the address-book storage.
      DS.OID parentID = departmentInfo.Parent == null ? _AddressBooksStorageID : departmentInfo.Parent.DepartmentOID;

      _Trace.TraceInformation("_RemoveDepartmentAndParentsIfNeed: parentID:{0}, departmentInfo ID:{1}",
        parentID.ToStringRepresentation(),
        departmentInfo.DepartmentOID.ToStringRepresentation());


      // The folder is deleted only when both counts are zero; for example, folders 0 and contacts
      // 2 keep the folder and stop the upward walk.
      if (childrenCounts[0] != 0 || childrenCounts[1] != 0)
      {
        _Trace.TraceInformation("_RemoveDepartmentAndParentsIfNeed: departmentInfo ID:{0} - folders:{1}, contacts:{2}, exit",
          departmentInfo.DepartmentOID.ToStringRepresentation(),
          childrenCounts[0],
          childrenCounts[1]);
        return;
      }

      _Obj.RemoveChildren(
        parentID,
        AddressBookFolder.Attributes.Folders.Tag,
        new DS.OID[] { departmentInfo.DepartmentOID });

      // Evicted so that a later lookup in the same call does not return the deleted folder's OID.
      departmensCache.Remove(departmentInfo.LocationString);

      if (departmentInfo.Parent != null)
      {
        // Walks upward, because the parent may now be empty if this was its last subfolder.
        _RemoveDepartmentAndParentsIfNeed(departmentInfo.Parent, departmensCache);
      }
    }

    /// <summary>
    /// The order fixes which index of the GetChildrenCount result holds folders and which holds
    /// records.
    /// </summary>
    public static readonly DS.TPropertyTag[] FOLDERS_AND_RECORDS_TAGS = new DS.TPropertyTag[]
    {
      AddressBookFolder.Attributes.Folders.Tag,
      AddressBookFolder.Attributes.Records.Tag
    };
    #endregion
  }
}
