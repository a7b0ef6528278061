/*
 * Copies an array of user records into a new array of freshly built records that carry the same
 * nine fields. A null input gives null, an empty one gives a new empty array, and null entries
 * stay null at their index.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
  internal class UserInfoConverter
  {
    public static UserInfo[] ToUserInfo(UserInfo[] srcInfos)
    {
      if (srcInfos == null)
      {
        return null;
      }
      if (srcInfos.Length == 0)
      {
        return new UserInfo[0];
      }
      UserInfo[] t_UsersInfo = new UserInfo[srcInfos.Length];
      for (int i = 0; i < srcInfos.Length; i++)
      {
        UserInfo t_Info = srcInfos[i];
        if (t_Info != null)
        {
          UserInfo t_UserInfo = new UserInfo(t_Info.UserOID, t_Info.UserDepartmentOID, t_Info.Name, t_Info.PositionOID, t_Info.Description, t_Info.PositionName, t_Info.UserDepartmentName, t_Info.CategoryID, t_Info.UserOnline);
          t_UsersInfo[i] = t_UserInfo;
        }
      }
      return t_UsersInfo;
    }
  }
}
