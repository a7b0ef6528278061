/*
 * Wraps another access-control manager so that each call on the AC.IManager interface is passed on
 * unchanged, while its name and arguments are reported to an IFunctionStats object. Each method
 * builds a new list of strings and passes its arguments to ArgumentLogger.Log with that list. It
 * then calls _Stats.DoStat with a name of the form "Obj.Access.<method>". Methods from
 * GetInheritance through SetACL hand the forwarded call to DoStat as a lambda and read the result
 * back from a captured local. Methods from RemoveActors onward call DoStat with only the name and
 * list, then call the wrapped manager themselves after DoStat returns. The only shared state is
 * the two fields set in the constructor.
 */
using System;
using System.Collections.Generic;

using AC = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Logging;

namespace Dravodor.JalmeZo.Client.Performance
{
    /// <summary>
    /// Implements the same interface it wraps, so an instance can be passed anywhere an AC.IManager
    /// is expected, and callers see the inner manager's results.
    /// </summary>
    public class ObjectDataManagerAccessControlManagerStub : AC.IManager
    {
        /// <summary>
        /// Inner manager that receives every call; results and exceptions come from it.
        /// </summary>
        private AC.IManager _Manager;
        /// <summary>
        /// Sink for the per-call name and parameter list; the constructor guarantees it is not
        /// null.
        /// </summary>
        private IFunctionStats _Stats;

        /// <summary>
        /// Only stats is checked here. A null manager is stored as is and fails with a
        /// NullReferenceException at the first forwarded call, not at construction.
        /// </summary>
        public ObjectDataManagerAccessControlManagerStub(AC.IManager manager, IFunctionStats stats)
        {
            _Manager = manager;
            _Stats = stats ?? throw new ArgumentNullException(nameof(stats));
        }

        #region AccessControl.IManager Members

        /// <summary>
        /// Read-only query, forwarded through DoStat with a single logged argument; the pattern
        /// here is repeated by the other lambda-based getters below.
        /// </summary>
        public bool GetInheritance(DS.OID objectOID)
        {
            // A new list per call, so parameters from concurrent or successive calls are never
            // mixed in one list.
            var parameters = new List<string>();

            // The name string passed alongside the value is what labels it in the recorded
            // parameters; it matches the C# parameter name.
            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            // The local must be assigned before the lambda can capture it, because assignments
            // inside a lambda do not count for definite assignment. It is also the value returned
            // if the callback never runs: here that is false.
            bool result = false;

            // The inner call runs inside the lambda, so its return value reaches this method only
            // through the captured result local. If _Manager throws, the exception goes into
            // DoStat, which decides whether it reaches the caller.
            _Stats.DoStat("Obj.Access.GetInheritance", parameters, () => result = _Manager.GetInheritance(objectOID));

            // Returns whatever the lambda last stored, which is the inner manager's answer once
            // DoStat has invoked the callback.
            return result;
        }

        /// <summary>
        /// Unlike most setters here, the modification flags are passed to the logger as well, so
        /// they appear in the recorded parameters.
        /// </summary>
        public bool ChangeInheritance(DS.OID objectOID, AC.InheritanceModificationFlags modification)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(modification, "modification", parameters);

            bool result = false;

            // The captured objectOID and modification are passed through untouched; this wrapper
            // never alters arguments.
            _Stats.DoStat("Obj.Access.ChangeInheritance", parameters, () => result = _Manager.ChangeInheritance(objectOID, modification));

            return result;
        }

        /// <summary>
        /// OID results start at default(DS.OID). That is the value returned when the callback does
        /// not run.
        /// </summary>
        public DS.OID GetOwner(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID result = default;

            _Stats.DoStat("Obj.Access.GetOwner", parameters, () => result = _Manager.GetOwner(objectOID));

            return result;
        }

        /// <summary>
        /// Void calls still use a lambda, but nothing is captured for return.
        /// </summary>
        public void SetOwner(DS.OID objectOID, DS.OID ownerOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(ownerOID, "ownerOID", parameters);

            _Stats.DoStat("Obj.Access.SetOwner", parameters, () => _Manager.SetOwner(objectOID, ownerOID));
        }

        public DS.OID GetParent(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID result = default;

            _Stats.DoStat("Obj.Access.GetParent", parameters, () => result = _Manager.GetParent(objectOID));

            return result;
        }

