/*
 * Serves a fixed set of user rows built once from search results. The constructor converts each
 * non-null UserInfo with UserDataPropsLoader, and Load ignores its arguments and returns the same
 * array every time.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas
{
  internal class ObjectDataLoaderSearchResult : IObjectDataLoader
  {  
    public ObjectDataLoaderSearchResult(UserInfo[] userInfos)
    {
      List<ObjectData> list = null;
      if (userInfos != null)
      {
        list = new List<ObjectData>(userInfos.Length);

        for (int i = 0; i < userInfos.Length; i++)
        {
          UserInfo userInfo = userInfos[i];
          if (userInfo == null)
            continue;

          CellProperty[] props = UserDataPropsLoader.GetUserDataProps(userInfo);
          ObjectData data = new ObjectData(userInfo, props);
          list.Add(data);
        }
      }
      
      // With null input, or with no non-null users, _Results stays null, so Load returns null
      // rather than an empty array. For example, [u1, null, u2] gives two rows.
      if (list != null && list.Count > 0)
        _Results = list.ToArray();
    }

    public ObjectData[] Load(NodeData nodeData, DS.OID restrictUserGroup)
    {
      return _Results;
    }

    private ObjectData[] _Results;
  }
}
