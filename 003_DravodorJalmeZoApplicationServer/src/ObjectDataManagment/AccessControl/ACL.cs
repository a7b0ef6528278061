namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	  using Ch.Elca.Iiop.Idl;
	  using FD;
	  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	  using DS;
	  
	  /// <summary> HelperInterface: IManager </summary>
	  [System.Runtime.InteropServices.ComVisibleAttribute(true)]
	  public interface IManager {  
	    /// <summary> Proxied method: GetInheritance </summary>
	    bool GetInheritance(OID objectOID); /// <summary> Proxied method: ChangeInheritance </summary>
	    /// <summary>
	    /// InheritanceModificationFlags is a plain enum, not a [Flags] one. Pass exactly one of
	    /// Set, Reset or ResetAndCopy.
	    /// </summary>
	    bool ChangeInheritance(OID objectOID, InheritanceModificationFlags modification);
	    /// <summary> Proxied method: GetOwner </summary>
	    OID GetOwner(OID objectOID); /// <summary> Proxied method: SetOwner </summary>
	    void SetOwner(OID objectOID, OID ownerOID);
	    /// <summary> Proxied method: GetParent </summary>
	    OID GetParent(OID objectOID); /// <summary> Proxied method: GetParents </summary>
	    OID[] GetParents(OID[] objectOIDs); /// <summary> Proxied method: SetParent </summary>
	    bool SetParent(OID objectOID, OID newParentOID);
	    /// <summary> Proxied method: GetGroups </summary>
	    OID[] GetGroups(OID objectOID); /// <summary> Proxied method: GetInheritedGroups </summary>
	    OID[] GetInheritedGroups(OID objectOID); /// <summary> Proxied method: GetEffectiveGroups </summary>
	    OID[] GetEffectiveGroups(OID objectOID);
	    /// <summary> Proxied method: GetUsers </summary>
	    OID[] GetUsers(OID objectOID); /// <summary> Proxied method: GetInheritedUsers </summary>
	    OID[] GetInheritedUsers(OID objectOID); /// <summary> Proxied method: GetEffectiveUsers </summary>
	    OID[] GetEffectiveUsers(OID objectOID);
	    /// <summary> Proxied method: GetActors </summary>
	    OID[] GetActors(OID objectOID); /// <summary> Proxied method: GetInheritedActors </summary>
	    OID[] GetInheritedActors(OID objectOID); /// <summary> Proxied method: GetEffectiveActors </summary>
	    OID[] GetEffectiveActors(OID objectOID);
	    /// <summary> Proxied method: GetACLs </summary>
	    ACL[] GetACLs(OID objectOID, params OID[] actorOIDs); /// <summary> Proxied method: GetACL </summary>
	    ACL GetACL(OID objectOID, OID actorOID); /// <summary> Proxied method: GetInheritedACLs </summary>
	    ACL[] GetInheritedACLs(OID objectOID, params OID[] actorOIDs); /// <summary> Proxied method: GetInheritedACL </summary>
	    ACL GetInheritedACL(OID objectOID, OID actorOID); /// <summary> Proxied method: GetEffectiveACLs </summary>
	    /// <summary>
	    /// This overload and the ACL[][] GetEffectiveACLs below differ only in the first parameter
	    /// type (OID vs OID[]). Passing an OID[] selects the batch form, which returns one ACL[]
	    /// per object.
	    /// </summary>
	    ACL[] GetEffectiveACLs(OID objectOID, params OID[] actorOIDs);
	    /// <summary> Proxied method: ResetACLs </summary>
	    bool[] ResetACLs(OID objectOID, OID[] actorOIDs, ACL[] acls); /// <summary> Proxied method: SetACLs </summary>
	    /// <summary>
	    /// actorOIDs, acls and aclFieldsMasks are separate arrays with no pairing type, so they
	    /// must be built in the same order and length.
	    /// </summary>
	    bool[] SetACLs(OID objectOID, OID[] actorOIDs, ACL[] acls, ACL.Fields[] aclFieldsMasks); /// <summary> Proxied method: SetACL </summary>
	    /// <summary>
	    /// aclFieldsMask selects which ACL fields are written. A field outside the mask is not part
	    /// of the request.
	    /// </summary>
	    void SetACL(OID objectOID, OID actorOID, ACL acl, ACL.Fields aclFieldsMask);
	    /// <summary> Proxied method: RemoveActors </summary>
	    bool[] RemoveActors(OID objectOID, params OID[] contentOIDs); /// <summary> Proxied method: RemoveActor </summary>
	    void RemoveActor(OID objectOID, OID actorOID);
	    /// <summary> Proxied method: GetDelegatees </summary>
	    OID[] GetDelegatees(OID objectOID, OID delegatorOID); /// <summary> Proxied method: RemoveDelegatees </summary>
	    bool[] RemoveDelegatees(OID objectOID, OID delegatorOID, params OID[] delegateeToRemoveOIDs); /// <summary> Proxied method: RemoveDelegatee </summary>
	    void RemoveDelegatee(OID objectOID, OID delegatorOID, OID delegateeOID); /// <summary> Proxied method: GetDelegators </summary>
	    OID[] GetDelegators(OID objectOID, OID delegateeOID); /// <summary> Proxied method: GetAllDelegators </summary>
	    OID[] GetAllDelegators(OID objectOID); /// <summary> Proxied method: GetAllDelegatees </summary>
	    OID[] GetAllDelegatees(OID objectOID);
	    /// <summary> Proxied method: GetDelegatedACLs </summary>
	    ACL[] GetDelegatedACLs(OID objectOID, OID[] delegatorOID, OID delegateeOID); /// <summary> Proxied method: GetDelegatedACL </summary>
	    ACL GetDelegatedACL(OID objectOID, OID delegatorOID, OID delegateeOID); /// <summary> Proxied method: SetDelegatedACL </summary>
	    void SetDelegatedACL(OID objectOID, OID delegatorOID, OID delegateeOID, ACL infoACL);
	    /// <summary> Proxied method: CanReadObjects </summary>
	    bool[] CanReadObjects(OID userOID, params OID[] objectIDs); /// <summary> Proxied method: CanUsersReadObjects </summary>
	    /// <summary>
	    /// This returns a two-level bool array for userOIDs × objectOIDs. The order of both input
	    /// arrays determines how the result is indexed.
	    /// </summary>
	    bool[][] CanUsersReadObjects(OID[] userOIDs, OID[] objectOIDs); /// <summary> Proxied method: CanIReadObjects </summary>
	    bool[] CanIReadObjects(params OID[] objectIDs);
	    /// <summary> Proxied method: CanDeleteObjects </summary>
	    bool[] CanDeleteObjects(OID userOID, params OID[] objectIDs); /// <summary> Proxied method: CanIDeleteObjects </summary>
	    bool[] CanIDeleteObjects(params OID[] objectIDs);
	    /// <summary> Proxied method: CanModifyObjects </summary>
	    bool[] CanModifyObjects(OID userOID, params OID[] objectIDs); /// <summary> Proxied method: CanIModifyObjects </summary>
	    bool[] CanIModifyObjects(params OID[] objectIDs);
	    /// <summary> Proxied method: CanModifyAccessRights </summary>
	    bool[] CanModifyAccessRights(OID userOID, params OID[] objectIDs); /// <summary> Proxied method: CanIModifyAccessRights </summary>
	    bool[] CanIModifyAccessRights(params OID[] objectIDs);
	    /// <summary> Proxied method: GetReadAllowedUsers </summary>
	    OID[] GetReadAllowedUsers(OID oid);
	    /// <summary> Proxied method: GetEffectiveACLs </summary>
	    ACL[][] GetEffectiveACLs(OID[] objectOIDs, params OID[] actorOIDs);
	  }

	  
	  [System.Runtime.InteropServices.ComVisibleAttribute(true)]
	  public enum InheritanceModificationFlags {
	    /// <summary>
	    /// Reset is 0, so default(InheritanceModificationFlags) means Reset, not "no change".
	    /// </summary>
	    Set = 1,
	    Reset = 0,
	    ResetAndCopy = 2
	  }
	  

	  [System.Runtime.InteropServices.ComVisibleAttribute(true)]
	  public enum PermissionState {
	    /// <summary>
	    /// Unspecified is 0 and is the default value. It is distinct from Denied (2).
	    /// </summary>
	    Allowed = 1,
	    Denied = 2,
	    Unspecified = 0
	  }
	  
}
