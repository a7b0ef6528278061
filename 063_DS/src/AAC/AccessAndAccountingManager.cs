/*
 * Declares the CORBA interfaces through which clients reach users, groups and domains over IIOP,
 * with IIOP.NET attributes tying each C# member to its IDL name, its repository ID and its wire
 * type. The control interfaces hand out IGroup and IUser references and turn a group name or a
 * user login into an OID. OpenGroup, OpenUser and the Remove operations then take that OID. IGroup
 * and IUser expose membership as separate OID and name sequences, plus settable text attributes.
 * IDomainControl returns an IDomain by name, and that domain lists its users and groups. Through a
 * remote reference, each property read or write is its own call.
 */
namespace AAC {

    #region IDL interface: IGroup (IDL:AAC/IGroup:1.0)

    /// <summary>
    /// Peers match this interface by its repository ID string, so the string must stay identical to
    /// the IDL declaration on both sides. ConcreteInterface marks an ordinary interface that is
    /// neither abstract nor local.
    /// </summary>
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IGroup:1.0")]
    [global::Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IGroup : global::DS.IStorable, global::FD.XInterface, global::Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// IdlSequence(0) maps the array to an unbounded IDL sequence. There is no setter, so the
        /// attribute is read-only, and this contract offers changes only through
        /// AddParticipatingUser and RemoveParticipatingUser.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ParticipatingUserOIDs")]
        global::DS.OID[] ParticipatingUserOIDs {
            // _get_ParticipatingUserOIDs is the CORBA operation name that peers invoke to read the
            // attribute; renaming it breaks calls across the wire.
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ParticipatingUserOIDs")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            get;
        }

        /// <summary>
        /// StringValue keeps each element a plain IDL string rather than a boxed value type, and
        /// WideChar(true) makes it a wstring. Nothing here promises that entries line up index by
        /// index with ParticipatingUserOIDs.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ParticipatingUserLogins")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string[] ParticipatingUserLogins {
            // The return-value attributes must describe the same unbounded wstring sequence as the
            // property attributes, or the getter's wire type disagrees with the declared
            // attribute.
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ParticipatingUserLogins")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }

        /// <summary>
        /// A read-only sequence of child group OIDs; AddChildGroup and RemoveChildGroup are the
        /// only mutators this contract offers for it.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ChildGroupOIDs")]
        global::DS.OID[] ChildGroupOIDs {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ChildGroupOIDs")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            get;
        }

        /// <summary>
        /// Child group names are fetched by a separate _get_ChildGroupNames call, so a change
        /// between this read and a ChildGroupOIDs read can leave the two arrays out of step.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ChildGroupNames")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string[] ChildGroupNames {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ChildGroupNames")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }

        /// <summary>
        /// Name is read-write: the C# get and set map to the _get_Name and _set_Name operations
        /// below, and each is a round trip on a remote reference.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Name")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string Name {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Name")]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
            // The param attributes make the setter argument a wstring, matching the getter's
            // return mapping so that both operations use one wire type.
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Name")]
            [param: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [param: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            set;
        }
        
        /// <summary>
        /// Description follows the same read-write wstring pattern as Name, with its own pair of
        /// accessor operations.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Description")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string Description {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Description")]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Description")]
            [param: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [param: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            set;
        }

        /// <summary>
        /// Takes the user's OID rather than a login; a caller holding only a login can get the OID
        /// from IUserControl.UserLoginToOID first. No user exception is declared, so failures can
        /// only surface as CORBA system exceptions.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddParticipatingUser")]
        void AddParticipatingUser(global::DS.OID OID);

        /// <summary>
        /// The counterpart of AddParticipatingUser, likewise keyed by OID and declaring no user
        /// exception.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveParticipatingUser")]
        void RemoveParticipatingUser(global::DS.OID OID);

        /// <summary>
        /// Adds a child by OID, which IGroupControl.GroupNameToOID can supply from a group name.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddChildGroup")]
        void AddChildGroup(global::DS.OID OID);

        /// <summary>
        /// Keyed by OID like AddChildGroup. It returns nothing, so the caller gets no signal about
        /// whether the OID was listed.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveChildGroup")]
        void RemoveChildGroup(global::DS.OID OID);
    }

    #endregion
    
    #region IDL interface: IGroupControl (IDL:AAC/IGroupControl:1.0)

    /// <summary>
    /// The entry point for group management. Unlike IGroup, it extends neither IStorable nor
    /// XInterface, and it hands out IGroup references.
    /// </summary>
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IGroupControl:1.0")]
    [global::Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IGroupControl : global::Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Only a name is supplied, so Description and members have to be set through the returned
        /// IGroup afterwards.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CreateGroup")]
        global::AAC.IGroup CreateGroup([global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string Name);

        /// <summary>
        /// Returns the OID for a group name, the key that OpenGroup, RemoveGroup and IGroup's child
        /// methods expect; no user exception is declared for an unknown name.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GroupNameToOID")]
        global::DS.OID GroupNameToOID([global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string Name);

        /// <summary>
        /// Removes by OID, so a group known only by name must first go through GroupNameToOID.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveGroup")]
        void RemoveGroup(global::DS.OID OID);

        /// <summary>
        /// An unbounded sequence of group OIDs read via _get_GroupOIDs. It is fetched separately
        /// from GroupNames, and this contract does not pair the two by index.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GroupOIDs")]
        global::DS.OID[] GroupOIDs {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_GroupOIDs")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            get;
        }
        
        /// <summary>
        /// Group names as wstrings; GroupNameToOID turns one of them into the OID that OpenGroup
        /// takes.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GroupNames")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string[] GroupNames {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_GroupNames")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }

        /// <summary>
        /// Opens a group by OID and returns the reference on which further IGroup calls are made.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("OpenGroup")]
        global::AAC.IGroup OpenGroup(global::DS.OID OID);
    }

    #endregion

    #region IDL interface: IUser (IDL:AAC/IUser:1.0)

    /// <summary>
    /// IUser combines IStorable, XInterface and IDomainEntry, which adds a settable DomainName, so
    /// a reference from CreateUser or OpenUser exposes all of them.
    /// </summary>
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IUser:1.0")]
    [global::Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IUser : global::DS.IStorable, global::AAC.IDomainEntry, global::FD.XInterface, global::Ch.Elca.Iiop.Idl.IIdlEntity {

        /// <summary>
        /// Name is settable and distinct from Login; IUserControl resolves users by Login, not by
        /// Name.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Name")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string Name {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Name")]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Name")]
            [param: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [param: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            set;
        }

        /// <summary>
        /// Login is writable through _set_Login, and it is the string that
        /// IUserControl.UserLoginToOID takes as input.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Login")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string Login {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Login")]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Login")]
            [param: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [param: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            set;
        }
        
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Description")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string Description {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Description")]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Description")]
            [param: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [param: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            set;
        }
        
        /// <summary>
        /// A read-only boolean with only a _get_HasPassword operation, so callers can test for a
        /// password without this contract returning any password value.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("HasPassword")]
        bool HasPassword {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_HasPassword")]
            get;
        }

        /// <summary>
        /// Takes a single string named NewPasswordHash, with no old value to check and no declared
        /// user exception, unlike ChangePassword.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetPassword")]
        void SetPassword([global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string NewPasswordHash);

        /// <summary>
        /// ThrowsIdlException declares that this call may raise
        /// IUser_package.InvalidLoginOrPassword, which reaches the caller as that exception type.
        /// The old value is sent alongside the new one.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(global::AAC.IUser_package.InvalidLoginOrPassword))]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ChangePassword")]
        void ChangePassword([global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string OldPasswordHash, [global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string NewPasswordHash);
        
        /// <summary>
        /// Group names for this user as a wstring sequence. This interface has no mutator for them;
        /// IGroup carries the add and remove operations.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ParticipatingGroupNames")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string[] ParticipatingGroupNames {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ParticipatingGroupNames")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }

        /// <summary>
        /// The OID form of the same membership, read by its own _get_ParticipatingGroupOIDs call.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ParticipatingGroupOIDs")]
        global::DS.OID[] ParticipatingGroupOIDs {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ParticipatingGroupOIDs")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            get;
        }
    }

    #endregion
    
    #region IDL interface: IUserControl (IDL:AAC/IUserControl:1.0)

    /// <summary>
    /// The entry point for user management, counterpart of IGroupControl, handing out IUser
    /// references.
    /// </summary>
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IUserControl:1.0")]
    [global::Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IUserControl : global::Ch.Elca.Iiop.Idl.IIdlEntity {

        /// <summary>
        /// Takes a domain name, a login and a string named HashPassword, all as wstrings, and
        /// returns an IUser reference; unlike IGroupControl.CreateGroup it needs three inputs.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CreateUser")]
        global::AAC.IUser CreateUser([global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string DomainName, [global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string Login, [global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string HashPassword);

        /// <summary>
        /// Resolves a login, given without any domain name, to the OID that OpenUser and RemoveUser
        /// take.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("UserLoginToOID")]
        global::DS.OID UserLoginToOID([global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string Login);
        
        /// <summary>
        /// Removes a user by OID and declares no user exception.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveUser")]
        void RemoveUser(global::DS.OID OID);
        
        /// <summary>
        /// User logins as an unbounded wstring sequence, read via _get_UserLogins.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("UserLogins")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string[] UserLogins {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_UserLogins")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }
        
        /// <summary>
        /// User OIDs come from a remote read separate from UserLogins, so the contract gives no
        /// index pairing between them.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("UserOIDs")]
        global::DS.OID[] UserOIDs {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_UserOIDs")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            get;
        }
        
        /// <summary>
        /// Opens a user by OID, returning the IUser on which the Login, Name and password
        /// operations are then called.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("OpenUser")]
        global::AAC.IUser OpenUser(global::DS.OID OID);
    }

    #endregion
    
    #region IDL interface: IDomain (IDL:AAC/IDomain:1.0)

    /// <summary>
    /// Every attribute of IDomain has only a getter, so a domain reached through
    /// IDomainControl.GetDomain cannot be changed through this interface.
    /// </summary>
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IDomain:1.0")]
    [global::Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IDomain : global::FD.XInterface, global::Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// A read-only domain name; IUser.DomainName is a separate attribute, settable on each
        /// user.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Name")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string Name {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Name")]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }

        /// <summary>
        /// The logins that this domain lists, as an unbounded wstring sequence.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("UserLogins")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string[] UserLogins {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_UserLogins")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }
        
        /// <summary>
        /// Users as an unbounded sequence of IDomain_package.TUser values; a single read returns
        /// the whole array.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Users")]
        global::AAC.IDomain_package.TUser[] Users {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Users")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            get;
        }

        /// <summary>
        /// Group names as wstrings, read separately from Groups below.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GroupNames")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string[] GroupNames {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_GroupNames")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }
        
        /// <summary>
        /// Groups as an unbounded sequence of IDomain_package.TGroup values, returned whole in one
        /// read.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Groups")]
        global::AAC.IDomain_package.TGroup[] Groups {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Groups")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            get;
        }
    }

    #endregion
    
    #region IDL interface: IDomainEntry (IDL:AAC/IDomainEntry:1.0)

    /// <summary>
    /// A one-attribute interface that IUser extends to gain DomainName.
    /// </summary>
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IDomainEntry:1.0")]
    [global::Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IDomainEntry : global::Ch.Elca.Iiop.Idl.IIdlEntity {

        /// <summary>
        /// DomainName is read-write through _get_DomainName and _set_DomainName.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DomainName")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string DomainName {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_DomainName")]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
            // The setter takes the same wstring mapping that the getter returns; such a name is
            // what IDomainControl.GetDomain takes.
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_DomainName")]
            [param: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [param: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            set;
        }
    }

    #endregion
    
    #region IDL interface: IDomainControl (IDL:AAC/IDomainControl:1.0)

    /// <summary>
    /// The top-level lookup for domains: it lists their names and returns IDomain references by
    /// name, with no OID form.
    /// </summary>
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IDomainControl:1.0")]
    [global::Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IDomainControl : global::Ch.Elca.Iiop.Idl.IIdlEntity {

        /// <summary>
        /// Domain names as an unbounded wstring sequence, each one a value that GetDomain can be
        /// given.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DomainNames")]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        string[] DomainNames {
            [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_DomainNames")]
            [return: global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
            [return: global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
            [return: global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            get;
        }

        /// <summary>
        /// Returns an IDomain for a wstring name; no user exception is declared for a name missing
        /// from DomainNames.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetDomain")]
        global::AAC.IDomain GetDomain([global::Ch.Elca.Iiop.Idl.StringValueAttribute()] [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)] string DomainName);
    }

    #endregion
}
