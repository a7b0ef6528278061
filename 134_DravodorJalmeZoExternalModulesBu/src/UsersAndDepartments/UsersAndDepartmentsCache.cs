/*
 * Lazily loads active employees and the department tree through the object data manager of one
 * session, and keeps them in two lists until ClearCache empties both. GetAllActiveUsers queries
 * the actors dictionary and builds a UserInfo for each returned object. GetAllDepartments first
 * makes sure users are loaded, then walks the department dictionary and, recursively, each
 * department's subdepartments, attaching the users whose department OID matches. An empty list is
 * treated as not loaded, so a result with no users or departments is fetched again on every call.
 * Each Get call returns a new array built from the list.
 */
using System.Linq;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Categories = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories;

using AccessControl       = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
  public class UsersAndDepartmentsCache : IUsersAndDepartmentsCache
  {
    private ISession                    _Session;
    /// <summary>
    /// Filled by GetAllActiveUsers; also the source GetAllDepartments filters to assign users to
    /// departments.
    /// </summary>
    private List<UserInfo>              _UserInfos        = new List<UserInfo>();
    /// <summary>
    /// Flat list of departments at every depth, top-level and nested alike.
    /// </summary>
    private List<DeparmentInfo>         _DeparmentInfos   = new List<DeparmentInfo>();

    public UsersAndDepartmentsCache(ISession session)
    {
      _Session        = session;
    }

    #region IsersAndDepartmentsCache Members

    public UserInfo[] GetAllActiveUsers()
    {
      if (_UserInfos.Count != 0)
      {
        return _UserInfos.ToArray();
      }

      // The final restriction is the AND of three parts: a NOT around category equal to the user
      // category, state equal to Active, and category equal to Employee.
      TableRestrictionHelper t_OBJECT_CATEGORY_IS_EQUAL_TO_TYPE_USER =
        new TableRestrictionHelper(
          DS.resNOT.ConstVal,
          new IRestrictionHelper[]
              {
                new PropertyRestrictionHelper(
                  ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                  Categories    .CategoryUserOID,
                  DS.relopEQ.ConstVal)
              });

      TableRestrictionHelper t_STATE_IS_EQUAL_TO_ACTIVE =
        new TableRestrictionHelper(
          DS.resProperty.ConstVal,
          new IRestrictionHelper[]
              {
                new PropertyRestrictionHelper(
                  Schema.Employee.Attributes.State.Tag,
                  Schema.EmployeeState.States.Active.OID,
                  DS.relopEQ.ConstVal)
              });

      TableRestrictionHelper t_CATEGORY_IS_EQUAL_TO_EMPLOYEE =
        new TableRestrictionHelper(
          DS.resProperty.ConstVal,
          new IRestrictionHelper[]
              {
                new PropertyRestrictionHelper(
                  ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                  Schema.Employee.Category.OID,
                  DS.relopEQ.ConstVal)
              });

      TableRestrictionHelper t_Result =
        new TableRestrictionHelper(
          DS.resAND.ConstVal,
          new IRestrictionHelper[]
              {
                t_OBJECT_CATEGORY_IS_EQUAL_TO_TYPE_USER,
                t_STATE_IS_EQUAL_TO_ACTIVE,
                t_CATEGORY_IS_EQUAL_TO_EMPLOYEE
              });

      // Only children in the actors dictionary's user container are searched.
      OID[] t_UsersOID =
          _Session.ObjectDataManager
            .GetChildren(
              new OID[] { AccessControl.Schema.Objects.ActorsDictionaryOID },
              new TPropertyTag[] { AccessControl.Schema.PropertyTags.UserContainer },
              t_Result);

      // With no matches the list stays empty, so the next call runs the query again.
      if (t_UsersOID == null || t_UsersOID.Length == 0)
      {
        return _UserInfos.ToArray();
      }

      // The five tags are requested in this order, and the loop reads them by position: 0
      // department, 1 position, 2 display name, 3 description, 4 category.
      var t_Properties = _Session.ObjectDataManager.GetProperties(t_UsersOID, new TPropertyTag[] { Department.Attributes.Department.Tag,
                                                                                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee  .Attributes.Position.Tag,
                                                                                    ObjectDataManagment.Schema.PropertyTags.DisplayName,
                                                                                    ObjectWithDescription.Attributes.Description.Tag,
                                                                                    ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID }
                                  );
      for (int i = 0; i < t_UsersOID.Length; i++)
      {
        var t_UserProperty = t_Properties[i];
        // A row is used only when slot 4 carries the category tag; each other slot is read only
        // when its tag matches, otherwise the field keeps its default of an Unspecified OID or an
        // empty string.
        if (t_UserProperty != null && t_UserProperty[4].PropertyTag.IsEquals(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
        {
          OID t_CategoryID          = t_UserProperty[4].Value.GetoidVal();
          OID t_UserDepartmentOID   = ApplicationServer.Converters.OID.Unspecified;
          if (t_UserProperty[0].PropertyTag.IsEquals(Department.Attributes.Department.Tag))
          {
            t_UserDepartmentOID   = t_Properties[i][0].Value.GetoidVal();
          }
          OID t_UserPositionOID     = ApplicationServer.Converters.OID.Unspecified;
          if (t_UserProperty[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag))
          {
            t_UserPositionOID     = t_Properties[i][1].Value.GetoidVal();
          }
          string t_UserName         = string.Empty;
          if (t_UserProperty[2].PropertyTag.IsEquals(ObjectDataManagment.Schema.PropertyTags.DisplayName))
          {
            t_UserName          = t_Properties[i][2].Value.GetstrVal();
          }
          string t_UserDescription  = string.Empty;
          if (t_UserProperty[3].PropertyTag.IsEquals(ObjectWithDescription.Attributes.Description.Tag))
          {
            t_UserDescription   = t_Properties[i][3].Value.GetstrVal();
          }
          string t_PositionName     = string.Empty;
          // Position and department names each cost one extra display-name request per user, made
          // only when the OID is set.
          if (!t_UserPositionOID.IsEmptyOrUnspecified())
          {
            t_PositionName  = _Session.ObjectDataManager.GetObjectDisplayName(t_UserPositionOID);
          }
          string t_UserDepartmentName     = string.Empty;
          if (!t_UserDepartmentOID.IsEmptyOrUnspecified())
          {
            t_UserDepartmentName      = _Session.ObjectDataManager.GetObjectDisplayName(t_UserDepartmentOID);
          }
          // Every user built here is marked online.
          UserInfo t_UserInfo       = new UserInfo(t_UsersOID[i], t_UserDepartmentOID, t_UserName, t_UserPositionOID, t_UserDescription, t_PositionName, t_UserDepartmentName, t_CategoryID, true);
          _UserInfos.Add(t_UserInfo);
        }
      }
      return _UserInfos.ToArray();
    }

    public DeparmentInfo[] GetAllDepartments()
    {
      if (_DeparmentInfos.Count != 0)
      {
        return _DeparmentInfos.ToArray();
      }
      OID[] t_DepartmentOIDs = _Session.ObjectDataManager.GetChildren(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.Departments.Tag);
      // Called for its side effect of filling _UserInfos, which the department loop filters by
      // department OID.
      GetAllActiveUsers();

      if (t_DepartmentOIDs != null && t_DepartmentOIDs.Length != 0)
      {
        // Names come back in one call and are read by the same index as the OIDs.
        string[] t_Names = _Session.ObjectDataManager.GetObjectDisplayNames(t_DepartmentOIDs);
        for (int i = 0; i < t_DepartmentOIDs.Length; i++)
        {
          // A top-level department gets its own OID in the second position, where nested ones get
          // their parent's OID.
          DeparmentInfo t_DeparmentInfo = new DeparmentInfo(t_DepartmentOIDs[i], t_DepartmentOIDs[i], t_Names[i], Department.Category.OID);
          UserInfo[] t_Infos            = _UserInfos.Where(inf => inf.UserDepartmentOID.IsEquals(t_DepartmentOIDs[i])).ToArray();
          t_DeparmentInfo.Users         = t_Infos;
          t_DeparmentInfo.Departments   = _GetDeparmentInfosRecurcive(t_DepartmentOIDs[i]);
          _DeparmentInfos.Add(t_DeparmentInfo);
        }
      }
      return _DeparmentInfos.ToArray();
    }

    #endregion IsersAndDepartmentsCache Members

    #region private methods

    /// <summary>
    /// Returns null, not an empty array, for a department without subdepartments. Each child is
    /// added to _DeparmentInfos after its own subtree, so for A with children B and C, and B with
    /// child D, the flat list ends up as D, B, C, A.
    /// </summary>
    private DeparmentInfo[] _GetDeparmentInfosRecurcive(OID parentDepartmentOID)
    {
      OID[] t_DepartmentOIDs = _Session.ObjectDataManager.GetChildren(parentDepartmentOID, Department.Attributes.Departments.Tag);
      if (t_DepartmentOIDs == null || t_DepartmentOIDs.Length == 0)
      {
        return null;
      }
      List<DeparmentInfo> t_DeparmentList = new List<DeparmentInfo>();
      string[] t_Names = _Session.ObjectDataManager.GetObjectDisplayNames(t_DepartmentOIDs);
      for (int i = 0; i < t_DepartmentOIDs.Length; i++)
      {
        DeparmentInfo t_DeparmentInfo = new DeparmentInfo(t_DepartmentOIDs[i], parentDepartmentOID, t_Names[i], Department.Category.OID);
        UserInfo[] t_Infos            = _UserInfos.Where(inf => inf.UserDepartmentOID.IsEquals(t_DepartmentOIDs[i])).ToArray();
        t_DeparmentInfo.Users         = t_Infos;
        t_DeparmentInfo.Departments   = _GetDeparmentInfosRecurcive(t_DepartmentOIDs[i]);
        _DeparmentInfos.Add(t_DeparmentInfo);
        t_DeparmentList.Add(t_DeparmentInfo);
      }
      return t_DeparmentList.ToArray();
    }

    #endregion private methods

    #region ICache Members

    /// <summary>
    /// Empties both lists, so the next Get call reloads from the session.
    /// </summary>
    public void ClearCache()
    {
      _UserInfos.Clear();
      _DeparmentInfos.Clear();
    }

    #endregion ICache Members

  }
}
