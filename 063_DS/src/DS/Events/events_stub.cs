/*
 * Defines the payloads of the DS.Events notifications as CORBA IDL structs and one IDL union.
 * Attributes on each type give the IIOP.NET channel the repository ID to marshal it under. Most
 * types are plain value records: the constructor copies each argument into the public field of the
 * same name, and the fields hold object ids with categories, agent info and, for ACL and property
 * events, arrays of access entries or property tags. LogoffInfo is the one type with logic. It is
 * a discriminated union whose discriminator picks which overlapping member of its private
 * ValueTypes struct is valid, and its getters throw BAD_OPERATION on a mismatch. It implements
 * ISerializable so .NET serialization writes only its flag, its discriminator and the active
 * member, and UserLoggedOff embeds it next to a wide-string origin.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using omg.org.CORBA;
using Ch.Elca.Iiop.Idl;

namespace DS.Events {

/// <summary>
/// Carries both sides of a group hierarchy change, the parent group and the child group taken out
/// of it, each as agent event info.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/GroupChildGroupRemoved:1.0")]
[IdlStructAttribute]
public struct GroupChildGroupRemoved : IIdlEntity {
  public AAC.AgentEventInfo ParentGroupInfo;
  public AAC.AgentEventInfo ChildGroupInfo;

  public GroupChildGroupRemoved(AAC.AgentEventInfo ParentGroupInfo, AAC.AgentEventInfo ChildGroupInfo) {
    this.ParentGroupInfo = ParentGroupInfo;
    this.ChildGroupInfo = ChildGroupInfo;
  }
}

/// <summary>
/// Names the object whose modification completed by its id and category, the same key pair that
/// most events below carry.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/ObjectModificationFinished:1.0")]
[IdlStructAttribute]
public struct ObjectModificationFinished : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;

  public ObjectModificationFinished(OID AffectedObjectId, TValueCategory AffectedObjectCategory) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
  }
}

/// <summary>
/// IDL union keyed by UserLogoffType: one stored member at a time, chosen by the discriminator. A
/// default-constructed value has no valid branch until a setter or SetDefault runs.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[IdlUnionAttribute]
[RepositoryIDAttribute("IDL:DS/Events/LogoffInfo:1.0")]
public struct LogoffInfo : IIdlEntity, System.Runtime.Serialization.ISerializable {
  /// <summary>
  /// Zero, and so false, in a default value, which makes every getter throw until a setter or
  /// SetDefault runs. It also gates whether GetObjectData writes anything beyond this flag.
  /// </summary>
  private bool m_initalized;
  /// <summary>
  /// Selects which ValueTypes member holds data and is meaningful only while m_initalized is true.
  /// Each setter assigns it, so the last setter called decides the branch.
  /// </summary>
  private UserLogoffType m_discriminator;
  /// <summary>
  /// Shared storage for all branches. Reading a member other than the one last written yields the
  /// bytes of another member, which is why every getter checks the discriminator first.
  /// </summary>
  private LogoffInfo.ValueTypes _ValueTypes;

  public static Type s_type = typeof(LogoffInfo);

  public bool IsInitalized {
    get { return m_initalized; }
  }

  public UserLogoffType Discriminator {
    get { return m_discriminator; }
  }

  /// <summary>
  /// Lists the three discriminator values that have a member. SetDefault rejects exactly these, and
  /// GetFieldForDiscriminator, GetObjectData and the deserializing constructor branch on the same
  /// three, so a new enum case with data has to be added to all of them.
  /// </summary>
  private static object[] GetCoveredDiscrValues() {
    object[] covered = new object[3];
    covered[0] = UserLogoffType.InitiatedByUser;
    covered[1] = UserLogoffType.KickedByAnotherUser;
    covered[2] = UserLogoffType.KickedByServer;
    return covered;
  }

  /// <summary>
  /// The checks run in order: an uninitialized value fails first, then a branch mismatch, and both
  /// throw BAD_OPERATION with the same minor code and Completed_MayBe. Example: after SetReason(r)
  /// the discriminator is KickedByServer, so GetDummy throws.
  /// </summary>
  public bool GetDummy() {
    if (!m_initalized) {
      throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
    }
    if (m_discriminator != UserLogoffType.InitiatedByUser) {
      throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
    }
    return _ValueTypes.m_Dummy;
  }

  /// <summary>
  /// Marks the union initialized and switches the branch in one call, so no separate step chooses
  /// the branch. Example: SetDummy(true) followed by SetUserOID(id) leaves only GetUserOID usable,
  /// because the OID now occupies the shared storage.
  /// </summary>
  public void SetDummy(bool val) {
    m_initalized = true;
    _ValueTypes.m_Dummy = val;
    m_discriminator = UserLogoffType.InitiatedByUser;
  }

  /// <summary>
  /// Uses the same guard as GetDummy but accepts only the KickedByAnotherUser branch.
  /// </summary>
  public OID GetUserOID() {
    if (!m_initalized) {
      throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
    }
    if (m_discriminator != UserLogoffType.KickedByAnotherUser) {
      throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
    }
    return _ValueTypes.m_UserOID;
  }

  /// <summary>
  /// Writes at offset 0 over whatever member was stored before.
  /// </summary>
  public void SetUserOID(OID val) {
    m_initalized = true;
    _ValueTypes.m_UserOID = val;
    m_discriminator = UserLogoffType.KickedByAnotherUser;
  }

  /// <summary>
  /// Readable only after SetReason, or after deserializing a value whose discriminator is
  /// KickedByServer.
  /// </summary>
  public UserKickByServerReason GetReason() {
    if (!m_initalized) {
      throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
    }
    if (m_discriminator != UserLogoffType.KickedByServer) {
      throw new BAD_OPERATION(34, CompletionStatus.Completed_MayBe);
    }
    return _ValueTypes.m_Reason;
  }

  public void SetReason(UserKickByServerReason val) {
    m_initalized = true;
    _ValueTypes.m_Reason = val;
    m_discriminator = UserLogoffType.KickedByServer;
  }

  /// <summary>
  /// Handles discriminator values that have no member. The three covered values are refused with
  /// BAD_PARAM because they must arrive through their own setters, so that a member value is
  /// present. Example: SetDefault(UserLogoffType.KickedByServer) throws.
  /// </summary>
  public void SetDefault(UserLogoffType discrVal) {
    m_initalized = true;
    m_discriminator = discrVal;
    if (m_discriminator == UserLogoffType.InitiatedByUser ||
        m_discriminator == UserLogoffType.KickedByAnotherUser ||
        m_discriminator == UserLogoffType.KickedByServer) {
      throw new BAD_PARAM(34, CompletionStatus.Completed_MayBe);
    }
  }

  /// <summary>
  /// Resolves the member for a branch by field name through reflection, so these strings must match
  /// the ValueTypes field names exactly. NonPublic is needed because internal fields do not count
  /// as public to reflection. Values outside the three branches give null.
  /// </summary>
  private static FieldInfo GetFieldForDiscriminator(UserLogoffType discrVal) {
    FieldInfo field;
    switch (discrVal) {
      case UserLogoffType.InitiatedByUser:
        field = LogoffInfo.ValueTypes.s_type.GetField("m_Dummy", BindingFlags.Instance | BindingFlags.NonPublic);
        break;
      case UserLogoffType.KickedByAnotherUser:
        field = LogoffInfo.ValueTypes.s_type.GetField("m_UserOID", BindingFlags.Instance | BindingFlags.NonPublic);
        break;
      case UserLogoffType.KickedByServer:
        field = LogoffInfo.ValueTypes.s_type.GetField("m_Reason", BindingFlags.Instance | BindingFlags.NonPublic);
        break;
      default:
        field = null;
        break;
    }
    return field;
  }

  /// <summary>
  /// Returns null because the union has no default member, which matches SetDefault storing no
  /// value.
  /// </summary>
  private static FieldInfo GetDefaultField() {
    return null;
  }

  /// <summary>
  /// Writes the flag first, then, only when the union is initialized, the discriminator and the
  /// active member alone. A discriminator set through SetDefault writes no member. The key names
  /// must match the ones the deserializing constructor reads.
  /// </summary>
  public void GetObjectData(SerializationInfo info, StreamingContext context) {
    info.AddValue("m_initalized", m_initalized, typeof(bool));
    if (m_initalized) {
      info.AddValue("m_discriminator", m_discriminator, typeof(UserLogoffType));
      switch (m_discriminator) {
        case UserLogoffType.InitiatedByUser:
          info.AddValue("m_Dummy", _ValueTypes.m_Dummy, typeof(bool));
          break;
        case UserLogoffType.KickedByAnotherUser:
          info.AddValue("m_UserOID", _ValueTypes.m_UserOID, typeof(OID));
          break;
        case UserLogoffType.KickedByServer:
          info.AddValue("m_Reason", _ValueTypes.m_Reason, typeof(UserKickByServerReason));
          break;
      }
    }
  }

  /// <summary>
  /// Chaining to this() zero-fills every field first, which a struct constructor needs before it
  /// can assign fields individually, and leaves the unread members and an uninitialized value in a
  /// defined state. The values are read back in the same order and under the same keys that
  /// GetObjectData wrote.
  /// </summary>
  private LogoffInfo(SerializationInfo info, StreamingContext context) : this() {
    m_initalized = (bool)info.GetValue("m_initalized", typeof(bool));
    if (m_initalized) {
      m_discriminator = (UserLogoffType)info.GetValue("m_discriminator", typeof(UserLogoffType));
      switch (m_discriminator) {
        case UserLogoffType.InitiatedByUser:
          _ValueTypes.m_Dummy = (bool)info.GetValue("m_Dummy", typeof(bool));
          break;
        case UserLogoffType.KickedByAnotherUser:
          _ValueTypes.m_UserOID = (OID)info.GetValue("m_UserOID", typeof(OID));
          break;
        case UserLogoffType.KickedByServer:
          _ValueTypes.m_Reason = (UserKickByServerReason)info.GetValue("m_Reason", typeof(UserKickByServerReason));
          break;
      }
    }
  }

  /// <summary>
  /// Explicit layout with every member at offset 0 makes the members overlap like a C union. Only
  /// m_discriminator records which one is valid.
  /// </summary>
  [StructLayout(LayoutKind.Explicit)]
  private struct ValueTypes {
    [FieldOffset(0)]
    internal bool m_Dummy;
    [FieldOffset(0)]
    internal OID m_UserOID;
    [FieldOffset(0)]
    internal UserKickByServerReason m_Reason;

    /// <summary>
    /// Cached type that GetFieldForDiscriminator uses for its reflection lookups.
    /// </summary>
    public static Type s_type = typeof(LogoffInfo.ValueTypes);
  }
}

/// <summary>
/// Pairs the origin of a logoff with its LogoffInfo. A LogoffInfo left at its default is
/// uninitialized, and its getters throw.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/UserLoggedOff:1.0")]
[IdlStructAttribute]
public struct UserLoggedOff : IIdlEntity {
  /// <summary>
  /// These attributes map the string to a plain IDL wstring instead of a boxed string value type.
  /// </summary>
  [StringValueAttribute]
  [WideCharAttribute(true)]
  public string Origin;
  /// <summary>
  /// LogoffInfo is a struct, so this field holds a copy. Setter calls made later on the caller's
  /// variable do not reach it.
  /// </summary>
  public LogoffInfo Info;

  public UserLoggedOff(string Origin, LogoffInfo Info) {
    this.Origin = Origin;
    this.Info = Info;
  }
}

/// <summary>
/// Reports an ACL change as old and new allowed and denied access entries, plus the property tags
/// added to or removed from the denied sets for child creation and deletion.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[IdlStructAttribute]
[RepositoryIDAttribute("IDL:DS/Events/ObjectACLModified:1.0")]
public struct ObjectACLModified : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;
  public AAC.AgentEventInfo AffectedAgent;
  /// <summary>
  /// A bound of 0 declares an unbounded IDL sequence. The same setting applies to every array field
  /// in this file.
  /// </summary>
  [IdlSequenceAttribute(0L)]
  public ACLAccessInfo[] OldAllowedAccessRights;
  [IdlSequenceAttribute(0L)]
  public ACLAccessInfo[] OldDeniedAccessRights;
  [IdlSequenceAttribute(0L)]
  public ACLAccessInfo[] NewAllowedAccessRights;
  [IdlSequenceAttribute(0L)]
  public ACLAccessInfo[] NewDeniedAccessRights;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] AddedDeniedPropertyTagsForChildCreation;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] AddedDeniedPropertyTagsForChildDeletion;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] RemovedDeniedPropertyTagsForChildCreation;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] RemovedDeniedPropertyTagsForChildDeletion;

  /// <summary>
  /// Each array reference is stored as given, with no copy and no null check, so changes the caller
  /// makes to an array after construction show through this event.
  /// </summary>
  public ObjectACLModified(OID AffectedObjectId, TValueCategory AffectedObjectCategory, AAC.AgentEventInfo AffectedAgent, ACLAccessInfo[] OldAllowedAccessRights, ACLAccessInfo[] OldDeniedAccessRights, ACLAccessInfo[] NewAllowedAccessRights, ACLAccessInfo[] NewDeniedAccessRights, TPropertyTag[] AddedDeniedPropertyTagsForChildCreation, TPropertyTag[] AddedDeniedPropertyTagsForChildDeletion, TPropertyTag[] RemovedDeniedPropertyTagsForChildCreation, TPropertyTag[] RemovedDeniedPropertyTagsForChildDeletion) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
    this.AffectedAgent = AffectedAgent;
    this.OldAllowedAccessRights = OldAllowedAccessRights;
    this.OldDeniedAccessRights = OldDeniedAccessRights;
    this.NewAllowedAccessRights = NewAllowedAccessRights;
    this.NewDeniedAccessRights = NewDeniedAccessRights;
    this.AddedDeniedPropertyTagsForChildCreation = AddedDeniedPropertyTagsForChildCreation;
    this.AddedDeniedPropertyTagsForChildDeletion = AddedDeniedPropertyTagsForChildDeletion;
    this.RemovedDeniedPropertyTagsForChildCreation = RemovedDeniedPropertyTagsForChildCreation;
    this.RemovedDeniedPropertyTagsForChildDeletion = RemovedDeniedPropertyTagsForChildDeletion;
  }
}

/// <summary>
/// Like ObjectACLModified, but names both delegator and delegatee. Among access entries it carries
/// the old allowed and denied rights and only the new allowed rights.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/ObjectDelegatedACLModified:1.0")]
[IdlStructAttribute]
public struct ObjectDelegatedACLModified : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;
  public AAC.AgentEventInfo Delegator;
  public AAC.AgentEventInfo Delegatee;
  [IdlSequenceAttribute(0L)]
  public ACLAccessInfo[] OldAllowedAccessRights;
  [IdlSequenceAttribute(0L)]
  public ACLAccessInfo[] OldDeniedAccessRights;
  [IdlSequenceAttribute(0L)]
  public ACLAccessInfo[] NewAllowedAccessRights;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] AddedDeniedPropertyTagsForChildCreation;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] AddedDeniedPropertyTagsForChildDeletion;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] RemovedDeniedPropertyTagsForChildCreation;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] RemovedDeniedPropertyTagsForChildDeletion;

  public ObjectDelegatedACLModified(OID AffectedObjectId, TValueCategory AffectedObjectCategory, AAC.AgentEventInfo Delegator, AAC.AgentEventInfo Delegatee, ACLAccessInfo[] OldAllowedAccessRights, ACLAccessInfo[] OldDeniedAccessRights, ACLAccessInfo[] NewAllowedAccessRights, TPropertyTag[] AddedDeniedPropertyTagsForChildCreation, TPropertyTag[] AddedDeniedPropertyTagsForChildDeletion, TPropertyTag[] RemovedDeniedPropertyTagsForChildCreation, TPropertyTag[] RemovedDeniedPropertyTagsForChildDeletion) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
    this.Delegator = Delegator;
    this.Delegatee = Delegatee;
    this.OldAllowedAccessRights = OldAllowedAccessRights;
    this.OldDeniedAccessRights = OldDeniedAccessRights;
    this.NewAllowedAccessRights = NewAllowedAccessRights;
    this.AddedDeniedPropertyTagsForChildCreation = AddedDeniedPropertyTagsForChildCreation;
    this.AddedDeniedPropertyTagsForChildDeletion = AddedDeniedPropertyTagsForChildDeletion;
    this.RemovedDeniedPropertyTagsForChildCreation = RemovedDeniedPropertyTagsForChildCreation;
    this.RemovedDeniedPropertyTagsForChildDeletion = RemovedDeniedPropertyTagsForChildDeletion;
  }
}

/// <summary>
/// Carries the ACL inheritance flag before and after the change. The constructor does not require
/// the two values to differ.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[IdlStructAttribute]
[RepositoryIDAttribute("IDL:DS/Events/ObjectACLInheritanceFlagChanged:1.0")]
public struct ObjectACLInheritanceFlagChanged : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;
  public bool OldFlagValue;
  public bool NewFlagValue;

  public ObjectACLInheritanceFlagChanged(OID AffectedObjectId, TValueCategory AffectedObjectCategory, bool OldFlagValue, bool NewFlagValue) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
    this.OldFlagValue = OldFlagValue;
    this.NewFlagValue = NewFlagValue;
  }
}

/// <summary>
/// Reports a delegatee dropped from an object's ACL together with the agent that had delegated to
/// it.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[IdlStructAttribute]
[RepositoryIDAttribute("IDL:DS/Events/ObjectACLDelegateeRemoved:1.0")]
public struct ObjectACLDelegateeRemoved : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;
  public AAC.AgentEventInfo RemovedDelegatee;
  public AAC.AgentEventInfo RemovedDelegateeDelegator;

  public ObjectACLDelegateeRemoved(OID AffectedObjectId, TValueCategory AffectedObjectCategory, AAC.AgentEventInfo RemovedDelegatee, AAC.AgentEventInfo RemovedDelegateeDelegator) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
    this.RemovedDelegatee = RemovedDelegatee;
    this.RemovedDelegateeDelegator = RemovedDelegateeDelegator;
  }
}

/// <summary>
/// Reports a user taken out of an object's ACL participants.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[IdlStructAttribute]
[RepositoryIDAttribute("IDL:DS/Events/ObjectACLParticipatingUserRemoved:1.0")]
public struct ObjectACLParticipatingUserRemoved : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;
  public AAC.AgentEventInfo RemovedUser;

  public ObjectACLParticipatingUserRemoved(OID AffectedObjectId, TValueCategory AffectedObjectCategory, AAC.AgentEventInfo RemovedUser) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
    this.RemovedUser = RemovedUser;
  }
}

/// <summary>
/// Counterpart of ObjectACLParticipatingUserRemoved for groups.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/ObjectACLParticipatingGroupRemoved:1.0")]
[IdlStructAttribute]
public struct ObjectACLParticipatingGroupRemoved : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;
  public AAC.AgentEventInfo RemovedGroup;

  public ObjectACLParticipatingGroupRemoved(OID AffectedObjectId, TValueCategory AffectedObjectCategory, AAC.AgentEventInfo RemovedGroup) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
    this.RemovedGroup = RemovedGroup;
  }
}

/// <summary>
/// Holds three id and category pairs: the moved object, its old parent and its new parent.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[IdlStructAttribute]
[RepositoryIDAttribute("IDL:DS/Events/ObjectParentChanged:1.0")]
public struct ObjectParentChanged : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;
  public OID OldParentId;
  public TValueCategory OldParentCategory;
  public OID NewParentId;
  public TValueCategory NewParentCategory;

  public ObjectParentChanged(OID AffectedObjectId, TValueCategory AffectedObjectCategory, OID OldParentId, TValueCategory OldParentCategory, OID NewParentId, TValueCategory NewParentCategory) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
    this.OldParentId = OldParentId;
    this.OldParentCategory = OldParentCategory;
    this.NewParentId = NewParentId;
    this.NewParentCategory = NewParentCategory;
  }
}

/// <summary>
/// Carries the previous and the new owner of the object as agent event info.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/ObjectOwnerChanged:1.0")]
[IdlStructAttribute]
public struct ObjectOwnerChanged : IIdlEntity {
  public OID AffectedObjectId;
  public TValueCategory AffectedObjectCategory;
  public AAC.AgentEventInfo OldOwner;
  public AAC.AgentEventInfo NewOwner;

  public ObjectOwnerChanged(OID AffectedObjectId, TValueCategory AffectedObjectCategory, AAC.AgentEventInfo OldOwner, AAC.AgentEventInfo NewOwner) {
    this.AffectedObjectId = AffectedObjectId;
    this.AffectedObjectCategory = AffectedObjectCategory;
    this.OldOwner = OldOwner;
    this.NewOwner = NewOwner;
  }
}

/// <summary>
/// Carries only the id of the storage that was created.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/DataStorageCreated:1.0")]
[IdlStructAttribute]
public struct DataStorageCreated : IIdlEntity {
  public OID StorageId;

  public DataStorageCreated(OID StorageId) {
    this.StorageId = StorageId;
  }
}

/// <summary>
/// Carries only the id of the storage that was removed.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/DataStorageRemoved:1.0")]
[IdlStructAttribute]
public struct DataStorageRemoved : IIdlEntity {
  public OID StorageId;

  public DataStorageRemoved(OID StorageId) {
    this.StorageId = StorageId;
  }
}

/// <summary>
/// The constructor takes the parent category before the object's own category, an order unlike
/// ChildCreated, so positional calls must follow it.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/NewMail:1.0")]
[IdlStructAttribute]
public struct NewMail : IIdlEntity {
  public OID ObjectId;
  public OID ParentObjectId;
  public TValueCategory ParentObjectCategory;
  public TValueCategory ObjectCategory;

  public NewMail(OID ObjectId, OID ParentObjectId, TValueCategory ParentObjectCategory, TValueCategory ObjectCategory) {
    this.ObjectId = ObjectId;
    this.ParentObjectId = ParentObjectId;
    this.ParentObjectCategory = ParentObjectCategory;
    this.ObjectCategory = ObjectCategory;
  }
}

/// <summary>
/// Describes a newly created child by its id, category, parent pair and the container property tag
/// it sits under, along with its property tags and property values.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[IdlStructAttribute]
[RepositoryIDAttribute("IDL:DS/Events/ChildCreated:1.0")]
public struct ChildCreated : IIdlEntity {
  public OID ObjectId;
  public TValueCategory ObjectCategory;
  public OID ParentObjectId;
  public TValueCategory ParentObjectCategory;
  public TPropertyTag ContainerPropertyTag;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] ObjectPropertyTags;
  [IdlSequenceAttribute(0L)]
  public ObjectProperty[] ObjectProperties;

  public ChildCreated(OID ObjectId, TValueCategory ObjectCategory, OID ParentObjectId, TValueCategory ParentObjectCategory, TPropertyTag ContainerPropertyTag, TPropertyTag[] ObjectPropertyTags, ObjectProperty[] ObjectProperties) {
    this.ObjectId = ObjectId;
    this.ObjectCategory = ObjectCategory;
    this.ParentObjectId = ParentObjectId;
    this.ParentObjectCategory = ParentObjectCategory;
    this.ContainerPropertyTag = ContainerPropertyTag;
    this.ObjectPropertyTags = ObjectPropertyTags;
    this.ObjectProperties = ObjectProperties;
  }
}

/// <summary>
/// Pairs the modification info with the affected property tags and their values from before the
/// change.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto)]
[RepositoryIDAttribute("IDL:DS/Events/ObjectModified:1.0")]
[IdlStructAttribute]
public struct ObjectModified : IIdlEntity {
  public OID ObjectId;
  public TValueCategory ObjectCategory;
  public ObjectModificationInfo ModificationInfo;
  [IdlSequenceAttribute(0L)]
  public TPropertyTag[] ObjectPropertyTags;
  [IdlSequenceAttribute(0L)]
  public ObjectProperty[] OldAffectedPropertyValues;

  public ObjectModified(OID ObjectId, TValueCategory ObjectCategory, ObjectModificationInfo ModificationInfo, TPropertyTag[] ObjectPropertyTags, ObjectProperty[] OldAffectedPropertyValues) {
    this.ObjectId = ObjectId;
    this.ObjectCategory = ObjectCategory;
    this.ModificationInfo = ModificationInfo;
    this.ObjectPropertyTags = ObjectPropertyTags;
    this.OldAffectedPropertyValues = OldAffectedPropertyValues;
  }
}

}      // of namespace DS.Events
