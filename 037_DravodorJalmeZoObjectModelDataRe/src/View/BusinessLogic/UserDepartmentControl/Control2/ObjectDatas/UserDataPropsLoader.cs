/*
 * Builds the four standard cell properties for a user row (display name, position, department name
 * and description) under fixed keys, where "Display name" is the key that ObjectData.ToString and
 * NamesCache read.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas
{
  class UserDataPropsLoader
  {
    public static CellProperty[] GetUserDataProps(UserInfo user)
    {
      if (user == null)
        throw new ArgumentNullException("user");

      // Values are used as they are, including null, and the property order is fixed.
      return new CellProperty[]{
        new CellProperty("Display name", user.Name),
        new CellProperty("Position", user.PositionName),
        new CellProperty("Department", user.UserDepartmentName),
        new CellProperty("Description", user.Description) };
    }
  }
}
