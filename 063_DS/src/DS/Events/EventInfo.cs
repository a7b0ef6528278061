/*
 * Represents one event as a CORBA IDL union for IIOP.NET, in which an EventTypeEnum discriminator
 * chooses which one of 39 payload members is currently meaningful. Each SetaX method marks the
 * value initialized, stores its payload and records the matching discriminator. Each GetaX method
 * throws BAD_OPERATION unless the value is initialized and the discriminator names that member.
 * Thirty payloads share one block of storage in the explicitly laid out ValueTypes struct, and the
 * other nine have fields of their own. GetObjectData and the private serialization constructor
 * write and read only the initialized flag, the discriminator and the active payload, keyed by
 * field name.
 */
namespace DS.Events {
  /// <summary>
  /// Serializable together with ISerializable makes .NET formatters call GetObjectData and the
  /// private (SerializationInfo, StreamingContext) constructor below instead of copying fields one
  /// by one. IdlUnionAttribute and RepositoryIDAttribute tell IIOP.NET to treat the struct as an
  /// IDL union with the given repository id. LayoutKind.Auto leaves the order of the outer fields
  /// to the runtime; only the nested ValueTypes struct fixes offsets.
  /// </summary>
  [System.Serializable]
  [Ch.Elca.Iiop.Idl.IdlUnionAttribute()]
  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/Events/EventInfo:1.0")]
  [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Auto)]
  public struct EventInfo : Ch.Elca.Iiop.Idl.IIdlEntity, System.Runtime.Serialization.ISerializable {
    /// <summary>
    /// Builds a new array holding every discriminator value that has a payload branch, in the same
    /// order as the setters, the SetDefault check, GetFieldForDiscriminator and both serialization
    /// switches. All five lists hold the same 39 values. Adding or removing a branch therefore
    /// means changing each list and the array size, or the lists stop agreeing about which
    /// discriminators carry a payload.
    /// </summary>
    private static object[] GetCoveredDiscrValues() {
      // The size must equal the number of assignments below. Indexes run from 0 to 38, so a 40th
      // entry would throw IndexOutOfRangeException, and a size left larger than the entries would
      // leave null slots at the end.
      object[] res = new object[39];
      res[0] = EventTypeEnum.eDataStorageCreated;
      res[1] = EventTypeEnum.eDataStorageRemoved;
      res[2] = EventTypeEnum.eChildCreated;
      res[3] = EventTypeEnum.eObjectModified;
      res[4] = EventTypeEnum.eChildRemoved;
      res[5] = EventTypeEnum.eChildRefDeleted;
      res[6] = EventTypeEnum.eChildCopied;
      res[7] = EventTypeEnum.eChildMovedTo;
      res[8] = EventTypeEnum.eChildMovedFrom;
      res[9] = EventTypeEnum.eChildRefCopied;
      res[10] = EventTypeEnum.eObjectACLModified;
      res[11] = EventTypeEnum.eObjectParentChanged;
      res[12] = EventTypeEnum.eObjectOwnerChanged;
      res[13] = EventTypeEnum.eObjectDelegatedACLModified;
      res[14] = EventTypeEnum.eObjectACLInheritanceFlagChanged;
      res[15] = EventTypeEnum.eObjectACLDelegateeRemoved;
      res[16] = EventTypeEnum.eObjectACLParticipatingUserRemoved;
      res[17] = EventTypeEnum.eObjectACLParticipatingGroupRemoved;
      res[18] = EventTypeEnum.eObjectModificationStarted;
      res[19] = EventTypeEnum.eObjectModificationFinished;
      res[20] = EventTypeEnum.eUserLoggedIn;
      res[21] = EventTypeEnum.eUserLoggedOff;
      res[22] = EventTypeEnum.eUserCreated;
      res[23] = EventTypeEnum.eUserRemoved;
      res[24] = EventTypeEnum.eUserModified;
      res[25] = EventTypeEnum.eGroupCreated;
      res[26] = EventTypeEnum.eGroupRemoved;
      res[27] = EventTypeEnum.eGroupModified;
      res[28] = EventTypeEnum.eGroupChildUserAdded;
      res[29] = EventTypeEnum.eGroupChildUserRemoved;
      res[30] = EventTypeEnum.eGroupChildGroupAdded;
      res[31] = EventTypeEnum.eGroupChildGroupRemoved;
      res[32] = EventTypeEnum.eExternalModuleActivated;
      res[33] = EventTypeEnum.eExternalModuleDeactivated;
      res[34] = EventTypeEnum.eSolutionDeploymentStarted;
      res[35] = EventTypeEnum.eSolutionDeploymentFinished;
      res[36] = EventTypeEnum.eStartTask;
      res[37] = EventTypeEnum.eNewMail;
      res[38] = EventTypeEnum.eSessionCloned;
      return res;
    }

    /// <summary>
    /// False in a default or newly declared struct. Every getter throws until a setter, SetDefault
    /// or the serialization constructor sets it to true. No shown method ever sets it back to
    /// false.
    /// </summary>
    private bool m_initalized;

    /// <summary>
    /// Lets a caller check before calling a GetaX method, since all of them throw BAD_OPERATION
    /// while this is false.
    /// </summary>
    public bool IsInitalized {
      get {
        return this.m_initalized;
      }
    }

    /// <summary>
    /// Type handle that GetFieldForDiscriminator uses to look up the nine payload fields declared
    /// directly on EventInfo. The overlaid members are looked up through ValueTypes.s_type.
    /// </summary>
    public static System.Type s_type = typeof(EventInfo);

    /// <summary>
    /// Names the one payload member whose contents are meaningful. It only counts when m_initalized
    /// is true: a default struct holds the enum's zero value here, but the getters still refuse it
    /// because of the initialized check.
    /// </summary>
    private EventTypeEnum m_discriminator;

    /// <summary>
    /// Read-only on purpose. The discriminator changes only through a SetaX method, SetDefault or
    /// deserialization, so it always moves together with the payload it describes.
    /// </summary>
    public EventTypeEnum Discriminator {
      get {
        return this.m_discriminator;
      }
    }

    /// <summary>
    /// Explicit layout with every field at offset 0 makes these members share the same bytes. The
    /// struct then needs only as much space as its largest member, not the sum of all thirty. Only
    /// the member named by the outer m_discriminator holds meaningful data; reading any other gives
    /// a reinterpretation of whatever bytes the last write left.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    private struct ValueTypes {

      /// <summary>
      /// Every field in this struct has FieldOffset(0). Writing any one of them overwrites the
      /// start of all the others. For example, after SetaDataStorageCreated(a) followed by
      /// SetaUserCreated(b), the bytes that held a now begin with b, and GetaDataStorageCreated
      /// throws because the discriminator is eUserCreated.
      /// </summary>
      [System.Runtime.InteropServices.FieldOffset(0)]
      internal DataStorageCreated m_aDataStorageCreated;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal DataStorageRemoved m_aDataStorageRemoved;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ChildRefDeleted m_aChildRefDeleted;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ChildCopied m_aChildCopied;

      /// <summary>
      /// ChildMoved is used by two branches, this one and m_aChildMovedFrom. Because they overlap,
      /// a stored ChildMoved value sits in the same bytes either way, and only m_discriminator
      /// tells a "to" event from a "from" event.
      /// </summary>
      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ChildMoved m_aChildMovedTo;

      /// <summary>
      /// Same type and storage as m_aChildMovedTo. GetaChildMovedFrom returns these bytes only
      /// while the discriminator is eChildMovedFrom, even though the data would read the same
      /// through either field.
      /// </summary>
      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ChildMoved m_aChildMovedFrom;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ChildRefCopied m_aChildRefCopied;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ObjectParentChanged m_aObjectParentChanged;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ObjectOwnerChanged m_aObjectOwnerChanged;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ObjectACLInheritanceFlagChanged m_aObjectACLInheritanceFlagChanged;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ObjectACLDelegateeRemoved m_aObjectACLDelegateeRemoved;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ObjectACLParticipatingUserRemoved m_aObjectACLParticipatingUserRemoved;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ObjectACLParticipatingGroupRemoved m_aObjectACLParticipatingGroupRemoved;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ObjectModificationStarted m_aObjectModificationStarted;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ObjectModificationFinished m_aObjectModificationFinished;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal UserCreated m_aUserCreated;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal UserRemoved m_aUserRemoved;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal GroupCreated m_aGroupCreated;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal GroupRemoved m_aGroupRemoved;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal GroupChildUserAdded m_aGroupChildUserAdded;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal GroupChildUserRemoved m_aGroupChildUserRemoved;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal GroupChildGroupAdded m_aGroupChildGroupAdded;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal GroupChildGroupRemoved m_aGroupChildGroupRemoved;

      /// <summary>
      /// ExternalModuleActivity is shared by the activated and deactivated branches. As with
      /// ChildMoved, the discriminator, not the payload type, records which of the two events
      /// occurred.
      /// </summary>
      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ExternalModuleActivity m_aExternalModuleActivated;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal ExternalModuleActivity m_aExternalModuleDeactivated;

      /// <summary>
      /// Both solution-deployment branches carry an Empty payload. For these events the
      /// discriminator is the information, and the stored Empty mainly gives the getter, the setter
      /// and serialization a member to work with.
      /// </summary>
      [System.Runtime.InteropServices.FieldOffset(0)]
      internal Empty m_aSolutionDeploymentStarted;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal Empty m_aSolutionDeploymentFinished;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal StartTask m_aStartTask;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal NewMail m_aNewMail;

      [System.Runtime.InteropServices.FieldOffset(0)]
      internal SessionCloned m_aSessionCloned;

      /// <summary>
      /// Type handle for this nested struct, used by GetFieldForDiscriminator to find the overlaid
      /// members by name through reflection.
      /// </summary>
      public static System.Type s_type = typeof(EventInfo.ValueTypes);
    }

    /// <summary>
    /// The single overlaid storage block. It is a value-type field, so the setters and getters
    /// write and read inside this struct's own memory, not through a separate object.
    /// </summary>
    private EventInfo.ValueTypes _ValueTypes;

    /// <summary>
    /// This member and the eight below each have their own storage outside the overlay. Writing
    /// another branch never changes them, so a value stored here stays in the struct after the
    /// discriminator moves on. The getter then refuses to return it, and GetObjectData does not
    /// write it.
    /// </summary>
    private ChildCreated m_aChildCreated;

    private ObjectModified m_aObjectModified;

    private ChildRemoved m_aChildRemoved;

    private ObjectACLModified m_aObjectACLModified;

    private ObjectDelegatedACLModified m_aObjectDelegatedACLModified;

    private UserLoggedIn m_aUserLoggedIn;

    private UserLoggedOff m_aUserLoggedOff;

    private UserModified m_aUserModified;

    private GroupModified m_aGroupModified;

    /// <summary>
    /// Every GetaX method works the same way: it throws BAD_OPERATION with minor code 34 and
    /// Completed_MayBe if the value is uninitialized or holds a different branch, and otherwise
    /// returns the stored member. Because these are structs, the caller gets its own copy of the
    /// payload, as far as the payload type is itself a value type.
    /// </summary>
    public DataStorageCreated GetaDataStorageCreated() {
      // Comes before the discriminator test. A default struct's m_discriminator holds the enum's
      // zero value, which could equal this branch's value, so the discriminator alone cannot prove
      // a payload was ever stored.
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      // Enforces the union rule. For example, after SetaUserLoggedIn, calling this getter throws
      // even though the overlay bytes could be read, because they describe no DataStorageCreated.
      if(this.m_discriminator != EventTypeEnum.eDataStorageCreated) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      // Reads the member from the shared overlay. The discriminator check above ensures these
      // bytes were last written as a DataStorageCreated.
      return this._ValueTypes.m_aDataStorageCreated;
    }

    /// <summary>
    /// Every SetaX method stores its argument, marks the value initialized and sets the matching
    /// discriminator. The previous branch's data needs no clearing: overlaid members are
    /// overwritten, and the separate fields become unreachable once the discriminator changes.
    /// EventInfo is a struct, so calling a setter on a copy, such as a value returned from a method
    /// or property, changes only that copy.
    /// </summary>
    public void SetaDataStorageCreated(DataStorageCreated val) {
      // Marks the value initialized first, so that after the three assignments the struct
      // satisfies both getter checks for this branch.
      this.m_initalized = true;
      this._ValueTypes.m_aDataStorageCreated = val;
      // The discriminator is written last. It alone decides which getter succeeds, so it must name
      // the branch whose member was just stored.
      this.m_discriminator = EventTypeEnum.eDataStorageCreated;
    }
    public DataStorageRemoved GetaDataStorageRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eDataStorageRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aDataStorageRemoved;
    }

    public void SetaDataStorageRemoved(DataStorageRemoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aDataStorageRemoved = val;
      this.m_discriminator = EventTypeEnum.eDataStorageRemoved;
    }
    /// <summary>
    /// Reads a payload kept outside the overlay. It passes the same two checks as the overlaid
    /// branches, so callers cannot tell where the value is stored.
    /// </summary>
    public ChildCreated GetaChildCreated() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eChildCreated) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aChildCreated;
    }

    /// <summary>
    /// Writes a field of its own, not the overlay. For example, SetaChildCreated(c) followed by
    /// SetaChildCopied(d) leaves c in m_aChildCreated, but GetaChildCreated then throws and
    /// serialization skips c because the discriminator is eChildCopied.
    /// </summary>
    public void SetaChildCreated(ChildCreated val) {
      this.m_initalized = true;
      this.m_aChildCreated = val;
      this.m_discriminator = EventTypeEnum.eChildCreated;
    }
    public ObjectModified GetaObjectModified() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectModified) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aObjectModified;
    }

    public void SetaObjectModified(ObjectModified val) {
      this.m_initalized = true;
      this.m_aObjectModified = val;
      this.m_discriminator = EventTypeEnum.eObjectModified;
    }
    public ChildRemoved GetaChildRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eChildRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aChildRemoved;
    }

    public void SetaChildRemoved(ChildRemoved val) {
      this.m_initalized = true;
      this.m_aChildRemoved = val;
      this.m_discriminator = EventTypeEnum.eChildRemoved;
    }
    public ChildRefDeleted GetaChildRefDeleted() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eChildRefDeleted) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aChildRefDeleted;
    }

    public void SetaChildRefDeleted(ChildRefDeleted val) {
      this.m_initalized = true;
      this._ValueTypes.m_aChildRefDeleted = val;
      this.m_discriminator = EventTypeEnum.eChildRefDeleted;
    }
    public ChildCopied GetaChildCopied() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eChildCopied) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aChildCopied;
    }

    public void SetaChildCopied(ChildCopied val) {
      this.m_initalized = true;
      this._ValueTypes.m_aChildCopied = val;
      this.m_discriminator = EventTypeEnum.eChildCopied;
    }
    /// <summary>
    /// Returns the shared ChildMoved storage, but only while the discriminator is eChildMovedTo. A
    /// value stored with SetaChildMovedFrom is refused here even though it sits in the same bytes.
    /// </summary>
    public ChildMoved GetaChildMovedTo() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eChildMovedTo) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aChildMovedTo;
    }

    /// <summary>
    /// Writes the same bytes as SetaChildMovedFrom. Choosing this setter instead of that one
    /// changes only the discriminator, which is what records the direction of the move.
    /// </summary>
    public void SetaChildMovedTo(ChildMoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aChildMovedTo = val;
      this.m_discriminator = EventTypeEnum.eChildMovedTo;
    }
    /// <summary>
    /// Counterpart of GetaChildMovedTo. It accepts only eChildMovedFrom, so the direction stored by
    /// the setter is kept when the value is read back.
    /// </summary>
    public ChildMoved GetaChildMovedFrom() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eChildMovedFrom) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aChildMovedFrom;
    }

    public void SetaChildMovedFrom(ChildMoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aChildMovedFrom = val;
      this.m_discriminator = EventTypeEnum.eChildMovedFrom;
    }
    public ChildRefCopied GetaChildRefCopied() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eChildRefCopied) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aChildRefCopied;
    }

    public void SetaChildRefCopied(ChildRefCopied val) {
      this.m_initalized = true;
      this._ValueTypes.m_aChildRefCopied = val;
      this.m_discriminator = EventTypeEnum.eChildRefCopied;
    }
    /// <summary>
    /// One of the nine branches with a separate field. Its value is not overwritten by later
    /// setters of other branches, but the discriminator check hides it once another branch is
    /// chosen.
    /// </summary>
    public ObjectACLModified GetaObjectACLModified() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectACLModified) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aObjectACLModified;
    }

    public void SetaObjectACLModified(ObjectACLModified val) {
      this.m_initalized = true;
      this.m_aObjectACLModified = val;
      this.m_discriminator = EventTypeEnum.eObjectACLModified;
    }
    public ObjectParentChanged GetaObjectParentChanged() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectParentChanged) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aObjectParentChanged;
    }

    public void SetaObjectParentChanged(ObjectParentChanged val) {
      this.m_initalized = true;
      this._ValueTypes.m_aObjectParentChanged = val;
      this.m_discriminator = EventTypeEnum.eObjectParentChanged;
    }
    public ObjectOwnerChanged GetaObjectOwnerChanged() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectOwnerChanged) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aObjectOwnerChanged;
    }

    public void SetaObjectOwnerChanged(ObjectOwnerChanged val) {
      this.m_initalized = true;
      this._ValueTypes.m_aObjectOwnerChanged = val;
      this.m_discriminator = EventTypeEnum.eObjectOwnerChanged;
    }
    /// <summary>
    /// Separate-field branch like m_aObjectACLModified. The stored value stays in the struct after
    /// other branches are set and is returned only while the discriminator is
    /// eObjectDelegatedACLModified.
    /// </summary>
    public ObjectDelegatedACLModified GetaObjectDelegatedACLModified() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectDelegatedACLModified) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aObjectDelegatedACLModified;
    }

    public void SetaObjectDelegatedACLModified(ObjectDelegatedACLModified val) {
      this.m_initalized = true;
      this.m_aObjectDelegatedACLModified = val;
      this.m_discriminator = EventTypeEnum.eObjectDelegatedACLModified;
    }
    public ObjectACLInheritanceFlagChanged GetaObjectACLInheritanceFlagChanged() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectACLInheritanceFlagChanged) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aObjectACLInheritanceFlagChanged;
    }

    public void SetaObjectACLInheritanceFlagChanged(ObjectACLInheritanceFlagChanged val) {
      this.m_initalized = true;
      this._ValueTypes.m_aObjectACLInheritanceFlagChanged = val;
      this.m_discriminator = EventTypeEnum.eObjectACLInheritanceFlagChanged;
    }
    public ObjectACLDelegateeRemoved GetaObjectACLDelegateeRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectACLDelegateeRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aObjectACLDelegateeRemoved;
    }

    public void SetaObjectACLDelegateeRemoved(ObjectACLDelegateeRemoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aObjectACLDelegateeRemoved = val;
      this.m_discriminator = EventTypeEnum.eObjectACLDelegateeRemoved;
    }
    public ObjectACLParticipatingUserRemoved GetaObjectACLParticipatingUserRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectACLParticipatingUserRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aObjectACLParticipatingUserRemoved;
    }

    public void SetaObjectACLParticipatingUserRemoved(ObjectACLParticipatingUserRemoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aObjectACLParticipatingUserRemoved = val;
      this.m_discriminator = EventTypeEnum.eObjectACLParticipatingUserRemoved;
    }
    public ObjectACLParticipatingGroupRemoved GetaObjectACLParticipatingGroupRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectACLParticipatingGroupRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aObjectACLParticipatingGroupRemoved;
    }

    public void SetaObjectACLParticipatingGroupRemoved(ObjectACLParticipatingGroupRemoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aObjectACLParticipatingGroupRemoved = val;
      this.m_discriminator = EventTypeEnum.eObjectACLParticipatingGroupRemoved;
    }
    public ObjectModificationStarted GetaObjectModificationStarted() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectModificationStarted) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aObjectModificationStarted;
    }

    public void SetaObjectModificationStarted(ObjectModificationStarted val) {
      this.m_initalized = true;
      this._ValueTypes.m_aObjectModificationStarted = val;
      this.m_discriminator = EventTypeEnum.eObjectModificationStarted;
    }
    public ObjectModificationFinished GetaObjectModificationFinished() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eObjectModificationFinished) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aObjectModificationFinished;
    }

    public void SetaObjectModificationFinished(ObjectModificationFinished val) {
      this.m_initalized = true;
      this._ValueTypes.m_aObjectModificationFinished = val;
      this.m_discriminator = EventTypeEnum.eObjectModificationFinished;
    }
    /// <summary>
    /// Separate-field branch. Like the other eight, it gets no space in the overlay, and the getter
    /// protects it in the same way as the overlaid branches.
    /// </summary>
    public UserLoggedIn GetaUserLoggedIn() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eUserLoggedIn) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aUserLoggedIn;
    }

    public void SetaUserLoggedIn(UserLoggedIn val) {
      this.m_initalized = true;
      this.m_aUserLoggedIn = val;
      this.m_discriminator = EventTypeEnum.eUserLoggedIn;
    }
    public UserLoggedOff GetaUserLoggedOff() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eUserLoggedOff) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aUserLoggedOff;
    }

    public void SetaUserLoggedOff(UserLoggedOff val) {
      this.m_initalized = true;
      this.m_aUserLoggedOff = val;
      this.m_discriminator = EventTypeEnum.eUserLoggedOff;
    }
    public UserCreated GetaUserCreated() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eUserCreated) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aUserCreated;
    }

    public void SetaUserCreated(UserCreated val) {
      this.m_initalized = true;
      this._ValueTypes.m_aUserCreated = val;
      this.m_discriminator = EventTypeEnum.eUserCreated;
    }
    public UserRemoved GetaUserRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eUserRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aUserRemoved;
    }

    public void SetaUserRemoved(UserRemoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aUserRemoved = val;
      this.m_discriminator = EventTypeEnum.eUserRemoved;
    }
    public UserModified GetaUserModified() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eUserModified) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aUserModified;
    }

    public void SetaUserModified(UserModified val) {
      this.m_initalized = true;
      this.m_aUserModified = val;
      this.m_discriminator = EventTypeEnum.eUserModified;
    }
    public GroupCreated GetaGroupCreated() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eGroupCreated) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aGroupCreated;
    }

    public void SetaGroupCreated(GroupCreated val) {
      this.m_initalized = true;
      this._ValueTypes.m_aGroupCreated = val;
      this.m_discriminator = EventTypeEnum.eGroupCreated;
    }
    public GroupRemoved GetaGroupRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eGroupRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aGroupRemoved;
    }

    public void SetaGroupRemoved(GroupRemoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aGroupRemoved = val;
      this.m_discriminator = EventTypeEnum.eGroupRemoved;
    }
    public GroupModified GetaGroupModified() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eGroupModified) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this.m_aGroupModified;
    }

    public void SetaGroupModified(GroupModified val) {
      this.m_initalized = true;
      this.m_aGroupModified = val;
      this.m_discriminator = EventTypeEnum.eGroupModified;
    }
    public GroupChildUserAdded GetaGroupChildUserAdded() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eGroupChildUserAdded) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aGroupChildUserAdded;
    }

    public void SetaGroupChildUserAdded(GroupChildUserAdded val) {
      this.m_initalized = true;
      this._ValueTypes.m_aGroupChildUserAdded = val;
      this.m_discriminator = EventTypeEnum.eGroupChildUserAdded;
    }
    public GroupChildUserRemoved GetaGroupChildUserRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eGroupChildUserRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aGroupChildUserRemoved;
    }

    public void SetaGroupChildUserRemoved(GroupChildUserRemoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aGroupChildUserRemoved = val;
      this.m_discriminator = EventTypeEnum.eGroupChildUserRemoved;
    }
    public GroupChildGroupAdded GetaGroupChildGroupAdded() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eGroupChildGroupAdded) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aGroupChildGroupAdded;
    }

    public void SetaGroupChildGroupAdded(GroupChildGroupAdded val) {
      this.m_initalized = true;
      this._ValueTypes.m_aGroupChildGroupAdded = val;
      this.m_discriminator = EventTypeEnum.eGroupChildGroupAdded;
    }
    public GroupChildGroupRemoved GetaGroupChildGroupRemoved() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eGroupChildGroupRemoved) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aGroupChildGroupRemoved;
    }

    public void SetaGroupChildGroupRemoved(GroupChildGroupRemoved val) {
      this.m_initalized = true;
      this._ValueTypes.m_aGroupChildGroupRemoved = val;
      this.m_discriminator = EventTypeEnum.eGroupChildGroupRemoved;
    }
    /// <summary>
    /// Reads the ExternalModuleActivity storage shared with the deactivated branch, and accepts
    /// only eExternalModuleActivated.
    /// </summary>
    public ExternalModuleActivity GetaExternalModuleActivated() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eExternalModuleActivated) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aExternalModuleActivated;
    }

    /// <summary>
    /// Shares storage with SetaExternalModuleDeactivated. The only difference between the two is
    /// the discriminator recorded here.
    /// </summary>
    public void SetaExternalModuleActivated(ExternalModuleActivity val) {
      this.m_initalized = true;
      this._ValueTypes.m_aExternalModuleActivated = val;
      this.m_discriminator = EventTypeEnum.eExternalModuleActivated;
    }
    /// <summary>
    /// Counterpart of GetaExternalModuleActivated on the same bytes, and accepts only
    /// eExternalModuleDeactivated.
    /// </summary>
    public ExternalModuleActivity GetaExternalModuleDeactivated() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eExternalModuleDeactivated) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aExternalModuleDeactivated;
    }

    public void SetaExternalModuleDeactivated(ExternalModuleActivity val) {
      this.m_initalized = true;
      this._ValueTypes.m_aExternalModuleDeactivated = val;
      this.m_discriminator = EventTypeEnum.eExternalModuleDeactivated;
    }
    /// <summary>
    /// Returns the Empty payload. Calling it mainly confirms that the struct currently holds a
    /// solution-deployment-started event, since it throws for every other state.
    /// </summary>
    public Empty GetaSolutionDeploymentStarted() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eSolutionDeploymentStarted) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aSolutionDeploymentStarted;
    }

    /// <summary>
    /// Stores an Empty value and selects the started branch. SetaSolutionDeploymentFinished writes
    /// the same member type, so the discriminator is the only thing that differs between the two.
    /// </summary>
    public void SetaSolutionDeploymentStarted(Empty val) {
      this.m_initalized = true;
      this._ValueTypes.m_aSolutionDeploymentStarted = val;
      this.m_discriminator = EventTypeEnum.eSolutionDeploymentStarted;
    }
    public Empty GetaSolutionDeploymentFinished() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eSolutionDeploymentFinished) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aSolutionDeploymentFinished;
    }

    public void SetaSolutionDeploymentFinished(Empty val) {
      this.m_initalized = true;
      this._ValueTypes.m_aSolutionDeploymentFinished = val;
      this.m_discriminator = EventTypeEnum.eSolutionDeploymentFinished;
    }
    public StartTask GetaStartTask() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eStartTask) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aStartTask;
    }

    public void SetaStartTask(StartTask val) {
      this.m_initalized = true;
      this._ValueTypes.m_aStartTask = val;
      this.m_discriminator = EventTypeEnum.eStartTask;
    }
    public NewMail GetaNewMail() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eNewMail) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aNewMail;
    }

    public void SetaNewMail(NewMail val) {
      this.m_initalized = true;
      this._ValueTypes.m_aNewMail = val;
      this.m_discriminator = EventTypeEnum.eNewMail;
    }
    /// <summary>
    /// The last overlaid branch. Like the other getters, it refuses both an uninitialized value and
    /// any other discriminator with BAD_OPERATION.
    /// </summary>
    public SessionCloned GetaSessionCloned() {
      if(this.m_initalized != true) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      if(this.m_discriminator != EventTypeEnum.eSessionCloned) {
        throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
      return this._ValueTypes.m_aSessionCloned;
    }

    /// <summary>
    /// The last setter follows the same three-step order as all the others, leaving the value
    /// initialized with eSessionCloned selected.
    /// </summary>
    public void SetaSessionCloned(SessionCloned val) {
      this.m_initalized = true;
      this._ValueTypes.m_aSessionCloned = val;
      this.m_discriminator = EventTypeEnum.eSessionCloned;
    }
    /// <summary>
    /// Selects a discriminator that carries no payload. It only succeeds for values outside the 39
    /// listed branches, since every listed branch has a member and must be set through its own
    /// SetaX method. For example, an integer cast to EventTypeEnum that names none of the listed
    /// members is accepted, leaving the struct initialized with no readable member. Passing any
    /// listed value, such as eNewMail, throws BAD_PARAM.
    /// </summary>
    public void SetDefault(EventTypeEnum discrVal) {
      // Both assignments run before the check. When BAD_PARAM is thrown for a listed value, the
      // struct is already marked initialized with that discriminator, and its getter would return
      // whatever bytes or old field value were there.
      this.m_initalized = true;
      this.m_discriminator = discrVal;
      // The same 39 values as GetCoveredDiscrValues and the switches below. If a branch is added
      // elsewhere but left out here, SetDefault would accept that branch's discriminator without
      // storing a payload.
      if (this.m_discriminator == EventTypeEnum.eDataStorageCreated
            || this.m_discriminator == EventTypeEnum.eDataStorageRemoved
            || this.m_discriminator == EventTypeEnum.eChildCreated
            || this.m_discriminator == EventTypeEnum.eObjectModified
            || this.m_discriminator == EventTypeEnum.eChildRemoved
            || this.m_discriminator == EventTypeEnum.eChildRefDeleted
            || this.m_discriminator == EventTypeEnum.eChildCopied
            || this.m_discriminator == EventTypeEnum.eChildMovedTo
            || this.m_discriminator == EventTypeEnum.eChildMovedFrom
            || this.m_discriminator == EventTypeEnum.eChildRefCopied
            || this.m_discriminator == EventTypeEnum.eObjectACLModified
            || this.m_discriminator == EventTypeEnum.eObjectParentChanged
            || this.m_discriminator == EventTypeEnum.eObjectOwnerChanged
            || this.m_discriminator == EventTypeEnum.eObjectDelegatedACLModified
            || this.m_discriminator == EventTypeEnum.eObjectACLInheritanceFlagChanged
            || this.m_discriminator == EventTypeEnum.eObjectACLDelegateeRemoved
            || this.m_discriminator == EventTypeEnum.eObjectACLParticipatingUserRemoved
            || this.m_discriminator == EventTypeEnum.eObjectACLParticipatingGroupRemoved
            || this.m_discriminator == EventTypeEnum.eObjectModificationStarted
            || this.m_discriminator == EventTypeEnum.eObjectModificationFinished
            || this.m_discriminator == EventTypeEnum.eUserLoggedIn
            || this.m_discriminator == EventTypeEnum.eUserLoggedOff
            || this.m_discriminator == EventTypeEnum.eUserCreated
            || this.m_discriminator == EventTypeEnum.eUserRemoved
            || this.m_discriminator == EventTypeEnum.eUserModified
            || this.m_discriminator == EventTypeEnum.eGroupCreated
            || this.m_discriminator == EventTypeEnum.eGroupRemoved
            || this.m_discriminator == EventTypeEnum.eGroupModified
            || this.m_discriminator == EventTypeEnum.eGroupChildUserAdded
            || this.m_discriminator == EventTypeEnum.eGroupChildUserRemoved
            || this.m_discriminator == EventTypeEnum.eGroupChildGroupAdded
            || this.m_discriminator == EventTypeEnum.eGroupChildGroupRemoved
            || this.m_discriminator == EventTypeEnum.eExternalModuleActivated
            || this.m_discriminator == EventTypeEnum.eExternalModuleDeactivated
            || this.m_discriminator == EventTypeEnum.eSolutionDeploymentStarted
            || this.m_discriminator == EventTypeEnum.eSolutionDeploymentFinished
            || this.m_discriminator == EventTypeEnum.eStartTask
            || this.m_discriminator == EventTypeEnum.eNewMail
            || this.m_discriminator == EventTypeEnum.eSessionCloned) {
        // BAD_PARAM, not BAD_OPERATION: the argument is rejected, while the getters reject the
        // struct's current state.
        throw new omg.org.CORBA.BAD_PARAM(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
      }
    }

    /// <summary>
    /// Maps a discriminator to the reflection FieldInfo of its payload member, or null if no branch
    /// matches. Overlaid members are looked up on ValueTypes and the nine separate members on
    /// EventInfo. A FieldInfo from ValueTypes.s_type therefore has to be applied to the _ValueTypes
    /// value, not to the EventInfo itself.
    /// </summary>
    private static System.Reflection.FieldInfo GetFieldForDiscriminator(EventTypeEnum discrVal) {
      switch (discrVal)
      {
          case EventTypeEnum.eDataStorageCreated:
          // Uses NonPublic with Instance because the overlay members are internal and the separate
          // members private, and reflection treats both as non-public. A field name that does not
          // match its declaration would make GetField return null for that case.
          return ValueTypes.s_type.GetField("m_aDataStorageCreated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eDataStorageRemoved:
          return ValueTypes.s_type.GetField("m_aDataStorageRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eChildCreated:
          // Looks up on EventInfo's own type, since m_aChildCreated is declared directly on the
          // outer struct and not inside the overlay.
          return s_type.GetField("m_aChildCreated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectModified:
          return s_type.GetField("m_aObjectModified", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eChildRemoved:
          return s_type.GetField("m_aChildRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eChildRefDeleted:
          return ValueTypes.s_type.GetField("m_aChildRefDeleted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eChildCopied:
          return ValueTypes.s_type.GetField("m_aChildCopied", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eChildMovedTo:
          return ValueTypes.s_type.GetField("m_aChildMovedTo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eChildMovedFrom:
          return ValueTypes.s_type.GetField("m_aChildMovedFrom", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eChildRefCopied:
          return ValueTypes.s_type.GetField("m_aChildRefCopied", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectACLModified:
          return s_type.GetField("m_aObjectACLModified", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectParentChanged:
          return ValueTypes.s_type.GetField("m_aObjectParentChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectOwnerChanged:
          return ValueTypes.s_type.GetField("m_aObjectOwnerChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectDelegatedACLModified:
          return s_type.GetField("m_aObjectDelegatedACLModified", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectACLInheritanceFlagChanged:
          return ValueTypes.s_type.GetField("m_aObjectACLInheritanceFlagChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectACLDelegateeRemoved:
          return ValueTypes.s_type.GetField("m_aObjectACLDelegateeRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectACLParticipatingUserRemoved:
          return ValueTypes.s_type.GetField("m_aObjectACLParticipatingUserRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectACLParticipatingGroupRemoved:
          return ValueTypes.s_type.GetField("m_aObjectACLParticipatingGroupRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectModificationStarted:
          return ValueTypes.s_type.GetField("m_aObjectModificationStarted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eObjectModificationFinished:
          return ValueTypes.s_type.GetField("m_aObjectModificationFinished", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eUserLoggedIn:
          return s_type.GetField("m_aUserLoggedIn", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eUserLoggedOff:
          return s_type.GetField("m_aUserLoggedOff", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eUserCreated:
          return ValueTypes.s_type.GetField("m_aUserCreated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eUserRemoved:
          return ValueTypes.s_type.GetField("m_aUserRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eUserModified:
          return s_type.GetField("m_aUserModified", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eGroupCreated:
          return ValueTypes.s_type.GetField("m_aGroupCreated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eGroupRemoved:
          return ValueTypes.s_type.GetField("m_aGroupRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eGroupModified:
          return s_type.GetField("m_aGroupModified", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eGroupChildUserAdded:
          return ValueTypes.s_type.GetField("m_aGroupChildUserAdded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eGroupChildUserRemoved:
          return ValueTypes.s_type.GetField("m_aGroupChildUserRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eGroupChildGroupAdded:
          return ValueTypes.s_type.GetField("m_aGroupChildGroupAdded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eGroupChildGroupRemoved:
          return ValueTypes.s_type.GetField("m_aGroupChildGroupRemoved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eExternalModuleActivated:
          return ValueTypes.s_type.GetField("m_aExternalModuleActivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eExternalModuleDeactivated:
          return ValueTypes.s_type.GetField("m_aExternalModuleDeactivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eSolutionDeploymentStarted:
          return ValueTypes.s_type.GetField("m_aSolutionDeploymentStarted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eSolutionDeploymentFinished:
          return ValueTypes.s_type.GetField("m_aSolutionDeploymentFinished", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eStartTask:
          return ValueTypes.s_type.GetField("m_aStartTask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eNewMail:
          return ValueTypes.s_type.GetField("m_aNewMail", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

          case EventTypeEnum.eSessionCloned:
          return ValueTypes.s_type.GetField("m_aSessionCloned", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);


          // Any value outside the 39 branches, such as one stored through SetDefault, has no
          // payload field, so null is returned.
          default:
          return null;
      }
    }

    /// <summary>
    /// Returns null because no payload member belongs to discriminator values outside the listed
    /// branches. This matches SetDefault, which accepts only those values and stores nothing.
    /// </summary>
    private static System.Reflection.FieldInfo GetDefaultField() {
    return null;
    }
    /// <summary>
    /// The suppression only silences the named code-analysis rule for this method. GetObjectData
    /// always writes m_initalized, then writes the discriminator and the active member only if the
    /// value is initialized. For example, an eChildMovedFrom value produces three entries:
    /// m_initalized, m_discriminator and m_aChildMovedFrom.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        // Written in every case, so that the serialization constructor can always read this entry
        // first and decide whether to read more.
        info.AddValue("m_initalized", this.m_initalized, typeof(bool));
        // An uninitialized value stops here with a single entry. This matches the constructor,
        // which reads nothing more when the flag is false.
        if (this.m_initalized) {
        // Stored with the enum type, so that the constructor's cast back to EventTypeEnum matches
        // what was written.
        info.AddValue("m_discriminator", this.m_discriminator, typeof(EventTypeEnum));
        // Writes only the active member. Inactive overlay bytes and stale separate fields are
        // never written out, so a deserialized copy has zeros in every member except the active
        // one.
        switch (this.m_discriminator)
        {
            case EventTypeEnum.eDataStorageCreated:
            // Each key equals the field name and must match the string the constructor reads.
            // Renaming one side without the other makes deserialization fail with a missing entry.
            info.AddValue("m_aDataStorageCreated", this._ValueTypes.m_aDataStorageCreated, typeof(DataStorageCreated));
            break;

            case EventTypeEnum.eDataStorageRemoved:
            info.AddValue("m_aDataStorageRemoved", this._ValueTypes.m_aDataStorageRemoved, typeof(DataStorageRemoved));
            break;

            case EventTypeEnum.eChildCreated:
            // Reads the separate field, not the overlay, and uses the same key as the
            // constructor's eChildCreated case.
            info.AddValue("m_aChildCreated", this.m_aChildCreated, typeof(ChildCreated));
            break;

            case EventTypeEnum.eObjectModified:
            info.AddValue("m_aObjectModified", this.m_aObjectModified, typeof(ObjectModified));
            break;

            case EventTypeEnum.eChildRemoved:
            info.AddValue("m_aChildRemoved", this.m_aChildRemoved, typeof(ChildRemoved));
            break;

            case EventTypeEnum.eChildRefDeleted:
            info.AddValue("m_aChildRefDeleted", this._ValueTypes.m_aChildRefDeleted, typeof(ChildRefDeleted));
            break;

            case EventTypeEnum.eChildCopied:
            info.AddValue("m_aChildCopied", this._ValueTypes.m_aChildCopied, typeof(ChildCopied));
            break;

            case EventTypeEnum.eChildMovedTo:
            // The two ChildMoved branches write under different keys, so the constructor's switch
            // on the discriminator reads the key that matches the branch recorded here.
            info.AddValue("m_aChildMovedTo", this._ValueTypes.m_aChildMovedTo, typeof(ChildMoved));
            break;

            case EventTypeEnum.eChildMovedFrom:
            info.AddValue("m_aChildMovedFrom", this._ValueTypes.m_aChildMovedFrom, typeof(ChildMoved));
            break;

            case EventTypeEnum.eChildRefCopied:
            info.AddValue("m_aChildRefCopied", this._ValueTypes.m_aChildRefCopied, typeof(ChildRefCopied));
            break;

            case EventTypeEnum.eObjectACLModified:
            info.AddValue("m_aObjectACLModified", this.m_aObjectACLModified, typeof(ObjectACLModified));
            break;

            case EventTypeEnum.eObjectParentChanged:
            info.AddValue("m_aObjectParentChanged", this._ValueTypes.m_aObjectParentChanged, typeof(ObjectParentChanged));
            break;

            case EventTypeEnum.eObjectOwnerChanged:
            info.AddValue("m_aObjectOwnerChanged", this._ValueTypes.m_aObjectOwnerChanged, typeof(ObjectOwnerChanged));
            break;

            case EventTypeEnum.eObjectDelegatedACLModified:
            info.AddValue("m_aObjectDelegatedACLModified", this.m_aObjectDelegatedACLModified, typeof(ObjectDelegatedACLModified));
            break;

            case EventTypeEnum.eObjectACLInheritanceFlagChanged:
            info.AddValue("m_aObjectACLInheritanceFlagChanged", this._ValueTypes.m_aObjectACLInheritanceFlagChanged, typeof(ObjectACLInheritanceFlagChanged));
            break;

            case EventTypeEnum.eObjectACLDelegateeRemoved:
            info.AddValue("m_aObjectACLDelegateeRemoved", this._ValueTypes.m_aObjectACLDelegateeRemoved, typeof(ObjectACLDelegateeRemoved));
            break;

            case EventTypeEnum.eObjectACLParticipatingUserRemoved:
            info.AddValue("m_aObjectACLParticipatingUserRemoved", this._ValueTypes.m_aObjectACLParticipatingUserRemoved, typeof(ObjectACLParticipatingUserRemoved));
            break;

            case EventTypeEnum.eObjectACLParticipatingGroupRemoved:
            info.AddValue("m_aObjectACLParticipatingGroupRemoved", this._ValueTypes.m_aObjectACLParticipatingGroupRemoved, typeof(ObjectACLParticipatingGroupRemoved));
            break;

            case EventTypeEnum.eObjectModificationStarted:
            info.AddValue("m_aObjectModificationStarted", this._ValueTypes.m_aObjectModificationStarted, typeof(ObjectModificationStarted));
            break;

            case EventTypeEnum.eObjectModificationFinished:
            info.AddValue("m_aObjectModificationFinished", this._ValueTypes.m_aObjectModificationFinished, typeof(ObjectModificationFinished));
            break;

            case EventTypeEnum.eUserLoggedIn:
            info.AddValue("m_aUserLoggedIn", this.m_aUserLoggedIn, typeof(UserLoggedIn));
            break;

            case EventTypeEnum.eUserLoggedOff:
            info.AddValue("m_aUserLoggedOff", this.m_aUserLoggedOff, typeof(UserLoggedOff));
            break;

            case EventTypeEnum.eUserCreated:
            info.AddValue("m_aUserCreated", this._ValueTypes.m_aUserCreated, typeof(UserCreated));
            break;

            case EventTypeEnum.eUserRemoved:
            info.AddValue("m_aUserRemoved", this._ValueTypes.m_aUserRemoved, typeof(UserRemoved));
            break;

            case EventTypeEnum.eUserModified:
            info.AddValue("m_aUserModified", this.m_aUserModified, typeof(UserModified));
            break;

            case EventTypeEnum.eGroupCreated:
            info.AddValue("m_aGroupCreated", this._ValueTypes.m_aGroupCreated, typeof(GroupCreated));
            break;

            case EventTypeEnum.eGroupRemoved:
            info.AddValue("m_aGroupRemoved", this._ValueTypes.m_aGroupRemoved, typeof(GroupRemoved));
            break;

            case EventTypeEnum.eGroupModified:
            info.AddValue("m_aGroupModified", this.m_aGroupModified, typeof(GroupModified));
            break;

            case EventTypeEnum.eGroupChildUserAdded:
            info.AddValue("m_aGroupChildUserAdded", this._ValueTypes.m_aGroupChildUserAdded, typeof(GroupChildUserAdded));
            break;

            case EventTypeEnum.eGroupChildUserRemoved:
            info.AddValue("m_aGroupChildUserRemoved", this._ValueTypes.m_aGroupChildUserRemoved, typeof(GroupChildUserRemoved));
            break;

            case EventTypeEnum.eGroupChildGroupAdded:
            info.AddValue("m_aGroupChildGroupAdded", this._ValueTypes.m_aGroupChildGroupAdded, typeof(GroupChildGroupAdded));
            break;

            case EventTypeEnum.eGroupChildGroupRemoved:
            info.AddValue("m_aGroupChildGroupRemoved", this._ValueTypes.m_aGroupChildGroupRemoved, typeof(GroupChildGroupRemoved));
            break;

            case EventTypeEnum.eExternalModuleActivated:
            info.AddValue("m_aExternalModuleActivated", this._ValueTypes.m_aExternalModuleActivated, typeof(ExternalModuleActivity));
            break;

            case EventTypeEnum.eExternalModuleDeactivated:
            info.AddValue("m_aExternalModuleDeactivated", this._ValueTypes.m_aExternalModuleDeactivated, typeof(ExternalModuleActivity));
            break;

            case EventTypeEnum.eSolutionDeploymentStarted:
            // An Empty payload is still written, so that the constructor's GetValue for this key
            // finds an entry.
            info.AddValue("m_aSolutionDeploymentStarted", this._ValueTypes.m_aSolutionDeploymentStarted, typeof(Empty));
            break;

            case EventTypeEnum.eSolutionDeploymentFinished:
            info.AddValue("m_aSolutionDeploymentFinished", this._ValueTypes.m_aSolutionDeploymentFinished, typeof(Empty));
            break;

            case EventTypeEnum.eStartTask:
            info.AddValue("m_aStartTask", this._ValueTypes.m_aStartTask, typeof(StartTask));
            break;

            case EventTypeEnum.eNewMail:
            info.AddValue("m_aNewMail", this._ValueTypes.m_aNewMail, typeof(NewMail));
            break;

            case EventTypeEnum.eSessionCloned:
            info.AddValue("m_aSessionCloned", this._ValueTypes.m_aSessionCloned, typeof(SessionCloned));
            break;

            // A discriminator with no branch, such as one stored through SetDefault, writes no
            // payload entry. Only the flag and the discriminator are kept.
            default:
            break;
        } }
    }

    /// <summary>
    /// Private constructor that formatters call through ISerializable. The call to this() first
    /// zeroes every field, which a struct constructor needs before it may use this. It also leaves
    /// all members except the one read below at their default values.
    /// </summary>
    private EventInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() {
        // Read unconditionally, because GetObjectData always writes it. SerializationInfo.GetValue
        // throws SerializationException if the entry is missing.
        this.m_initalized = ((bool)(info.GetValue("m_initalized", typeof(bool))));
        // If the flag is false, the discriminator and all payloads stay zeroed from this(), giving
        // the same uninitialized state as a default struct.
        if (this.m_initalized) {
        // The discriminator must be restored before the switch, since it decides which payload key
        // to read.
        this.m_discriminator = ((EventTypeEnum)(info.GetValue("m_discriminator", typeof(EventTypeEnum))));
        // Mirrors the switch in GetObjectData case by case. Each branch reads exactly the key that
        // was written for it, and the result is a struct that passes that branch's getter checks.
        switch (this.m_discriminator)
        {
            case EventTypeEnum.eDataStorageCreated:
            // Writes into the overlay, just as SetaDataStorageCreated does. The cast back from
            // object to the payload type matches the type given to AddValue.
            this._ValueTypes.m_aDataStorageCreated = ((DataStorageCreated)(info.GetValue("m_aDataStorageCreated", typeof(DataStorageCreated))));
            break;

            case EventTypeEnum.eDataStorageRemoved:
            this._ValueTypes.m_aDataStorageRemoved = ((DataStorageRemoved)(info.GetValue("m_aDataStorageRemoved", typeof(DataStorageRemoved))));
            break;

            case EventTypeEnum.eChildCreated:
            // Restores a separate field. The other eight separate fields stay zeroed, because only
            // the active branch was serialized.
            this.m_aChildCreated = ((ChildCreated)(info.GetValue("m_aChildCreated", typeof(ChildCreated))));
            break;

            case EventTypeEnum.eObjectModified:
            this.m_aObjectModified = ((ObjectModified)(info.GetValue("m_aObjectModified", typeof(ObjectModified))));
            break;

            case EventTypeEnum.eChildRemoved:
            this.m_aChildRemoved = ((ChildRemoved)(info.GetValue("m_aChildRemoved", typeof(ChildRemoved))));
            break;

            case EventTypeEnum.eChildRefDeleted:
            this._ValueTypes.m_aChildRefDeleted = ((ChildRefDeleted)(info.GetValue("m_aChildRefDeleted", typeof(ChildRefDeleted))));
            break;

            case EventTypeEnum.eChildCopied:
            this._ValueTypes.m_aChildCopied = ((ChildCopied)(info.GetValue("m_aChildCopied", typeof(ChildCopied))));
            break;

            case EventTypeEnum.eChildMovedTo:
            this._ValueTypes.m_aChildMovedTo = ((ChildMoved)(info.GetValue("m_aChildMovedTo", typeof(ChildMoved))));
            break;

            case EventTypeEnum.eChildMovedFrom:
            this._ValueTypes.m_aChildMovedFrom = ((ChildMoved)(info.GetValue("m_aChildMovedFrom", typeof(ChildMoved))));
            break;

            case EventTypeEnum.eChildRefCopied:
            this._ValueTypes.m_aChildRefCopied = ((ChildRefCopied)(info.GetValue("m_aChildRefCopied", typeof(ChildRefCopied))));
            break;

            case EventTypeEnum.eObjectACLModified:
            this.m_aObjectACLModified = ((ObjectACLModified)(info.GetValue("m_aObjectACLModified", typeof(ObjectACLModified))));
            break;

            case EventTypeEnum.eObjectParentChanged:
            this._ValueTypes.m_aObjectParentChanged = ((ObjectParentChanged)(info.GetValue("m_aObjectParentChanged", typeof(ObjectParentChanged))));
            break;

            case EventTypeEnum.eObjectOwnerChanged:
            this._ValueTypes.m_aObjectOwnerChanged = ((ObjectOwnerChanged)(info.GetValue("m_aObjectOwnerChanged", typeof(ObjectOwnerChanged))));
            break;

            case EventTypeEnum.eObjectDelegatedACLModified:
            this.m_aObjectDelegatedACLModified = ((ObjectDelegatedACLModified)(info.GetValue("m_aObjectDelegatedACLModified", typeof(ObjectDelegatedACLModified))));
            break;

            case EventTypeEnum.eObjectACLInheritanceFlagChanged:
            this._ValueTypes.m_aObjectACLInheritanceFlagChanged = ((ObjectACLInheritanceFlagChanged)(info.GetValue("m_aObjectACLInheritanceFlagChanged", typeof(ObjectACLInheritanceFlagChanged))));
            break;

            case EventTypeEnum.eObjectACLDelegateeRemoved:
            this._ValueTypes.m_aObjectACLDelegateeRemoved = ((ObjectACLDelegateeRemoved)(info.GetValue("m_aObjectACLDelegateeRemoved", typeof(ObjectACLDelegateeRemoved))));
            break;

            case EventTypeEnum.eObjectACLParticipatingUserRemoved:
            this._ValueTypes.m_aObjectACLParticipatingUserRemoved = ((ObjectACLParticipatingUserRemoved)(info.GetValue("m_aObjectACLParticipatingUserRemoved", typeof(ObjectACLParticipatingUserRemoved))));
            break;

            case EventTypeEnum.eObjectACLParticipatingGroupRemoved:
            this._ValueTypes.m_aObjectACLParticipatingGroupRemoved = ((ObjectACLParticipatingGroupRemoved)(info.GetValue("m_aObjectACLParticipatingGroupRemoved", typeof(ObjectACLParticipatingGroupRemoved))));
            break;

            case EventTypeEnum.eObjectModificationStarted:
            this._ValueTypes.m_aObjectModificationStarted = ((ObjectModificationStarted)(info.GetValue("m_aObjectModificationStarted", typeof(ObjectModificationStarted))));
            break;

            case EventTypeEnum.eObjectModificationFinished:
            this._ValueTypes.m_aObjectModificationFinished = ((ObjectModificationFinished)(info.GetValue("m_aObjectModificationFinished", typeof(ObjectModificationFinished))));
            break;

            case EventTypeEnum.eUserLoggedIn:
            this.m_aUserLoggedIn = ((UserLoggedIn)(info.GetValue("m_aUserLoggedIn", typeof(UserLoggedIn))));
            break;

            case EventTypeEnum.eUserLoggedOff:
            this.m_aUserLoggedOff = ((UserLoggedOff)(info.GetValue("m_aUserLoggedOff", typeof(UserLoggedOff))));
            break;

            case EventTypeEnum.eUserCreated:
            this._ValueTypes.m_aUserCreated = ((UserCreated)(info.GetValue("m_aUserCreated", typeof(UserCreated))));
            break;

            case EventTypeEnum.eUserRemoved:
            this._ValueTypes.m_aUserRemoved = ((UserRemoved)(info.GetValue("m_aUserRemoved", typeof(UserRemoved))));
            break;

            case EventTypeEnum.eUserModified:
            this.m_aUserModified = ((UserModified)(info.GetValue("m_aUserModified", typeof(UserModified))));
            break;

            case EventTypeEnum.eGroupCreated:
            this._ValueTypes.m_aGroupCreated = ((GroupCreated)(info.GetValue("m_aGroupCreated", typeof(GroupCreated))));
            break;

            case EventTypeEnum.eGroupRemoved:
            this._ValueTypes.m_aGroupRemoved = ((GroupRemoved)(info.GetValue("m_aGroupRemoved", typeof(GroupRemoved))));
            break;

            case EventTypeEnum.eGroupModified:
            this.m_aGroupModified = ((GroupModified)(info.GetValue("m_aGroupModified", typeof(GroupModified))));
            break;

            case EventTypeEnum.eGroupChildUserAdded:
            this._ValueTypes.m_aGroupChildUserAdded = ((GroupChildUserAdded)(info.GetValue("m_aGroupChildUserAdded", typeof(GroupChildUserAdded))));
            break;

            case EventTypeEnum.eGroupChildUserRemoved:
            this._ValueTypes.m_aGroupChildUserRemoved = ((GroupChildUserRemoved)(info.GetValue("m_aGroupChildUserRemoved", typeof(GroupChildUserRemoved))));
            break;

            case EventTypeEnum.eGroupChildGroupAdded:
            this._ValueTypes.m_aGroupChildGroupAdded = ((GroupChildGroupAdded)(info.GetValue("m_aGroupChildGroupAdded", typeof(GroupChildGroupAdded))));
            break;

            case EventTypeEnum.eGroupChildGroupRemoved:
            this._ValueTypes.m_aGroupChildGroupRemoved = ((GroupChildGroupRemoved)(info.GetValue("m_aGroupChildGroupRemoved", typeof(GroupChildGroupRemoved))));
            break;

            case EventTypeEnum.eExternalModuleActivated:
            this._ValueTypes.m_aExternalModuleActivated = ((ExternalModuleActivity)(info.GetValue("m_aExternalModuleActivated", typeof(ExternalModuleActivity))));
            break;

            case EventTypeEnum.eExternalModuleDeactivated:
            this._ValueTypes.m_aExternalModuleDeactivated = ((ExternalModuleActivity)(info.GetValue("m_aExternalModuleDeactivated", typeof(ExternalModuleActivity))));
            break;

            case EventTypeEnum.eSolutionDeploymentStarted:
            this._ValueTypes.m_aSolutionDeploymentStarted = ((Empty)(info.GetValue("m_aSolutionDeploymentStarted", typeof(Empty))));
            break;

            case EventTypeEnum.eSolutionDeploymentFinished:
            this._ValueTypes.m_aSolutionDeploymentFinished = ((Empty)(info.GetValue("m_aSolutionDeploymentFinished", typeof(Empty))));
            break;

            case EventTypeEnum.eStartTask:
            this._ValueTypes.m_aStartTask = ((StartTask)(info.GetValue("m_aStartTask", typeof(StartTask))));
            break;

            case EventTypeEnum.eNewMail:
            this._ValueTypes.m_aNewMail = ((NewMail)(info.GetValue("m_aNewMail", typeof(NewMail))));
            break;

            case EventTypeEnum.eSessionCloned:
            this._ValueTypes.m_aSessionCloned = ((SessionCloned)(info.GetValue("m_aSessionCloned", typeof(SessionCloned))));
            break;

            // A discriminator with no branch reads no payload, matching the default case in
            // GetObjectData. The struct ends up initialized with only that discriminator, just as
            // SetDefault leaves it.
            default:
            break;
        } }
    }
  }
}
