/*
 * Declares the remote contract for an object's access-control data: its owner, its parent object,
 * the users and groups that have entries, and the rights each one holds or has delegated. A caller
 * reads the OID lists (ParticipatingUsers, ParticipatingGroups, Delegators, DelegateesUsers,
 * DelegateesGroups) to find agents. It then passes one agent's OID to GetACL or GetDelegatedACL
 * and writes changes back with SetACL or SetDelegatedACL. The attributes fix the IDL names,
 * sequence shapes and user exceptions that IIOP.NET uses to marshal each call.
 */
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop;
using omg.org.CORBA;

namespace DS {
#region Interface
#region IDL-to-C# Adapter
    /// <summary>
    /// The repository ID string ties this C# type to IDL:DS/IACLObject:1.0. Peers match on that
    /// exact text, so editing it breaks interoperation.
    /// </summary>
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    [RepositoryIDAttribute("IDL:DS/IACLObject:1.0")] 
    public interface IACLObject : Ch.Elca.Iiop.Idl.IIdlEntity {
        /// <summary>
        /// OwnerOID is a read-write IDL attribute. Its getter and setter travel as two separate
        /// remote operations, _get_OwnerOID and _set_OwnerOID.
        /// </summary>
        [FromIdlNameAttribute("OwnerOID")]
        DS.OID OwnerOID
        {
            [FromIdlNameAttribute("_get_OwnerOID")]
            get;
            [FromIdlNameAttribute("_set_OwnerOID")]
            set;
        }

        [FromIdlNameAttribute("ParentObjectOID")]
        DS.OID ParentObjectOID
        {
            [FromIdlNameAttribute("_get_ParentObjectOID")]
            get;
            [FromIdlNameAttribute("_set_ParentObjectOID")]
            set;
        }

        /// <summary>
        /// ACLInherited has no setter, so it maps to a readonly IDL attribute and no _set_
        /// operation exists for it.
        /// </summary>
        [FromIdlNameAttribute("ACLInherited")]
        bool ACLInherited
        {
            [FromIdlNameAttribute("_get_ACLInherited")]
            get;
        }


        [FromIdlNameAttribute("ACLInheritedReset")]
        void ACLInheritedReset(
    DS.IACLObject_package.ACLInheritedResetEnum ResetFlag);


        /// <summary>
        /// IdlSequence(0) marks the array as an unbounded IDL sequence. An empty array is a valid
        /// zero-length sequence.
        /// </summary>
        [FromIdlNameAttribute("ParticipatingGroups")]
        [IdlSequence(0)]
        DS.OID[] ParticipatingGroups
        {
            [FromIdlNameAttribute("_get_ParticipatingGroups")]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("ParticipatingUsers")]
        [IdlSequence(0)]
        DS.OID[] ParticipatingUsers
        {
            [FromIdlNameAttribute("_get_ParticipatingUsers")]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("Delegators")]
        [IdlSequence(0)]
        DS.OID[] Delegators
        {
            [FromIdlNameAttribute("_get_Delegators")]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("DelegateesGroups")]
        [IdlSequence(0)]
        DS.OID[] DelegateesGroups
        {
            [FromIdlNameAttribute("_get_DelegateesGroups")]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("DelegateesUsers")]
        [IdlSequence(0)]
        DS.OID[] DelegateesUsers
        {
            [FromIdlNameAttribute("_get_DelegateesUsers")]
            [return: IdlSequence(0)]
            get;
        }

        [FromIdlNameAttribute("RemoveParticipatingUser")]
        [ThrowsIdlException(typeof(DS.AccessDenied))]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void RemoveParticipatingUser(
    DS.OID oidUser);


        [FromIdlNameAttribute("RemoveParticipatingGroup")]
        [ThrowsIdlException(typeof(DS.AccessDenied))]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void RemoveParticipatingGroup(
    DS.OID oidGroup);


        /// <summary>
        /// The delegatee comes first and the delegator second. This is the reverse of
        /// GetDelegatedACL and SetDelegatedACL, which take the delegator first, so swapping the
        /// arguments names a different pair.
        /// </summary>
        [FromIdlNameAttribute("RemoveDelegatee")]
        [ThrowsIdlException(typeof(DS.AccessDenied))]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void RemoveDelegatee(
    DS.OID oidDelegatee, 
    DS.OID oidDelegator);


        /// <summary>
        /// AllowedRights and DeniedRights are IDL out parameters. The server fills both, and
        /// nothing the caller holds in them is sent. A DS.AccessDenied or DS.InvalidParameter reply
        /// is raised to the caller as that exception type.
        /// </summary>
        [FromIdlNameAttribute("GetACL")]
        [ThrowsIdlException(typeof(DS.AccessDenied))]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void GetACL(
    DS.OID oidAgent, 
    bool RetrieveOnlyInherited, 
    [IdlSequence(0)]out  DS.ACLAccessInfo[] AllowedRights, 
    [IdlSequence(0)]out  DS.ACLAccessInfo[] DeniedRights);


        /// <summary>
        /// Replaces one agent's allowed and denied lists in a single call. These are the same two
        /// lists that GetACL returns separately.
        /// </summary>
        [FromIdlNameAttribute("SetACL")]
        [ThrowsIdlException(typeof(DS.AccessDenied))]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void SetACL(
    DS.OID oidAgent, 
    [IdlSequence(0)]DS.ACLAccessInfo[] AllowedRights, 
    [IdlSequence(0)]DS.ACLAccessInfo[] DeniedRights);


        /// <summary>
        /// RetrieveOnlyInherited plays the same role here as in GetACL, but only one out list of
        /// delegated rights comes back.
        /// </summary>
        [FromIdlNameAttribute("GetDelegatedACL")]
        [ThrowsIdlException(typeof(DS.AccessDenied))]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void GetDelegatedACL(
    DS.OID oidDelegator, 
    DS.OID oidDelegatee, 
    bool RetrieveOnlyInherited, 
    [IdlSequence(0)]out  DS.ACLAccessInfo[] DelegatedRights);


        [FromIdlNameAttribute("SetDelegatedACL")]
        [ThrowsIdlException(typeof(DS.AccessDenied))]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void SetDelegatedACL(
    DS.OID oidDelegator, 
    DS.OID oidDelegatee, 
    [IdlSequence(0)]DS.ACLAccessInfo[] DelegatedRights);

    }
#endregion IDL-to-C# Adapter
#endregion Interface
}
