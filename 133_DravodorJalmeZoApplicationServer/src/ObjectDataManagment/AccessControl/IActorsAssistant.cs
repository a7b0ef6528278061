/*
 * Users-and-groups helper for access control. It checks whether users and groups exist, answers
 * membership in both directions, lists all users and groups, reloads, and validates container
 * changes for a user and an action. The *Original methods return dictionaries keyed by OID, while
 * the other group queries return OID arrays. BeginNewUserCreation and EndNewUserCreation form a
 * pair around the creation of one user.
 */
using System;
using System.Collections.Generic;



namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface IActorsAssistant
    {
        void Reload();

        bool GroupExists( DS.OID groupID );
        bool UserExists( DS.OID userOID );
        void ValidateObjectsContainerModification( DS.OID[] objectOIDs, DS.OID userOID, ObjectDataManagment.AccessControl.Extensions.ContextActionEnum action, params DS.TPropertyTag[][] containerPropertyTags );
        DS.OID[] GetGroupAllUsers( DS.OID groupID );
        Dictionary<DS.OID, Object> GetGroupUsersOriginal( DS.OID groupID );
        Dictionary<DS.OID, Object> GetUserGroupsOriginal( DS.OID userID );
        DS.OID[] GetParentGroupsForGroupOriginal( DS.OID groupID );
        DS.OID[] GetGroupAllGroup( DS.OID groupOID );
        DS.OID[] GetGroupActors( DS.OID groupID );
        DS.OID[] GetUserGroups( DS.OID userID );
        bool[] IsUserInGroups( DS.OID userID, params DS.OID[] groupIDs );

        DS.OID[] Users { get; }
        DS.OID[] Groups { get; }

        void BeginNewUserCreation( DS.OID userID );
        void EndNewUserCreation();
    }
}