        /// <summary>
        /// The array is logged and forwarded as the same reference. A null or empty objectOIDs
        /// reaches the inner manager unchanged.
        /// </summary>
        public DS.OID[] GetParents(DS.OID[] objectOIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOIDs, "objectOIDs", parameters);

            // Array results start as null, so a caller can get null back if DoStat skips the
            // callback.
            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetParents", parameters, () => result = _Manager.GetParents(objectOIDs));

            return result;
        }

        /// <summary>
        /// Both OIDs are logged in argument order, object first, then the new parent.
        /// </summary>
        public bool SetParent(DS.OID objectOID, DS.OID newParentOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(newParentOID, "newParentOID", parameters);

            bool result = false;

            _Stats.DoStat("Obj.Access.SetParent", parameters, () => result = _Manager.SetParent(objectOID, newParentOID));

            return result;
        }

        /// <summary>
        /// The Get*Groups, Get*Users and Get*Actors methods below differ only in the inner method
        /// called and the stat name. Each takes one OID and returns the inner array as is.
        /// </summary>
        public DS.OID[] GetGroups(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetGroups", parameters, () => result = _Manager.GetGroups(objectOID));

            return result;
        }

        public DS.OID[] GetInheritedGroups(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetInheritedGroups", parameters, () => result = _Manager.GetInheritedGroups(objectOID));

            return result;
        }

        public DS.OID[] GetEffectiveGroups(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetEffectiveGroups", parameters, () => result = _Manager.GetEffectiveGroups(objectOID));

            return result;
        }

        public DS.OID[] GetUsers(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetUsers", parameters, () => result = _Manager.GetUsers(objectOID));

            return result;
        }

        public DS.OID[] GetInheritedUsers(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetInheritedUsers", parameters, () => result = _Manager.GetInheritedUsers(objectOID));

            return result;
        }

        public DS.OID[] GetEffectiveUsers(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetEffectiveUsers", parameters, () => result = _Manager.GetEffectiveUsers(objectOID));

            return result;
        }

        public DS.OID[] GetActors(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetActors", parameters, () => result = _Manager.GetActors(objectOID));

            return result;
        }

        public DS.OID[] GetInheritedActors(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetInheritedActors", parameters, () => result = _Manager.GetInheritedActors(objectOID));

            return result;
        }

        public DS.OID[] GetEffectiveActors(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            DS.OID[] result = null;

            _Stats.DoStat("Obj.Access.GetEffectiveActors", parameters, () => result = _Manager.GetEffectiveActors(objectOID));

            return result;
        }

        /// <summary>
        /// With params, a call that lists no actors gives an empty actorOIDs array rather than
        /// null. An explicit null is still forwarded as null.
        /// </summary>
        public AC.ACL[] GetACLs(DS.OID objectOID, params DS.OID[] actorOIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOIDs, "actorOIDs", parameters);

            AC.ACL[] result = null;

            _Stats.DoStat("Obj.Access.GetACLs", parameters, () => result = _Manager.GetACLs(objectOID, actorOIDs));

            return result;
        }

        /// <summary>
        /// ACL results start at default(AC.ACL), which is what the method returns if the callback
        /// does not run.
        /// </summary>
        public AC.ACL GetACL(DS.OID objectOID, DS.OID actorOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOID, "actorOID", parameters);

            AC.ACL result = default;

            _Stats.DoStat("Obj.Access.GetACL", parameters, () => result = _Manager.GetACL(objectOID, actorOID));

            return result;
        }

        /// <summary>
        /// Same shape as GetACLs: object OID plus a params list of actors, both logged.
        /// </summary>
        public AC.ACL[] GetInheritedACLs(DS.OID objectOID, params DS.OID[] actorOIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOIDs, "actorOIDs", parameters);

            AC.ACL[] result = null;

            _Stats.DoStat("Obj.Access.GetInheritedACLs", parameters, () => result = _Manager.GetInheritedACLs(objectOID, actorOIDs));

            return result;
        }

        public AC.ACL GetInheritedACL(DS.OID objectOID, DS.OID actorOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOID, "actorOID", parameters);

            AC.ACL result = default;

            _Stats.DoStat("Obj.Access.GetInheritedACL", parameters, () => result = _Manager.GetInheritedACL(objectOID, actorOID));

            return result;
        }

        /// <summary>
        /// Shares its stat name with the two-dimensional overload near the end, so the name alone
        /// does not tell the two overloads apart.
        /// </summary>
        public AC.ACL[] GetEffectiveACLs(DS.OID objectOID, params DS.OID[] actorOIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOIDs, "actorOIDs", parameters);

            AC.ACL[] result = null;

            _Stats.DoStat("Obj.Access.GetEffectiveACLs", parameters, () => result = _Manager.GetEffectiveACLs(objectOID, actorOIDs));

            return result;
        }

        /// <summary>
        /// Only objectOID and actorOIDs go to the logger; the acls array is forwarded without being
        /// recorded.
        /// </summary>
        public bool[] ResetACLs(DS.OID objectOID, DS.OID[] actorOIDs, AC.ACL[] acls)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOIDs, "actorOIDs", parameters);

            bool[] result = null;

            _Stats.DoStat("Obj.Access.ResetACLs", parameters, () => result = _Manager.ResetACLs(objectOID, actorOIDs, acls));

            return result;
        }

        /// <summary>
        /// The acls and aclFieldsMasks arrays are forwarded but not logged, so the recorded
        /// parameters show only the object and actor OIDs.
        /// </summary>
        public bool[] SetACLs(DS.OID objectOID, DS.OID[] actorOIDs, AC.ACL[] acls, AC.ACL.Fields[] aclFieldsMasks)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOIDs, "actorOIDs", parameters);

            bool[] result = null;

            _Stats.DoStat("Obj.Access.SetACLs", parameters, () => result = _Manager.SetACLs(objectOID, actorOIDs, acls, aclFieldsMasks));

            return result;
        }

        /// <summary>
        /// As in SetACLs, the ACL value and its field mask are forwarded but not logged.
        /// </summary>
        public void SetACL(DS.OID objectOID, DS.OID actorOID, AC.ACL acl, AC.ACL.Fields aclFieldsMask)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOID, "actorOID", parameters);

            _Stats.DoStat("Obj.Access.SetACL", parameters, () => _Manager.SetACL(objectOID, actorOID, acl, aclFieldsMask));
        }

        /// <summary>
        /// From here on DoStat gets no callback. The inner call runs after DoStat returns, and any
        /// exception from _Manager propagates straight to the caller.
        /// </summary>
        public bool[] RemoveActors(DS.OID objectOID, params DS.OID[] contentOIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(contentOIDs, "contentOIDs", parameters);

            // Called before the forwarded operation, so the stat is reported even if the inner
            // call then throws.
            _Stats.DoStat("Obj.Access.RemoveActors", parameters);

            // The inner array is returned directly, with no captured local and no default value.
            return _Manager.RemoveActors(objectOID, contentOIDs);
        }

        /// <summary>
        /// Void variant of the direct pattern: report first, then forward.
        /// </summary>
        public void RemoveActor(DS.OID objectOID, DS.OID actorOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(actorOID, "actorOID", parameters);

            _Stats.DoStat("Obj.Access.RemoveActor", parameters);

            _Manager.RemoveActor(objectOID, actorOID);
        }

        /// <summary>
        /// Logs the object and delegator OIDs, then returns the inner manager's delegatee array
        /// unchanged.
        /// </summary>
        public DS.OID[] GetDelegatees(DS.OID objectOID, DS.OID delegatorOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(delegatorOID, "delegatorOID", parameters);

            _Stats.DoStat("Obj.Access.GetDelegatees", parameters);

            return _Manager.GetDelegatees(objectOID, delegatorOID);
        }

        /// <summary>
        /// Three arguments are logged in order: object, delegator, then the params array of
        /// delegatees to remove.
        /// </summary>
        public bool[] RemoveDelegatees(DS.OID objectOID, DS.OID delegatorOID, params DS.OID[] delegateeToRemoveOIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(delegatorOID, "delegatorOID", parameters);
            ArgumentLogger.Log(delegateeToRemoveOIDs, "delegateeToRemoveOIDs", parameters);

            _Stats.DoStat("Obj.Access.RemoveDelegatees", parameters);

            return _Manager.RemoveDelegatees(objectOID, delegatorOID, delegateeToRemoveOIDs);
        }

        /// <summary>
        /// Every OID argument is logged, then the removal is forwarded.
        /// </summary>
        public void RemoveDelegatee(DS.OID objectOID, DS.OID delegatorOID, DS.OID delegateeOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(delegatorOID, "delegatorOID", parameters);
            ArgumentLogger.Log(delegateeOID, "delegateeOID", parameters);

            _Stats.DoStat("Obj.Access.RemoveDelegatee", parameters);

            _Manager.RemoveDelegatee(objectOID, delegatorOID, delegateeOID);
        }

        /// <summary>
        /// Mirrors GetDelegatees, with the delegatee as the second logged OID.
        /// </summary>
        public DS.OID[] GetDelegators(DS.OID objectOID, DS.OID delegateeOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(delegateeOID, "delegateeOID", parameters);

            _Stats.DoStat("Obj.Access.GetDelegators", parameters);

            return _Manager.GetDelegators(objectOID, delegateeOID);
        }

        /// <summary>
        /// Only the object OID is logged; the result comes straight from the inner manager.
        /// </summary>
        public DS.OID[] GetAllDelegators(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            _Stats.DoStat("Obj.Access.GetAllDelegators", parameters);

            return _Manager.GetAllDelegators(objectOID);
        }

        public DS.OID[] GetAllDelegatees(DS.OID objectOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);

            _Stats.DoStat("Obj.Access.GetAllDelegatees", parameters);

            return _Manager.GetAllDelegatees(objectOID);
        }

        /// <summary>
        /// The delegatorOID parameter is an array despite its singular name. It is logged and
        /// forwarded as one array value.
        /// </summary>
        public AC.ACL[] GetDelegatedACLs(DS.OID objectOID, DS.OID[] delegatorOID, DS.OID delegateeOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(delegatorOID, "delegatorOID", parameters);
            ArgumentLogger.Log(delegateeOID, "delegateeOID", parameters);

            _Stats.DoStat("Obj.Access.GetDelegatedACLs", parameters);

            return _Manager.GetDelegatedACLs(objectOID, delegatorOID, delegateeOID);
        }

        /// <summary>
        /// Single-delegator form of the previous method; all three OIDs are logged.
        /// </summary>
        public AC.ACL GetDelegatedACL(DS.OID objectOID, DS.OID delegatorOID, DS.OID delegateeOID)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(delegatorOID, "delegatorOID", parameters);
            ArgumentLogger.Log(delegateeOID, "delegateeOID", parameters);

            _Stats.DoStat("Obj.Access.GetDelegatedACL", parameters);

            return _Manager.GetDelegatedACL(objectOID, delegatorOID, delegateeOID);
        }

        /// <summary>
        /// The infoACL value is forwarded but not logged, matching the other ACL setters.
        /// </summary>
        public void SetDelegatedACL(DS.OID objectOID, DS.OID delegatorOID, DS.OID delegateeOID, AC.ACL infoACL)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOID, "objectOID", parameters);
            ArgumentLogger.Log(delegatorOID, "delegatorOID", parameters);
            ArgumentLogger.Log(delegateeOID, "delegateeOID", parameters);

            _Stats.DoStat("Obj.Access.SetDelegatedACL", parameters);

            // Runs after DoStat has returned, so the stat call never sees this write or its
            // exceptions.
            _Manager.SetDelegatedACL(objectOID, delegatorOID, delegateeOID, infoACL);
        }

        /// <summary>
        /// The user and object list are logged separately. The returned flags come unchanged from
        /// the inner manager.
        /// </summary>
        public bool[] CanReadObjects(DS.OID userOID, params DS.OID[] objectIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(userOID, "userOID", parameters);
            ArgumentLogger.Log(objectIDs, "objectIDs", parameters);

            _Stats.DoStat("Obj.Access.CanReadObjects", parameters);

            return _Manager.CanReadObjects(userOID, objectIDs);
        }

        /// <summary>
        /// Both arrays are logged whole and forwarded; the jagged result is returned as the inner
        /// manager built it.
        /// </summary>
        public bool[][] CanUsersReadObjects(DS.OID[] userOIDs, DS.OID[] objectOIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(userOIDs, "userOIDs", parameters);
            ArgumentLogger.Log(objectOIDs, "objectOIDs", parameters);

            _Stats.DoStat("Obj.Access.CanUsersReadObjects", parameters);

            return _Manager.CanUsersReadObjects(userOIDs, objectOIDs);
        }

        /// <summary>
        /// The CanI* variants take no user argument, so only the object list is logged.
        /// </summary>
        public bool[] CanIReadObjects(params DS.OID[] objectIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectIDs, "objectIDs", parameters);

            _Stats.DoStat("Obj.Access.CanIReadObjects", parameters);

            return _Manager.CanIReadObjects(objectIDs);
        }

        /// <summary>
        /// Same shape as CanReadObjects, with its own stat name.
        /// </summary>
        public bool[] CanDeleteObjects(DS.OID userOID, params DS.OID[] objectIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(userOID, "userOID", parameters);
            ArgumentLogger.Log(objectIDs, "objectIDs", parameters);

            _Stats.DoStat("Obj.Access.CanDeleteObjects", parameters);

            return _Manager.CanDeleteObjects(userOID, objectIDs);
        }

        /// <summary>
        /// Logs only the object list, like the other CanI* methods.
        /// </summary>
        public bool[] CanIDeleteObjects(params DS.OID[] objectIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectIDs, "objectIDs", parameters);

            _Stats.DoStat("Obj.Access.CanIDeleteObjects", parameters);

            return _Manager.CanIDeleteObjects(objectIDs);
        }

        /// <summary>
        /// User plus object list, logged in argument order.
        /// </summary>
        public bool[] CanModifyObjects(DS.OID userOID, params DS.OID[] objectIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(userOID, "userOID", parameters);
            ArgumentLogger.Log(objectIDs, "objectIDs", parameters);

            _Stats.DoStat("Obj.Access.CanModifyObjects", parameters);

            return _Manager.CanModifyObjects(userOID, objectIDs);
        }

        /// <summary>
        /// Object list only; forwarded after DoStat returns.
        /// </summary>
        public bool[] CanIModifyObjects(params DS.OID[] objectIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectIDs, "objectIDs", parameters);

            _Stats.DoStat("Obj.Access.CanIModifyObjects", parameters);

            return _Manager.CanIModifyObjects(objectIDs);
        }

        /// <summary>
        /// Same pattern as the other per-user Can* checks.
        /// </summary>
        public bool[] CanModifyAccessRights(DS.OID userOID, params DS.OID[] objectIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(userOID, "userOID", parameters);
            ArgumentLogger.Log(objectIDs, "objectIDs", parameters);

            _Stats.DoStat("Obj.Access.CanModifyAccessRights", parameters);

            return _Manager.CanModifyAccessRights(userOID, objectIDs);
        }

        /// <summary>
        /// Object list only; the result comes straight from the inner manager.
        /// </summary>
        public bool[] CanIModifyAccessRights(params DS.OID[] objectIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectIDs, "objectIDs", parameters);

            _Stats.DoStat("Obj.Access.CanIModifyAccessRights", parameters);

            return _Manager.CanIModifyAccessRights(objectIDs);
        }

        /// <summary>
        /// The argument is logged under the name "oid", matching its parameter name rather than the
        /// "objectOID" used elsewhere.
        /// </summary>
        public DS.OID[] GetReadAllowedUsers(DS.OID oid)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(oid, "oid", parameters);

            _Stats.DoStat("Obj.Access.GetReadAllowedUsers", parameters);

            return _Manager.GetReadAllowedUsers(oid);
        }

        /// <summary>
        /// Two-dimensional overload of GetEffectiveACLs, taking many objects and many actors.
        /// </summary>
        public AC.ACL[][] GetEffectiveACLs(DS.OID[] objectOIDs, params DS.OID[] actorOIDs)
        {
            var parameters = new List<string>();

            ArgumentLogger.Log(objectOIDs, "objectOIDs", parameters);
            ArgumentLogger.Log(actorOIDs, "actorOIDs", parameters);

            // Uses the same stat name as the single-object overload, so only the logged parameters
            // distinguish the two in what the sink receives.
            _Stats.DoStat("Obj.Access.GetEffectiveACLs", parameters);

            return _Manager.GetEffectiveACLs(objectOIDs, actorOIDs);
        }

        #endregion
    }
}
