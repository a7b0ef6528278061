/*
 * Builds a table restriction for a user search that combines three conditions: membership in a
 * given group (optional), active user status (always), and a display-name match (optional). Each
 * condition is wrapped in a helper and added to a list. The list then becomes the children of one
 * top-level helper, which is cast to DS.TableRestriction. When the group has no members, the
 * method returns early with a restriction on a single fixed OID, so the active-status and
 * search-text conditions are not applied.
 */
using System.Collections.Generic;

using FRestriction = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using FschemaMO = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
namespace Dravodor.JalmeZo.ObjectModel.Data.Restriction
{
    public class UsersAndGroups
    {
        public static DS.TableRestriction GetUserGroupRestriction(DS.OID userGroup, string searchText, ApplicationServer.ISession session) 
        { 
            var restrictionList = new List<FRestriction.TableRestrictionHelper>();

            // The group condition is added only when the group OID is neither empty nor
            // unspecified; otherwise every active user is a candidate.
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(userGroup))
            {
                var users = session.AccessControlManager.GroupManagment.GetUsers(userGroup);

                // A null or zero-length member list ends the method here, before the status and
                // search conditions are built.
                if (users == null || users.Length == 0)
                {
                    var nonEmptyOid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004448B14D665A240FD8830780D6FA6D551");
                    var empty = new FRestriction.PropertyRestrictionHelper(FschemaMO.PropertyTags.ObjectOID, nonEmptyOid, DS.relopEQ.ConstVal);
                    var emptyEmploeurRestriction = new FRestriction.TableRestrictionHelper(4, new FRestriction.IRestrictionHelper[] { empty });

                    return emptyEmploeurRestriction.GetTableRestriction();
                }

                // All member OIDs are packed into one multi-value property and compared to
                // ObjectOID with equality. The property tag's type is overwritten after
                // construction instead of being taken from ObjectOID.
                var value = new DS.PropertyValue();
                value.SetMVoidVal(users);

                var oids = new DS.ObjectProperty(FschemaMO.PropertyTags.ObjectOID, value);
                oids.PropertyTag.Type = 7936;

                var mvOid = new FRestriction.PropertyRestrictionHelper(FschemaMO.PropertyTags.ObjectOID, oids, DS.relopEQ.ConstVal);
                restrictionList.Add(new FRestriction.TableRestrictionHelper(4, new FRestriction.IRestrictionHelper[] { mvOid }));
            }

            // The active-status restriction is appended on every path that reaches this point,
            // with or without a group.
            restrictionList.Add(JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeState.ACTIVE_USER_STATUS_RESTRICT);

            // Null or whitespace-only text adds nothing. Otherwise, for example, "iv" matches any
            // DisplayName that contains "iv" or "IV", because the flags combine substring search
            // with case-insensitive comparison.
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                var traceRestriction = new FRestriction.ContentRestrictionHelper(JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, searchText, DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal);
                restrictionList.Add(new FRestriction.TableRestrictionHelper(3, new FRestriction.IRestrictionHelper[] { traceRestriction }));
            }

            FRestriction.IRestrictionHelper[] fagr = restrictionList.ToArray();
            return (DS.TableRestriction)new FRestriction.TableRestrictionHelper(0, fagr);
        }
    }
}
