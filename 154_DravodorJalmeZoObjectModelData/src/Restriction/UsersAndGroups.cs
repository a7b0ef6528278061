/*
 * Builds a table restriction for the members of a user group by asking the session's
 * access-control group management for the group's user OIDs and turning them into one OR
 * restriction on the object OID.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.Restriction{
  public class UsersAndGroups{

    public static DS.TableRestriction GetUserGroupRestriction(DS.OID userGroup, IJalmeZoSession session) {
      DS.TableRestriction tableRestriction = new DS.TableRestriction();
      DS.OID[] userOIDs = session.AccessControlManager.GroupManagment.GetUsers(userGroup);
      // A null or empty user list takes this branch, which restricts on equality with a single
      // fixed OID instead of on a list.
      if (userOIDs == null || userOIDs.Length == 0) {
        //user was not found and userGroup is not a group, so return 0 rows
        DS.OID objectMemberOf = OID.FromString("00000004448B14D665A240FD8830780D6FA6D551");
        PropertyRestrictionHelper propertyRestrictionHelper = new PropertyRestrictionHelper(
          PropertyTags.ObjectOID, objectMemberOf, DS.relopEQ.ConstVal);
        TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(
          DS.resOR.ConstVal, new PropertyRestrictionHelper[] { propertyRestrictionHelper });
        tableRestriction = tableRestrictionHelper.GetTableRestriction();
      } else {
        // The whole user OID array goes into one multi-valued property value, and its tag type is
        // set to the multi-valued OID type, so the single EQ test carries every OID at once.
        DS.PropertyValue subQueryValue = new DS.PropertyValue();
        subQueryValue.SetMVoidVal(userOIDs);
        DS.ObjectProperty innerObjectProperty = new DS.ObjectProperty(PropertyTags.ObjectOID, subQueryValue);
        innerObjectProperty.PropertyTag.Type = DS.ptmvOID.ConstVal;
        DS.TableRestriction innerTableRestriction = new DS.TableRestriction();
        innerTableRestriction.RestrictionType = (int)DS.resOR.ConstVal;
        innerTableRestriction.Restriction = new object[] { new PropertyRestrictionHelper(
          PropertyTags.ObjectOID, innerObjectProperty , DS.relopEQ.ConstVal).GetRestriction() };
        tableRestriction = innerTableRestriction;
      }
      return tableRestriction;
    }
    
  }
}
