/*
 * Turns a tree node into the list of rows shown for it. Load switches on the node type and
 * dispatches to one private reader, and each reader fetches records through the department cache's
 * IUsersAndDepartmentsManager2 and wraps them as ObjectData. Users get four properties from
 * UserDataPropsLoader, contacts get their name and e-mail addresses, and every other record gets
 * only a "Display name". Node types without a reader throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dat = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Routes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Favorites;
using DS;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas
{
  internal class ObjectDataLoader : IObjectDataLoader
  {
    public ObjectDataLoader(IDepartmentCache departmentCache)
    {
      if(departmentCache == null)
        throw new ArgumentNullException("departmentCache");

      _DepartmentCache = departmentCache;
    }

    /// <summary>
    /// Получить все, что относится к "Избранному"
    /// </summary>
    /// <param name="restrictUserGroup"></param>
    /// <returns></returns>
    private ObjectData[] _GetFavorites(OID restrictUserGroup)
    {
      GenericObject[] objs = _DepartmentCache.UsersAndDepartmentsManager.GetFavorites(restrictUserGroup);
      if (objs == null || objs.Length == 0)
        return new ObjectData[0];

      List<OID> ids = new List<OID>();
      List<ObjectData> fav = new List<ObjectData>();

      foreach (GenericObject obj in objs)
      {
        // Favorites mix employees with other records. Employees are re-read through _GetUsersData
        // so they carry position, department and description, while the other entries keep only
        // their name.
        if(obj.CategoryID.IsEquals(Dat.Employee.Category.OID))
          ids.Add(obj.ID);
        else
        {
          ObjectData od = new ObjectData(obj.ID, obj.CategoryID, new CellProperty[]{ new CellProperty("Display name", obj.Name)});
          fav.Add(od);
        }
      }

      // The result lists all employees first, then the other favorites, each group in source
      // order. For example, favorites [group G, user U1, user U2] come back as [U1, U2, G].
      List<ObjectData> res = new List<ObjectData>();

      if (ids.Count > 0)
      {
        // An ID for which GetUsers yields no entry, or a null entry, drops out, so the result can
        // hold fewer rows than there are favorites.
        ObjectData[] usersData = _GetUsersData(ids.ToArray(), restrictUserGroup);
        if (usersData != null && usersData.Length > 0)
          res.AddRange(usersData);
      }

      if (fav.Count > 0)
        res.AddRange(fav);

      return res.ToArray();      
    }

    private ObjectData[] _GetFromGeneric(GenericObject[] genObjs)
    {
      // Null or empty input gives a new empty array.
      if(genObjs == null || genObjs.Length == 0)
        return new ObjectData[0];

      List<ObjectData> list = new List<ObjectData>();

      foreach (GenericObject obj in genObjs)
      {
        CellProperty[] props = new CellProperty[] { new CellProperty("Display name", obj.Name) };
        ObjectData data = new ObjectData(obj.ID, obj.CategoryID, props);
        list.Add(data);
      }

      return list.ToArray();
    }

    private ObjectData[] _GetDepartmentHeads(OID restrictUserGroup)
    {
      GenericObject[] genObjs = _DepartmentCache.UsersAndDepartmentsManager.GetGenericDictionaryRecords(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.DepartmentHeadsDictionary.DictionaryID);
      return this._GetFromGeneric(genObjs);
    }

    private ObjectData[] _GetEDMSMailListGroups(OID restrictUserGroup)
    {
      GenericObject[] genObjs = _DepartmentCache.UsersAndDepartmentsManager.GetGenericDictionaryRecords(DistributionGroup.DISTRIBUTION_GROUPS_DICTIONARY_ID);
      return this._GetFromGeneric(genObjs);
    }

    private ObjectData[] _GetSpecialExecutors(OID restrictUserGroup)
    {
      GenericObject[] genObjs = _DepartmentCache.UsersAndDepartmentsManager.GetGenericDictionaryRecords(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.SpecialExecutors.DictionaryID);
      return this._GetFromGeneric(genObjs);
    }

    /// <summary>
    /// Получить для подразделения его дочерние подразделения и пользователей
    /// </summary>
    /// <param name="departmentID">идентификатор родительского подразделения</param>
    /// <param name="restrictUserGroup">группа пользователей, данное влияет только на пользователей, если задано, что будут выбраны пользователи только данной группы</param>
    /// <returns></returns>
    private ObjectData[] _GetDepartmentUsersAndSubdepartments(OID departmentID, OID restrictUserGroup)
    {
      // department is used without a null check, so GetDepartment must return a department for
      // departmentID.
      DeparmentInfo department = _DepartmentCache.UsersAndDepartmentsManager.GetDepartment(departmentID, restrictUserGroup);
      DeparmentInfo[] childDepartments = department.Departments;

      List<ObjectData> objects = new List<ObjectData>();

      // Without a user-group restriction the list starts with the department itself, followed by
      // its direct subdepartments; with a restriction only its users are listed. For example,
      // department D with subdepartments S1 and S2 and user U gives [D, S1, S2, U] unrestricted
      // and [U] restricted.
      if (restrictUserGroup.IsEmptyOrUnspecified())
      {
        CellProperty[] departmentProp = this._GetDepartmentDataProps(department);
        ObjectData objData = new ObjectData(department.DeparmentOID, department.CategoryID, departmentProp);
        objects.Add(objData);
      }

      if (restrictUserGroup.IsEmptyOrUnspecified() && childDepartments != null)
      {
        foreach (DeparmentInfo subDepartment in childDepartments)
        {
          CellProperty[] departmentProp = this._GetDepartmentDataProps(subDepartment);
          ObjectData objData = new ObjectData(subDepartment.DeparmentOID, subDepartment.CategoryID, departmentProp);
          objects.Add(objData);
        }
      }

      UserInfo[] users = department.Users;

      if (users != null)
      {
        foreach (UserInfo user in users)
        {
          // Null user entries are skipped rather than turned into rows.
          if (user == null)
            continue;

          CellProperty[] userDataProps = UserDataPropsLoader.GetUserDataProps(user);

          ObjectData objData = new ObjectData(user, userDataProps);
          objects.Add(objData);
        }
      }

      return objects.ToArray();
    }
    /// <summary>
    /// Получить корневые подразделения (родителем которых является OID.Unspecified)
    /// </summary>
    /// <param name="restrictUserGroup"></param>
    /// <returns></returns>
    private ObjectData[] _GetTopLevelDepartments(OID restrictUserGroup)
    {
      // With a restriction this returns null, not an empty array, so callers of Load must handle
      // null for department dictionary nodes.
      if (restrictUserGroup.IsEmptyOrUnspecified() == false)
        return null;

      // The roots are the direct child departments of the department dictionary folder; users of
      // that folder are not read.
      DeparmentInfo root = _DepartmentCache.UsersAndDepartmentsManager.GetDepartment(Dat.DepartmentDictionary.Folder.OID, restrictUserGroup);
      DeparmentInfo[] topLevelDepartments = root.Departments;

      List<ObjectData> objects = new List<ObjectData>();

      if (topLevelDepartments != null)
      {
        foreach (DeparmentInfo department in topLevelDepartments)
        {
          CellProperty[] departmentProp = this._GetDepartmentDataProps(department);

          ObjectData objData = new ObjectData(department.DeparmentOID, department.CategoryID, departmentProp);
          objects.Add(objData);

        }
      }

      return objects.ToArray();
    }

    private CellProperty[] _GetDepartmentDataProps(DeparmentInfo deparment)
    {
      return new CellProperty[]{
              new CellProperty("Display name", deparment.Name)
      };
    }

    private CellProperty[] _GetContactDataProps(Contact contact)
    {
      // Always starts with "Display name". Each of the three e-mail slots adds a property only
      // when its address is non-empty, so a contact with only Email2 gets two properties and no
      // Email1EmailAddress key.
      List<CellProperty> props = new List<CellProperty>() { new CellProperty("Display name", contact.Name) };

      ContactAddress addr = contact.Email1;
      if (addr != null && !string.IsNullOrEmpty(addr.Email))
        props.Add(new CellProperty("Email1EmailAddress", addr.Email));

      addr = contact.Email2;
      if (addr != null && !string.IsNullOrEmpty(addr.Email))
        props.Add(new CellProperty("Email2EmailAddress", addr.Email));

      addr = contact.Email3;
      if (addr != null && !string.IsNullOrEmpty(addr.Email))
        props.Add(new CellProperty("Email3EmailAddress", addr.Email));

      return props.ToArray();
    }

    private ObjectData[] _EmptySearchResults()
    {
      // Returns the same shared empty array on every call, so the search results node gets no rows
      // from this loader.
      return _EMPTY_OBJECT_DATA;
    }

    /// <summary>
    /// Получить данные по пользователям
    /// </summary>
    /// <param name="usersIDs"></param>
    /// <param name="restrictUserGroup"></param>
    /// <returns></returns>
    private ObjectData[] _GetUsersData(OID[] usersIDs, OID restrictUserGroup)
    {
      if (usersIDs == null || usersIDs.Length == 0)
        return new ObjectData[0];

      IUsersAndDepartmentsManager2 uadm = _DepartmentCache.UsersAndDepartmentsManager;
      // Capacity is set to the number of requested IDs, since each ID yields at most one row.
      List<ObjectData> objects = new List<ObjectData>(usersIDs.Length);
      UserInfo[] users = uadm.GetUsers(usersIDs, restrictUserGroup);

      if (users != null)
      {
        foreach (UserInfo userInfo in users)
        {
          if (userInfo == null)
            continue;

          CellProperty[] props = UserDataPropsLoader.GetUserDataProps(userInfo);
          ObjectData data = new ObjectData(userInfo, props);
          objects.Add(data);
        }
      }
      return objects.ToArray();
    }
      

    private ObjectData[] _GetContacts(OID folderID)
    {
      IUsersAndDepartmentsManager2 uadm = _DepartmentCache.UsersAndDepartmentsManager;
      List<ObjectData> objects = new List<ObjectData>();
      Contact[] contacts = uadm.GetContacts(folderID);

      if (contacts != null)
      {
        // Contact elements must not be null, because _GetContactDataProps reads their fields
        // directly.
        foreach (Contact contact in contacts)
        {
          CellProperty[] props = this._GetContactDataProps(contact);
          ObjectData data = new ObjectData(contact.ID, contact.CategoryID, props);
          // Keeps the source contact on the row so that callers can reach the full contact.
          data.Contact = contact;
          objects.Add(data);
        }
      }

      return objects.ToArray();
    }

    public ObjectData[] Load(NodeData nodeData, OID restrictUserGroup)
    {
      NodeType nodeType = nodeData.DataType; 
      switch (nodeType)
      {
        case NodeType.Department:
          return this._GetDepartmentUsersAndSubdepartments(nodeData.ID, restrictUserGroup);
        case NodeType.DepartmentDictionary:
          return this._GetTopLevelDepartments(restrictUserGroup);
        case NodeType.DepartmentHeadsDictionary:
          return this._GetDepartmentHeads(restrictUserGroup);
        case NodeType.DistributionGroupEDMSDictionary:
          return this._GetEDMSMailListGroups(restrictUserGroup);
        case NodeType.SearchResults:
          return this._EmptySearchResults();
        case NodeType.SpecialExecutorsDictionary:
          return this._GetSpecialExecutors(restrictUserGroup);
        case NodeType.Favorites:
          return this._GetFavorites(restrictUserGroup);
        case NodeType.ContactFolder:
          // Contact folders use the node's own ID as the folder, and restrictUserGroup does not
          // apply to them.
          return this._GetContacts(nodeData.ID);
        default:
          throw new NotSupportedException(nodeType.ToString());
      }
    }

    private static readonly ObjectData[] _EMPTY_OBJECT_DATA = new ObjectData[0];

    private IDepartmentCache _DepartmentCache;

  }
}
